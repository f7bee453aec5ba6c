// Stand-in for the game server: mail, sign-in, turntable, star chests, shop, ads, share, red envelopes and quests.
using System;
using System.Linq;
using PDef;
using PFeatures;
using PMail;
using POthers;
using PQuest;
using PShop;

namespace GameServer
{
    static partial class Handlers
    {
        static readonly Random Rng = new Random();
        static long NowSec => Store.Now / 1000;

        public static void RegisterFeatures()
        {
            On<PActivity.CTS_ActivityList_MSG>(P.Id.CtsActivityList, (c, m) =>
            {
                var r = new PActivity.STC_ActivityList_MSG();
                if (m.Level >= Conf.EventLevel)
                    r.ActivityAll.Add(new PActivity.ActivityInfo { Id = Conf.StarTourId, Cooldown = WeekEnd, Expired = WeekEnd + 86400000L, Rank = StarRank(c.Acc) });
                return r;
            });
            On<PActivity.CTS_StarTourRank_MSG>(P.Id.CtsStarTourRank, (c, m) =>
            {
                var r = new PActivity.STC_StarTourRank_MSG();
                r.InfoList.AddRange(StarRanked().Select((a, i) => new PActivity.StarTourInfo { UserId = a.UserId.ToString(), Name = a.Name, Rank = i + 1, Star = a.TotalHuangStar,
                    UnionName = Store.Unions.TryGetValue(a.UnionId, out var u) ? u.Name : "", UnionIcon = u?.Icon ?? "" }));
                return r;
            });
            On<CTS_BuffActivity_MSG>(P.Id.CtsBuffActivity, (c, m) => { var r = new STC_BuffActivity_MSG(); r.Info.AddRange(Store.Buffs); return r; });
            // Cake tower and fruit party (win streaks) run for the current week from Conf.EventLevel on.
            On<CTS_Crown_MSG>(P.Id.CtsCrown, (c, m) =>
            {
                var r = new STC_Crown_MSG { StartTime = WeekEnd - 7 * 86400000L, EndTime = WeekEnd, LowLevel = Conf.EventLevel, HighLevel = Conf.EventMaxLevel };
                r.Straight.AddRange(Conf.CakeStreaks.Select(x => x.streak));
                r.Step.AddRange(Conf.CakeStreaks.Select(x => x.steps));
                return r;
            });
            On<CTS_CrownV2_MSG>(P.Id.CtsCrownV2, (c, m) =>
            {
                var r = new STC_CrownV2_MSG { StartTime = WeekEnd - 7 * 86400000L, EndTime = WeekEnd, LowLevel = Conf.EventLevel, HighLevel = Conf.EventMaxLevel };
                foreach (var (streak, items) in Conf.FruitStreaks) { var g = new CrownV2Reward { Straight = streak }; g.ItemId.AddRange(items); r.Reward.Add(g); }
                return r;
            });

            On<CTS_MailList_MSG>(P.Id.CtsMailList, (c, m) => { var r = new STC_MailList_MSG(); r.Items.AddRange(c.Acc.Mails.Select(ToItem)); return r; });
            On<CTS_Mail_Read_MSG>(P.Id.CtsMailRead, (c, m) =>
            {
                var mail = c.Acc.Mails.Find(x => x.Id == m.MailId);
                if (mail == null) return new STC_Mail_Read_MSG { ErrorCode = 1056 };
                mail.Read = true;
                return new STC_Mail_Read_MSG { Mail = ToItem(mail) };
            });
            On<CTS_Mail_Pick_MSG>(P.Id.CtsMailPick, (c, m) =>
            {
                var mail = c.Acc.Mails.Find(x => x.Id == m.MailId);
                if (mail == null) return new STC_Mail_Pick_MSG { ErrorCode = 1056 };
                if (mail.Picked || mail.Items.Count == 0) return new STC_Mail_Pick_MSG { ErrorCode = 1059 };
                var r = new STC_Mail_Pick_MSG { Remove = false };
                r.Updates.AddRange(Pick(c.Acc, mail));
                r.Mail = ToItem(mail);
                return r;
            });
            On<CTS_Mail_Remove_MSG>(P.Id.CtsMailRemove, (c, m) =>
            {
                var mail = c.Acc.Mails.Find(x => x.Id == m.MailId);
                if (mail == null) return new STC_Mail_Remove_MSG { ErrorCode = 1056 };
                if (!mail.Read) return new STC_Mail_Remove_MSG { ErrorCode = 1057 };
                if (!mail.Picked && mail.Items.Count > 0) return new STC_Mail_Remove_MSG { ErrorCode = 1058 };
                c.Acc.Mails.Remove(mail);
                return new STC_Mail_Remove_MSG { MailId = mail.Id };
            });
            On<CTS_Mail_Onekey_MSG>(P.Id.CtsMailOnekey, (c, m) =>
            {
                var r = new STC_Mail_Onekey_MSG();
                foreach (var mail in c.Acc.Mails.Where(x => !x.Picked && x.Items.Count > 0))
                    r.Updates.AddRange(Pick(c.Acc, mail));
                // The client rebuilds its whole mail list from the reply (EmailUtil.OnMailOneKeyCallback).
                r.Mails.AddRange(c.Acc.Mails.Select(ToItem));
                return r;
            });

            // Below its open level the wheel has no slots (the info reply has no result code), and a spin or claim is refused with 1129.
            On<CTS_Turntable_MSG>(P.Id.CtsTurntable, (c, m) => c.Acc.CurrentLevel < Conf.TurntableLevel ? new STC_Turntable_MSG() : Turntable(c.Acc));
            On<CTS_Lottery_MSG>(P.Id.CtsLottery, (c, m) => c.Acc.CurrentLevel < Conf.TurntableLevel ? new STC_Lottery_MSG { Result = 1129 } : Lottery(c.Acc, m.Ad));
            On<CTS_TurntableReward_MSG>(P.Id.CtsTurntableReward, (c, m) =>
            {
                var r = new STC_TurntableReward_MSG();
                if (c.Acc.CurrentLevel < Conf.TurntableLevel) { r.Result = 1129; return r; }
                if (c.Acc.TurnFragments < Conf.TurnFragments) { r.Result = 1128; return r; }
                c.Acc.TurnFragments -= Conf.TurnFragments;
                r.AwardItem.AddRange(Store.Credit(c.Acc, Conf.TurnFragmentAward));
                return r;
            });

            On<CTS_NoviceSign_MSG>(P.Id.CtsNoviceSign, (c, m) => Sign7(c.Acc));
            On<CTS_DoNoviceSign_MSG>(P.Id.CtsDoNoviceSign, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_DoNoviceSign_MSG();
                if (Store.Now >= Sign7End(a)) r.Result = 1132;
                else if (a.CurrentLevel < Conf.Sign7Level) r.Result = 1131;
                else if (!CanSign7(a, m.Day)) r.Result = 1140;
                else
                {
                    a.Signed7.Add(m.Day);
                    a.Add("sign7");
                    r.AwardItems.AddRange(Store.Credit(a, Conf.Sign7[m.Day - 1]));
                }
                return r;
            });
            On<CTS_WeekLeiJiSign_Get_Info_MSG>(P.Id.CtsWeekLeiJiSignGetInfo, (c, m) => new STC_WeekLeiJiSign_Get_Info_MSG { NextAwardIndex = WeekIndex(c.Acc) + 1, LastGetAwardTime = c.Acc.WeekLast });
            On<CTS_WeekLeiJiSign_Get_Award_MSG>(P.Id.CtsWeekLeiJiSignGetAward, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_WeekLeiJiSign_Get_Award_MSG();
                if (a.Count("week") > 0) { r.ErrorCode = 1217; return r; }
                var (pid, num) = Conf.WeekSign[WeekIndex(a) % Conf.WeekSign.Length];
                a.WeekIndex = WeekIndex(a) + 1;
                a.WeekLast = Store.Now;
                a.Add("week");
                r.Award.AddRange(Store.Credit(a, (pid, m.IsDouble ? num * 2 : num)));
                return r;
            });

            On<PStage.CTS_StageStarAwardOpen_MSG>(P.Id.CtsStageStarAwardOpen, (c, m) =>
            {
                var r = new PStage.STC_StageStarAwardOpen_MSG();
                foreach (int t in new[] { 1, 2 })
                    r.CurrentStarAward.Add(new PStage.StarInfo { StarType = t, Value = Taken(c.Acc, t) });
                r.FinishedStagePhaseId.AddRange(c.Acc.PhasesTaken);
                return r;
            });
            On<PStage.CTS_StageStarAwardGet_MSG>(P.Id.CtsStageStarAwardGet, (c, m) =>
            {
                var a = c.Acc;
                var r = new PStage.STC_StageStarAwardGet_MSG { StarType = m.StarType };
                // The next box is the one of this type with the fewest stars above the last one taken (StarBoxesPanel.GetNextId).
                var box = Conf.StarAwards.Where(b => b.type == m.StarType && b.stars > Taken(a, m.StarType)).OrderBy(b => b.stars).FirstOrDefault();
                if (box.id == 0) { r.ErrorCode = 1163; return r; }
                if ((m.StarType == 2 ? a.PurpleStars : a.YellowStars) < box.stars) { r.ErrorCode = 1174; return r; }
                a.StarAwardsTaken[m.StarType] = box.stars;
                r.AwardId = box.id;
                r.AwardItems.AddRange(Store.Credit(a, box.items.Select(x => (x.pid, x.num * (m.Ad ? 2 : 1))).ToArray()));
                return r;
            });
            On<PStage.CTS_StagePhaseAwardGet_MSG>(P.Id.CtsStagePhaseAwardGet, (c, m) =>
            {
                var r = new PStage.STC_StagePhaseAwardGet_MSG { StagePhaseId = m.StagePhaseId };
                // A phase is paid once all its levels have full stars (CollectStarsPanel.IsFullStar).
                var phase = Conf.FullStarAwards.FirstOrDefault(p => p.id == m.StagePhaseId);
                bool full = phase.id != 0 && Enumerable.Range(phase.minLevel, phase.maxLevel - phase.minLevel + 1).All(l => c.Acc.LevelStars.TryGetValue(l, out int s) && s >= 3);
                if (!full) { r.ErrorCode = 1170; return r; }
                if (!c.Acc.PhasesTaken.Add(m.StagePhaseId)) { r.ErrorCode = 1171; return r; }
                r.AwardItems.AddRange(Store.Credit(c.Acc, phase.items));
                return r;
            });

            On<CTS_OpenShopPanel_MSG>(P.Id.CtsOpenShopPanel, (c, m) =>
            {
                // The star jar is the first tier not bought yet, filled by the stars of all levels.
                var jar = Shop().FirstOrDefault(s => s.Type == 3 && !c.Acc.ShopLimits.ContainsKey(s.Id));
                var r = new STC_OpenShopPanel_MSG { Timestamp = Store.Now, ChuXuGuanIndex = jar?.Stars ?? 0, Star = c.Acc.TotalHuangStar };
                r.ShopObj.AddRange(Shop());
                r.Limit.AddRange(c.Acc.ShopLimits.Select(p => new ShopLimit { ShopId = p.Key, Times = p.Value }));
                r.FirstPayIds.AddRange(c.Acc.ShopLimits.Keys);
                return r;
            });
            // An order for the item bought; the client pays it through the native billing, which answers unpaid, so no 1513 push follows.
            On<CTS_ShopBuy_MSG>(P.Id.CtsShopBuy, (c, m) =>
            {
                var tt = Shop().FirstOrDefault(s => s.Id == m.ShopId);
                if (tt == null) return new STC_ShopBuy_MSG { Result = 1220 };
                string order = c.Acc.UserId + "-" + (c.Acc.Orders.Count + 1);
                c.Acc.Orders[order] = tt.Id;
                return new STC_ShopBuy_MSG
                {
                    ShopObj = tt, Extension = order, Level = c.Acc.CurrentLevel, Name = c.Acc.Name, ServerId = "1", ServerName = "local",
                    Address = m.Url, CurrencyType = "CNY", Ip = "127.0.0.1",
                    Sign = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(order + tt.ProductId + tt.Price + c.Acc.Token))),
                };
            });
            On<CTS_YUEKA_GET_INFO_MSG>(P.Id.CtsYuekaGetInfo, (c, m) => new STC_YUEKA_GET_INFO_MSG { LastGetTime = c.Acc.MonthCardLast, YueKaEndTime = c.Acc.MonthCardEnd });
            On<CTS_YUEKA_GET_MSG>(P.Id.CtsYuekaGet, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_YUEKA_GET_MSG { LastGetTime = a.MonthCardLast };
                if (a.MonthCardEnd <= Store.Now) r.Result = 1238;
                else if (a.Count("yueka") > 0) r.Result = 1239;
                else { a.Add("yueka"); a.MonthCardLast = r.LastGetTime = Store.Now; r.Award.AddRange(Store.Credit(a, (Conf.Diamond, 100))); }
                return r;
            });

            On<CTS_Shared_MSG>(P.Id.CtsShared, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_Shared_MSG();
                if (a.Count("share" + m.Type) == 0)
                {
                    a.Add("share" + m.Type);
                    a.ShareTimes[m.Type] = Store.Now;
                    var conf = Conf.Share.FirstOrDefault(s => s.type == m.Type);
                    if (conf.num > 0) r.Rewards.AddRange(Store.Credit(a, (conf.pid, conf.num)));
                }
                r.Timestamp = a.ShareTimes.TryGetValue(m.Type, out long t) ? t : 0;
                return r;
            });
            On<CTS_Shared_Data_MSG>(P.Id.CtsSharedData, (c, m) => { var r = new STC_Shared_Data_MSG(); r.Data.AddRange(c.Acc.ShareTimes.Select(p => new SharedData { Type = p.Key, Timestamp = p.Value })); return r; });

            On<CTS_Ad_UI_MSG>(P.Id.CtsAdUi, (c, m) => { var r = new STC_Ad_UI_MSG { Data = AdHub(c.Acc), Lasttimeoftoday = Store.NextMidnight }; return r; });
            On<CTS_Ad_Reward_MSG>(P.Id.CtsAdReward, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_Ad_Reward_MSG { Lasttimeoftoday = Store.NextMidnight };
                int flag = a.Count("adhub");
                // Idx is the 1-based gear; gear n is done when bit n of the flag is set.
                if (m.Idx < 1 || m.Idx > Conf.AdHubGears.Length || (flag & (1 << m.Idx)) != 0) r.ErrorCode = 1401;
                else { a.Add("adhub", 1 << m.Idx); r.Reward.AddRange(Store.Credit(a, Conf.AdHubGears[m.Idx - 1])); }
                r.Data = AdHub(a);
                return r;
            });
            On<CTS_LOOK_AD_MSG>(P.Id.CtsLookAd, (c, m) => { c.Acc.Add("look" + (int)m.Type); return new STC_LOOK_AD_MSG(); });
            On<CTS_AD_GOLD_UI_MSG>(P.Id.CtsAdGoldUi, (c, m) => new STC_AD_GOLD_UI_MSG { AdNum = Conf.GoldAdsPerDay - c.Acc.Count("gold"), Gold = Conf.GoldPerAd });
            On<CTS_AD_GOLD_REWARD_MSG>(P.Id.CtsAdGoldReward, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_AD_GOLD_REWARD_MSG();
                if (a.Count("gold") >= Conf.GoldAdsPerDay) r.ErrorCode = 1401;
                else { a.Add("gold"); r.Updates.AddRange(Store.Credit(a, (Conf.Diamond, Conf.GoldPerAd))); }
                r.AdNum = Conf.GoldAdsPerDay - a.Count("gold");
                return r;
            });
            On<CTS_AD_TILI_INFO_MSG>(P.Id.CtsAdTiliInfo, (c, m) => new STC_AD_TILI_INFO_RESULT_MSG { Times = Math.Max(0, Conf.TiliAdsPerDay - c.Acc.Count("look" + (int)EADType.FullTili)) });
            On<CTS_AdItemInfo_MSG>(P.Id.CtsAdItemInfo, (c, m) => { var r = new STC_AdItemInfo_MSG(); r.Bfs.AddRange(AdItems(c.Acc, Conf.AdBeforePlay)); r.Mds.AddRange(AdItems(c.Acc, Conf.AdInLevel)); return r; });
            On<CTS_ADItemReward_MSG>(P.Id.CtsAditemReward, (c, m) =>
            {
                var a = c.Acc;
                var r = new STC_ADItemReward_MSG();
                bool known = Conf.AdBeforePlay.Contains(m.ItemId) || Conf.AdInLevel.Contains(m.ItemId);
                if (!known || a.Count("ad" + m.ItemId) >= Conf.ItemAdsPerDay) r.ErrorCode = 1401;
                else { a.Add("ad" + m.ItemId); Store.Credit(a, (m.ItemId, 1)); }
                r.Bfs.AddRange(AdItems(a, Conf.AdBeforePlay));
                r.Mds.AddRange(AdItems(a, Conf.AdInLevel));
                return r;
            });

            // Red envelopes, in cents. A stage not cleared yet offers one level-pass envelope and, from level 2 (the client's
            // item-envelope tutorial level), one envelope hidden in an item; each HongBao_Get pays the next offer of its type.
            On<PHongBao.CTS_HongBao_Enter_Stage_MSG>(P.Id.CtsHongBaoEnterStage, (c, m) =>
            {
                bool first = !c.Acc.LevelStars.ContainsKey(m.StageId);
                var r = new PHongBao.STC_HongBao_Enter_Stage_MSG { TongGuanAmount = first ? Conf.TongGuanCents : 0, YuanSuAmount = first && m.StageId >= 2 ? 1 : 0 };
                c.Acc.HongBaoOffers.Clear();
                if (r.TongGuanAmount > 0) c.Acc.HongBaoOffers[PHongBao.HongBaoType.TongGuan] = new System.Collections.Generic.Queue<int>(new[] { r.TongGuanAmount });
                c.Acc.HongBaoOffers[PHongBao.HongBaoType.StageYuanSu] = new System.Collections.Generic.Queue<int>(Enumerable.Repeat(Conf.YuanSuCents, r.YuanSuAmount));
                return r;
            });
            // Paid where the client puts it: level-pass and quest envelopes (HongBaoPanel) are being processed, the others
            // (ChuXuHongBaoPanel) go into the piggy bank.
            On<PHongBao.CTS_HongBao_Get_MSG>(P.Id.CtsHongBaoGet, (c, m) =>
            {
                int money = c.Acc.HongBaoOffers.TryGetValue(m.Type, out var offers) && offers.Count > 0 ? offers.Dequeue() : 0;
                if (m.Type == PHongBao.HongBaoType.TongGuan || m.Type == PHongBao.HongBaoType.Quest) c.Acc.HongBaoProcessing += money;
                else c.Acc.CunQianGuan += money;
                return new PHongBao.STC_HongBao_Get_MSG { Money = money };
            });
            On<PHongBao.CTS_HongBao_Get_YuE_MSG>(P.Id.CtsHongBaoGetYuE, (c, m) => new PHongBao.STC_HongBao_Get_YuE_MSG { AvailableBalance = c.Acc.HongBaoAvailable, ProcessingAmount = c.Acc.HongBaoProcessing, CunQianGuan = (int)c.Acc.CunQianGuan });
            On<PHongBao.CTS_HongBao_Get_DangWei_MSG>(P.Id.CtsHongBaoGetDangWei, (c, m) =>
            {
                var r = new PHongBao.STC_HongBao_Get_DangWei_MSG();
                r.DangWei.AddRange(Conf.CashLevels.Select((d, i) => new PHongBao.HongBaoDangWei { Id = d.id, OpenLevel = d.openLevel, Money = d.cents, IsNew = i == 0 }));
                return r;
            });
            // The server approves a tier the balance covers; the payout itself is the native SDK's (refused by its stand-in).
            On<PHongBao.CTS_HongBao_Ti_Xian_MSG>(P.Id.CtsHongBaoTiXian, (c, m) =>
            {
                var d = Conf.CashLevels.FirstOrDefault(x => x.id == m.DangWeiId);
                return new PHongBao.STC_HongBao_Ti_Xian_MSG { IsSuccess = d.id > 0 && c.Acc.CurrentLevel >= d.openLevel && c.Acc.HongBaoAvailable >= d.cents };
            });
            On<PHongBao.CTS_HongBao_Get_CunQianGuan_MSG>(P.Id.CtsHongBaoGetCunQianGuan, (c, m) =>
            {
                int money = (int)c.Acc.CunQianGuan;
                c.Acc.CunQianGuan = 0;
                c.Acc.HongBaoAvailable += money;
                return new PHongBao.STC_HongBao_Get_CunQianGuan_MSG { Money = money };
            });

            On<CTS_ZJQuestData_MSG>(P.Id.CtsZjquestData, (c, m) =>
            {
                var r = new STC_ZJQuestData_MSG();
                r.DailyQuests.AddRange(Conf.Daily.Select(q => ToQuest(c.Acc, q, true)));
                r.GameQuests.AddRange(Conf.Game.Select(q => ToQuest(c.Acc, q, false)));
                return r;
            });
            On<CTS_DailyQuestReward_MSG>(P.Id.CtsDailyQuestReward, (c, m) => { var r = new STC_DailyQuestReward_MSG(); r.ErrorCode = ClaimQuest(c.Acc, m.QuestSn, true, r.Rewards); return r; });
            On<CTS_GameQuestReward_MSG>(P.Id.CtsGameQuestReward, (c, m) => { var r = new STC_GameQuestReward_MSG(); r.ErrorCode = ClaimQuest(c.Acc, m.QuestSn, false, r.Rewards); return r; });
        }

        static MailItem ToItem(Mail m)
        {
            var i = new MailItem { MailId = m.Id, Title = m.Title, Content = m.Content, SendName = m.Sender, SendTime = m.SendTime, ItemLimitTime = m.SendTime + Conf.MailDays * 86400000L, Read = m.Read, Pick = m.Picked };
            i.Items.AddRange(m.Items.Select(x => new MailAward { Pid = x.pid, Num = x.num }));
            return i;
        }

        static System.Collections.Generic.List<DItem> Pick(Account a, Mail m)
        {
            m.Picked = m.Read = true;
            return Store.Credit(a, m.Items.ToArray());
        }

        static STC_Turntable_MSG Turntable(Account a)
        {
            var r = new STC_Turntable_MSG { Num = a.TurnFragments, CoolTime = a.TurnCoolEnd, RemainingCount = Conf.TurnsPerDay - a.Count("turn"), ResetTime = Store.NextMidnight };
            r.Info.AddRange(Conf.Turntable.Select((t, i) => new TurntableInfo { Id = (i + 1).ToString(), ItemId = t.pid.ToString(), ItemName = t.pid == Conf.Diamond ? "Coins" : "Item " + t.pid, ItemNum = t.num, TurntablePosition = i + 1 }));
            return r;
        }

        static STC_Lottery_MSG Lottery(Account a, bool ad)
        {
            var r = new STC_Lottery_MSG();
            if (a.Count("turn") >= Conf.TurnsPerDay) r.Result = 1128;
            else if (!ad && NowSec < a.TurnCoolEnd) r.Result = 1130;
            else
            {
                int roll = Rng.Next(Conf.Turntable.Sum(t => t.weight)), slot = 0;
                while (roll >= Conf.Turntable[slot].weight) roll -= Conf.Turntable[slot++].weight;
                a.Add("turn");
                a.TurnFragments = Math.Min(Conf.TurnFragments, a.TurnFragments + 1);
                a.TurnCoolEnd = NowSec + Conf.TurnCoolSeconds;
                r.TurntablePosition = slot + 1;
                r.AwardItem = Store.Credit(a, (Conf.Turntable[slot].pid, Conf.Turntable[slot].num))[0];
            }
            r.Num = a.TurnFragments;
            r.CoolTime = a.TurnCoolEnd;
            r.RemainingCount = Conf.TurnsPerDay - a.Count("turn");
            r.ResetTime = Store.NextMidnight;
            return r;
        }

        static long Sign7End(Account a) => new DateTimeOffset(DateTimeOffset.FromUnixTimeMilliseconds(a.CreatedAt).LocalDateTime.Date.AddDays(Store.Sign7Days)).ToUnixTimeMilliseconds();
        static bool CanSign7(Account a, int day) => day == a.Signed7.Count + 1 && day <= 7 && a.Count("sign7") == 0;

        static STC_NoviceSign_MSG Sign7(Account a)
        {
            var r = new STC_NoviceSign_MSG { ExpireTime = Sign7End(a), ResetTime = Store.NextMidnight };
            if (Store.Now >= r.ExpireTime) r.Result = 1132;
            else if (a.CurrentLevel < Conf.Sign7Level) r.Result = 1131;
            for (int d = 1; d <= 7; d++)
            {
                // CanSign: the day is reached (signed, or claimable now); the client takes the highest such day as the one reached.
                var info = new NoviceSignInfo { Day = d, Signed = a.Signed7.Contains(d), CanSign = a.Signed7.Contains(d) || CanSign7(a, d) };
                info.Reward.Add(new RewardInfo { RewardId = Conf.Sign7[d - 1].pid, RewardNum = Conf.Sign7[d - 1].num });
                r.NoviceSignInfo.Add(info);
            }
            return r;
        }

        // Accumulated weekly sign: the index restarts when the last claim was in an earlier week.
        static int WeekIndex(Account a)
        {
            var last = DateTimeOffset.FromUnixTimeMilliseconds(a.WeekLast).LocalDateTime;
            bool sameWeek = a.WeekLast > 0 && System.Globalization.ISOWeek.GetWeekOfYear(last) == System.Globalization.ISOWeek.GetWeekOfYear(DateTime.Now) && (DateTime.Now - last).TotalDays < 7;
            return sameWeek ? a.WeekIndex : 0;
        }

        static long WeekEnd => new DateTimeOffset(DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7)).ToUnixTimeMilliseconds();
        static System.Collections.Generic.List<Account> StarRanked() => Store.Accounts.Values.Where(a => a.TotalHuangStar > 0).OrderByDescending(a => a.TotalHuangStar).ThenBy(a => a.UserId).ToList();
        // 0 = not in the tournament yet (no stars).
        static int StarRank(Account a) => StarRanked().IndexOf(a) + 1;

        static int Taken(Account a, int starType) => a.StarAwardsTaken.TryGetValue(starType, out int n) ? n : 0;

        // Prices in fen. Type: 1 pack, 2 ad-free days, 3 star jar (Stars = ConfStarJam id), 4 month card (limited first-buy and normal), 5 one-yuan offer.
        static ShopObj[] Shop()
        {
            var s = new[]
            {
                new ShopObj { Id = 1, ProductId = "coins_1", Name = "1200 Coins", Price = 600, Diamond = 1200, Type = 1, ShowType = 1, ShowOrder = 2 },
                new ShopObj { Id = 2, ProductId = "coins_2", Name = "6500 Coins", Price = 3000, Diamond = 6500, Type = 1, ShowType = 1, ShowOrder = 3, FirstPay = 1, FirstPresent = 650 },
                new ShopObj { Id = 3, ProductId = "coins_3", Name = "14000 Coins", Price = 6800, Diamond = 14000, Type = 1, ShowType = 2, ShowOrder = 4, Tag = "Best" },
                new ShopObj { Id = 4, ProductId = "noad_7", Name = "7 days without ads", Price = 1200, Diamond = 120, Type = 2, ShowType = 2, ShowOrder = 5 },
                new ShopObj { Id = 5, ProductId = "card_first", Name = "Month card", Price = 1500, OriginallPrice = 3000, Discount = 50, Type = 4, ShowType = 1, ShowOrder = 1, LimitTimes = 1 },
                new ShopObj { Id = 6, ProductId = "card", Name = "Month card", Price = 3000, Type = 4, ShowType = 1, ShowOrder = 1 },
                new ShopObj { Id = 7, ProductId = "one_yuan", Name = "One-yuan offer", Price = 100, OriginallPrice = 600, Discount = 17, Type = 5, ShowType = 0, LimitTimes = 1 },
                new ShopObj { Id = 8, ProductId = "jar_1", Name = "Star jar", Price = 600, OriginallPrice = 1800, Discount = 33, Diamond = 1000, Type = 3, ShowType = 1, Stars = 1 },
                new ShopObj { Id = 9, ProductId = "jar_2", Name = "Star jar", Price = 1200, OriginallPrice = 3600, Discount = 33, Diamond = 2200, Type = 3, ShowType = 1, Stars = 2 },
                new ShopObj { Id = 10, ProductId = "jar_3", Name = "Star jar", Price = 3000, OriginallPrice = 9000, Discount = 33, Diamond = 6000, Type = 3, ShowType = 1, Stars = 3 },
            };
            foreach (var o in s) o.OnSell = 1;
            s[6].ItemIds.AddRange(new[] { 10, 2, 5 });
            s[6].ItemCounts.AddRange(new[] { 100, 1, 1 });
            return s;
        }

        static DAdData AdHub(Account a)
        {
            var d = new DAdData { Flag = a.Count("adhub") };
            foreach (var gear in Conf.AdHubGears)
            {
                var g = new DAdReward();
                g.Rewards.AddRange(gear.Select(x => new KeyValue { Key = x.pid, Value = x.num.ToString() }));
                d.Rewards.Add(g);
            }
            return d;
        }

        static System.Collections.Generic.IEnumerable<KeyNumber> AdItems(Account a, int[] ids) =>
            ids.Select(id => new KeyNumber { Key = id, Num = Conf.ItemAdsPerDay - a.Count("ad" + id) }).ToList();

        static int Progress(Account a, int type, bool daily) =>
            type == 9 ? a.CurrentLevel : type == 10 ? a.TotalHuangStar :
            daily ? a.Count("q" + type) : (int)(a.QuestTotals.TryGetValue(type, out long t) ? t : 0);

        static string QuestKey(int sn, bool daily) => daily ? Store.Today + ":" + sn : "g" + sn;

        static DQuest ToQuest(Account a, (int sn, int type, int target, int pid, int num, string desc) q, bool daily)
        {
            int p = Progress(a, q.type, daily);
            return new DQuest
            {
                QuestSn = q.sn, Type = (DQuestType)q.type, Description = q.desc, Param1 = q.target.ToString(), Param2 = "0",
                Curprogress = Math.Min(p, q.target), Finish = p >= q.target, Obtain = a.QuestsTaken.Contains(QuestKey(q.sn, daily)) ? 1 : 0,
                RewardKey = q.pid.ToString(), RewardNum = q.num.ToString(),
            };
        }

        static int ClaimQuest(Account a, int sn, bool daily, Google.Protobuf.Collections.RepeatedField<DItem> rewards)
        {
            var list = daily ? Conf.Daily : Conf.Game;
            int i = Array.FindIndex(list, q => q.sn == sn);
            if (i < 0 || Progress(a, list[i].type, daily) < list[i].target || !a.QuestsTaken.Add(QuestKey(sn, daily))) return 1213;
            rewards.AddRange(Store.Credit(a, (list[i].pid, list[i].num)));
            return 0;
        }

        static bool QuestReady(Account a) =>
            Conf.Daily.Any(q => Progress(a, q.type, true) >= q.target && !a.QuestsTaken.Contains(QuestKey(q.sn, true))) ||
            Conf.Game.Any(q => Progress(a, q.type, false) >= q.target && !a.QuestsTaken.Contains(QuestKey(q.sn, false)));
    }
}
