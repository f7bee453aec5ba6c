// Stand-in for the game server: guild ("union") requests, over HTTP and over the guild WebSocket, with broadcasts to the members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using PUnion;

namespace GameServer
{
    class Conn
    {
        public WebSocket Ws;
        public Account Acc;
        public readonly object SendLock = new object();

        public void Send(P.Id id, IMessage msg)
        {
            var frame = Frame.Encode((int)id, msg);
            lock (SendLock)
            {
                try { Ws.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, CancellationToken.None).Wait(); }
                catch (Exception e) { Console.WriteLine("ws send: " + e.Message); }
            }
        }
    }

    static class Guild
    {
        static readonly Dictionary<long, Conn> Online = new Dictionary<long, Conn>();
        static readonly Dictionary<int, Func<Conn, byte[], IMessage>> Ws = new Dictionary<int, Func<Conn, byte[], IMessage>>();

        static void On<T>(P.Id id, Func<Conn, T, IMessage> f) where T : IMessage, new() => Ws[(int)id] = (c, b) => f(c, Frame.Parse<T>(b));

        public static async Task Run(WebSocket ws, long uid)
        {
            var conn = new Conn { Ws = ws };
            var buf = new byte[64 * 1024];
            var msg = new System.IO.MemoryStream();
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    var res = await ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
                    if (res.MessageType == WebSocketMessageType.Close) break;
                    msg.Write(buf, 0, res.Count);
                    if (!res.EndOfMessage || res.MessageType != WebSocketMessageType.Binary) { if (res.EndOfMessage) msg.SetLength(0); continue; }
                    var data = msg.ToArray();
                    msg.SetLength(0);
                    if (!Frame.Decode(data, out int id, out byte[] body)) continue;
                    lock (Store.Lock)
                    {
                        if (conn.Acc == null && id != (int)P.Id.CtsUnionLogin && Store.Accounts.TryGetValue(uid, out var byUid)) Bind(conn, byUid);
                        if (!Ws.TryGetValue(id, out var h) || (conn.Acc == null && id != (int)P.Id.CtsUnionLogin)) { Console.WriteLine("ws: unhandled " + id); continue; }
                        if (id == (int)P.Id.CtsUnionLogin) conn.Acc = Store.Accounts.GetValueOrDefault(uid);
                        var answer = h(conn, body);
                        Console.WriteLine("ws user " + (conn.Acc?.UserId ?? 0) + " " + id);
                        conn.Send((P.Id)(id + 1), answer);
                    }
                }
            }
            catch (Exception e) { Console.WriteLine("ws: " + e.Message); }
            lock (Store.Lock)
                if (conn.Acc != null && Online.TryGetValue(conn.Acc.UserId, out var c) && c == conn) Online.Remove(conn.Acc.UserId);
        }

        static void Bind(Conn c, Account a) { c.Acc = a; Online[a.UserId] = c; }

        static Union Of(Account a) => a != null && Store.Unions.TryGetValue(a.UnionId, out var u) ? u : null;

        static void Broadcast(Union u, P.Id id, IMessage msg, long except = 0)
        {
            foreach (var m in u.Members)
                if (m != except && Online.TryGetValue(m, out var c)) c.Send(id, msg);
        }

        static ChatLine Say(Union u, Account a, string text)
        {
            var line = new ChatLine { Hash = Store.NewHash(), UserId = a.UserId, Name = a.Name, Text = text, Time = Store.Now };
            u.Chat.Add(line);
            if (u.Chat.Count > 100) u.Chat.RemoveAt(0);
            Broadcast(u, P.Id.StcChatUnionBroAdd, new STC_ChatUnion_Bro_Add_MSG { ChatMsg = ToChat(line) });
            return line;
        }

        static ChatMsg ToChat(ChatLine l) => new ChatMsg { Hashcode = l.Hash, UserId = l.UserId, Name = l.Name, Text = l.Text, Timestamp = l.Time };

        static PUnion.Union ToUnion(Union u) => new PUnion.Union
        {
            Id = u.Id, Name = u.Name, Icon = u.Icon ?? "", Province = u.Province, City = u.City, LeaderId = u.LeaderId.ToString(),
            Score = u.Score, WeeklyHelp = u.WeeklyHelp, SkillLv = u.SkillLv, Count = u.Members.Count,
            Info = new UnionInfo { Desc = u.Desc, LvMin = u.LvMin, Open = u.Open },
        };

        static UMember ToMember(long id)
        {
            var a = Store.Accounts[id];
            return new UMember { UserId = id, Name = a.Name, Level = a.CurrentLevel.ToString(), Help = a.Count("helped") };
        }

        static IEnumerable<UMember> Members(Union u) => u.Members.Select(ToMember).ToList();

        static USkill ToSkill(Union u, Account a, int i)
        {
            var (id, name, cost, max, item, delay, cd) = Conf.Skills[i];
            int lv = u.Skills.TryGetValue(id, out int l) ? l : 1;
            long got = a != null && a.SkillReceived.TryGetValue(id, out long t) ? t : 0;
            var s = new USkill { Id = id, Name = name, Level = lv, CostId = Conf.Diamond, CostNum = lv < max ? cost * lv : 0, Icon = "skill" + id, Desc = name,
                Delay = delay, Cd = cd, BuffId = PFeatures.ActivityBuffId.OnceItem, ReceiveMills = got == 0 ? 0 : got / 1000 + cd * 60, EffectMills = got == 0 ? 0 : got / 1000 + delay * 60 }; // GuildSkillData reads these in seconds
            s.EffectK.Add(item); s.EffectV.Add(lv);
            if (lv < max) s.EffectNextV.Add(lv + 1);
            return s;
        }

        static IEnumerable<USkill> Skills(Union u, Account a) => u == null ? new USkill[0] : Conf.Skills.Select((s, i) => ToSkill(u, a, i)).ToList();

        static IEnumerable<PUnion.Union> Suggest(Account a) => Store.Unions.Values.Where(u => u.Id != a.UnionId && u.Open == 0).Take(10).Select(ToUnion).ToList();

        public static void StarsEarned(Account a, int stars)
        {
            var u = Of(a);
            if (u == null) return;
            u.Score += stars;
            u.Currency += stars;
            foreach (var period in new[] { Store.Today, Week }) a.DayCount[period + "ustars"] = Stars(a, period) + stars;
            Broadcast(u, P.Id.StcUnionBroCurrency, new STC_Union_Bro_Currency_MSG { Currency = u.Currency });
        }

        // Stars earned for a union per day (Store.Today) and per battle week (Monday to Monday).
        static DateTime WeekStart => DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
        static string Week => WeekStart.ToString("'w'yyyyMMdd");
        static long WeekEnd => new DateTimeOffset(WeekStart.AddDays(7)).ToUnixTimeMilliseconds();
        static int Stars(Account a, string period) => a.DayCount.GetValueOrDefault(period + "ustars");
        static int UnionStars(Union u, string period) => u.Members.Sum(id => Stars(Store.Accounts[id], period));
        static List<Union> Battle() => Store.Unions.Values.Where(u => u.Members.Count > 0).OrderByDescending(u => UnionStars(u, Week)).ThenBy(u => u.Id).ToList();

        static UBWRank ToBattle(Union u, int rank)
        {
            var (pid, num) = Conf.BattleRewards[Math.Min(rank, Conf.BattleRewards.Length) - 1];
            var r = new UBWRank { Id = u.Id, Name = u.Name, Icon = u.Icon ?? "", Star = UnionStars(u, Week), Rank = rank };
            r.ItemIds.Add(pid); r.ItemNums.Add(num);
            return r;
        }

        static void Remove(Union u, Account a)
        {
            u.Members.Remove(a.UserId);
            a.UnionId = 0;
            if (u.Members.Count == 0) { Store.Unions.Remove(u.Id); return; }
            if (u.LeaderId == a.UserId) u.LeaderId = u.Members[0];
            Broadcast(u, P.Id.StcUnionBroMemberRemove, new STC_Union_Bro_Member_Remove_MSG { MemberId = a.UserId });
            Say(u, a, "lv:");
        }

        public static void Register(Dictionary<int, Func<Ctx, byte[], IMessage>> http)
        {
            void Http<T>(P.Id id, Func<Account, T, IMessage> f) where T : IMessage, new() => http[(int)id] = (c, b) => f(c.Acc, Frame.Parse<T>(b));

            Http<CTS_OpenUnion_MSG>(P.Id.CtsOpenUnion, (a, m) =>
            {
                var u = Of(a);
                var r = new STC_OpenUnion_MSG { OwnMyself = u != null, UnionId = u?.Id ?? 0 };
                r.Union.AddRange(Suggest(a));
                return r;
            });
            Http<PAccount.CTS_UnionServer_Info_MSG>(P.Id.CtsUnionServerInfo, (a, m) => new PAccount.STC_UnionServer_Info_MSG { Host = "ws://127.0.0.1:" + Store.Port + "/union?uid={0}&gid={1}" });
            Http<CTS_CreateUnion_MSG>(P.Id.CtsCreateUnion, (a, m) =>
            {
                var r = new STC_CreateUnion_MSG();
                string name = (m.Name ?? "").Trim();
                if (name.Length == 0) r.ErrorCode = 1024;
                else if (Store.Unions.Values.Any(x => x.Name == name)) r.ErrorCode = 1025;
                else if (Of(a) != null) r.ErrorCode = 1032;
                else
                {
                    Store.Take(a, Conf.Coins, Conf.UnionCreateCoins);
                    var u = Store.NewUnion(name);
                    u.Icon = m.Icon; u.Province = m.Province; u.City = m.City; u.LeaderId = a.UserId;
                    if (m.Info != null) { u.Desc = m.Info.Desc; u.LvMin = m.Info.LvMin; u.Open = m.Info.Open; }
                    u.Members.Add(a.UserId);
                    a.UnionId = u.Id;
                    r.UnionId = u.Id;
                }
                return r;
            });
            Http<CTS_QueryUnion_MSG>(P.Id.CtsQueryUnion, (a, m) =>
            {
                var r = new STC_QueryUnion_MSG();
                r.UnionList.AddRange(Store.Unions.Values.Where(u => u.Name.Contains(m.SearchName ?? "")).Take(20).Select(ToUnion));
                if (r.UnionList.Count == 0) r.ErrorCode = 1029;
                return r;
            });
            Http<CTS_OpenUnionMemberList_MSG>(P.Id.CtsOpenUnionMemberList, (a, m) =>
            {
                var r = new STC_OpenUnionMemberList_MSG();
                if (Store.Unions.TryGetValue(m.UnionId, out var u)) r.Members.AddRange(Members(u));
                return r;
            });
            Http<CTS_UserLive_Init_MSG>(P.Id.CtsUserLiveInit, (a, m) =>
            {
                var r = new STC_UserLive_Init_MSG();
                r.HelpList.AddRange(a.Lives.Select(l => new HelpInfo { Key = l.key, UserId = l.from.ToString(), Name = l.name }));
                return r;
            });
            Http<CTS_UserLive_Confirm_MSG>(P.Id.CtsUserLiveConfirm, (a, m) =>
            {
                var r = new STC_UserLive_Confirm_MSG();
                foreach (var k in m.Keys)
                {
                    if (a.Lives.RemoveAll(l => l.key == k) > 0) r.Keys.Add(k);
                    else r.ErrorKeys.Add(k);
                }
                if (r.Keys.Count == 0 && r.ErrorKeys.Count > 0) r.ErrorCode = 1210;
                return r;
            });
            Http<CTS_User_UnionSkill_MSG>(P.Id.CtsUserUnionSkill, (a, m) => { var r = new STC_User_UnionSkill_MSG(); r.Skills.AddRange(Skills(Of(a), a)); return r; });
            Http<CTS_UnionRank_MSG>(P.Id.CtsUnionRank, (a, m) =>
            {
                var r = new STC_UnionRank_MSG();
                r.List.AddRange(Store.Unions.Values.OrderByDescending(u => u.Score).Take(50).Select((u, i) => new UnionRank { Id = u.Id, Name = u.Name, Icon = u.Icon ?? "", Province = u.Province, City = u.City, Star = u.Score, Rank = i + 1 }));
                return r;
            });
            // The guild battle runs every week: unions with members rank by the stars their members earn in it.
            Http<CTS_UnionBattle_MSG>(P.Id.CtsUnionBattle, (a, m) =>
            {
                var u = Of(a);
                return new STC_UnionBattle_MSG { Status = true, Mills = WeekEnd - Store.Now, Star = u == null ? 0 : UnionStars(u, Week), Rank = u == null ? 0 : Battle().IndexOf(u) + 1 };
            });
            Http<CTS_UnionBattleWRank_MSG>(P.Id.CtsUnionBattleWrank, (a, m) =>
            {
                var r = new STC_UnionBattleWRank_MSG { MyRank = new UBWRank() };
                var ranked = Battle();
                r.Ranks.AddRange(ranked.Take(50).Select((u, i) => ToBattle(u, i + 1)));
                if (Of(a) is Union own) r.MyRank = ToBattle(own, ranked.IndexOf(own) + 1);
                return r;
            });
            Http<CTS_UnionBattleURank_MSG>(P.Id.CtsUnionBattleUrank, (a, m) =>
            {
                var r = new STC_UnionBattleURank_MSG { MyRank = new UBURank { Id = a.UserId, Name = a.Name } };
                var u = Of(a);
                if (u == null) return r;
                var ranked = u.Members.Select(id => Store.Accounts[id]).OrderByDescending(x => Stars(x, Week)).ThenBy(x => x.UserId)
                    .Select((x, i) => new UBURank { Id = x.UserId, Name = x.Name, Star = Stars(x, Week), Rank = i + 1 }).ToList();
                r.Ranks.AddRange(ranked);
                r.MyRank = ranked.Find(x => x.Id == a.UserId);
                return r;
            });
            // The gift box runs every day: a union's box fills with the stars its members earn that day.
            Http<CTS_UnionBox_Get_Conf_MSG>(P.Id.CtsUnionBoxGetConf, (a, m) => new STC_UnionBox_Get_Conf_MSG { EndTime = Store.NextMidnight });

            On<CTS_UnionLogin_MSG>(P.Id.CtsUnionLogin, (c, m) =>
            {
                var a = Store.ByGameId(m.GameId) ?? c.Acc;
                if (a == null) return new STC_UnionLogin_MSG { ErrorCode = 1003 };
                Bind(c, a);
                return new STC_UnionLogin_MSG();
            });
            On<CTS_UnionInfo_MSG>(P.Id.CtsUnionInfo, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null || u.Id != m.UnionId) return new STC_UnionInfo_MSG { ErrorCode = 1014 };
                var r = new STC_UnionInfo_MSG { Union = ToUnion(u), LifeAskCD = c.Acc.LastAskLive / 1000 + Conf.AskLiveCd };
                r.Members.AddRange(Members(u));
                return r;
            });
            On<CTS_JoinUnion_MSG>(P.Id.CtsJoinUnion, (c, m) =>
            {
                var a = c.Acc;
                if (Of(a) != null) return new STC_JoinUnion_MSG { ErrorCode = 1032 };
                if (!Store.Unions.TryGetValue(m.UnionId, out var u)) return new STC_JoinUnion_MSG { ErrorCode = 1014 };
                if (a.CurrentLevel < u.LvMin) return new STC_JoinUnion_MSG { ErrorCode = 1022 };
                u.Members.Add(a.UserId);
                a.UnionId = u.Id;
                var r = new STC_JoinUnion_MSG { Union = ToUnion(u) };
                if (a.QuestsTaken.Add("union-first-join")) { r.Updates.AddRange(Store.Credit(a, (Conf.Coins, Conf.UnionFirstJoinCoins))); }
                r.Members.AddRange(Members(u));
                if (m.ReceiveSkill) r.Skills.AddRange(Skills(u, a));
                Broadcast(u, P.Id.StcUnionBroMemberAdd, new STC_Union_Bro_Member_Add_MSG { Mb = ToMember(a.UserId) }, a.UserId);
                Say(u, a, "jn:");
                return r;
            });
            On<CTS_LeaveUnion_MSG>(P.Id.CtsLeaveUnion, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null) return new STC_LeaveUnion_MSG { ErrorCode = 1014 };
                Remove(u, c.Acc);
                var r = new STC_LeaveUnion_MSG();
                r.UnionList.AddRange(Suggest(c.Acc));
                return r;
            });
            On<CTS_KickMember_MSG>(P.Id.CtsKickMember, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null) return new STC_KickMember_MSG { ErrorCode = 1014 };
                if (u.LeaderId != c.Acc.UserId) return new STC_KickMember_MSG { ErrorCode = 1018 };
                if (!long.TryParse(m.KickId, out long kid) || kid == c.Acc.UserId || !u.Members.Contains(kid)) return new STC_KickMember_MSG { ErrorCode = 1015 };
                var kicked = Store.Accounts[kid];
                Remove(u, kicked);
                if (Online.TryGetValue(kid, out var kc)) { var k = new STC_UnionMember_Kicked_MSG(); k.UnionList.AddRange(Suggest(kicked)); kc.Send(P.Id.StcUnionMemberKicked, k); }
                return new STC_KickMember_MSG();
            });
            On<CTS_SetUnion_MSG>(P.Id.CtsSetUnion, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null) return new STC_SetUnion_MSG { ErrorCode = 1014 };
                if (u.LeaderId != c.Acc.UserId) return new STC_SetUnion_MSG { ErrorCode = 1018 };
                if (m.Info != null) { u.Desc = m.Info.Desc; u.LvMin = m.Info.LvMin; u.Open = m.Info.Open; }
                var info = new UnionInfo { Desc = u.Desc, LvMin = u.LvMin, Open = u.Open };
                Broadcast(u, P.Id.StcUnionBroUpdate, new STC_Union_Bro_Update_MSG { Info = info, LeaderId = u.LeaderId.ToString(), Score = u.Score, SkillLv = u.SkillLv, WeeklyHelp = u.WeeklyHelp }, c.Acc.UserId);
                return new STC_SetUnion_MSG { Info = info };
            });
            On<CTS_OpenChatUnion_MSG>(P.Id.CtsOpenChatUnion, (c, m) =>
            {
                var u = Of(c.Acc);
                var r = new STC_OpenChatUnion_MSG { ErrorCode = u == null ? 1014 : 0 };
                if (u != null) r.TextAll.AddRange(u.Chat.Select(ToChat));
                return r;
            });
            On<CTS_ChatUnion_MSG>(P.Id.CtsChatUnion, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null || string.IsNullOrWhiteSpace(m.Text)) return new STC_ChatUnion_MSG { ErrorCode = u == null ? 1014 : 1044 };
                return new STC_ChatUnion_MSG { ChatMills = Say(u, c.Acc, m.Text).Time };
            });
            On<CTS_AskLiveUnion_MSG>(P.Id.CtsAskLiveUnion, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null) return new STC_AskLiveUnion_MSG { ErrorCode = 1014 };
                if (Store.Now - c.Acc.LastAskLive < Conf.AskLiveCd * 1000L) return new STC_AskLiveUnion_MSG { ErrorCode = 1047 };
                c.Acc.LastAskLive = Store.Now;
                Say(u, c.Acc, "hp:false:0");
                return new STC_AskLiveUnion_MSG();
            });
            On<CTS_HelpUnion_MSG>(P.Id.CtsHelpUnion, (c, m) =>
            {
                var a = c.Acc;
                var u = Of(a);
                var line = u?.Chat.Find(l => l.Hash == m.AskMsgHashcode && l.Text.StartsWith("hp:"));
                if (line == null) return new STC_HelpUnion_MSG { ErrorCode = 1014 };
                if (line.UserId == a.UserId || line.Helpers.Contains(a.UserId) || line.Helpers.Count >= 5) return new STC_HelpUnion_MSG { ErrorCode = 1019 };
                line.Helpers.Add(a.UserId);
                line.Text = "hp:" + (line.Helpers.Count >= 5).ToString().ToLower() + ":" + line.Helpers.Count;
                Broadcast(u, P.Id.StcChatUpdateBro, new STC_ChatUpdate_Bro_MSG { ChatMsg = ToChat(line) });
                if (Store.Accounts.TryGetValue(line.UserId, out var asker))
                {
                    var key = line.Hash + ":" + a.UserId;
                    asker.Lives.Add((key, a.UserId, a.Name));
                    if (Online.TryGetValue(asker.UserId, out var ac)) ac.Send(P.Id.StcUserLiveAdd, new STC_UserLive_Add_MSG { HelpInfo = new HelpInfo { Key = key, UserId = a.UserId.ToString(), Name = a.Name } });
                }
                a.Add("helped");
                u.WeeklyHelp++;
                return new STC_HelpUnion_MSG { Reward = Store.Credit(a, (Conf.Coins, Conf.HelpCoins))[0] };
            });
            On<CTS_UnionSkillInfo_MSG>(P.Id.CtsUnionSkillInfo, (c, m) =>
            {
                var u = Of(c.Acc);
                var r = new STC_UnionSkillInfo_MSG { ErrorCode = u == null ? 1014 : 0, Currency = u?.Currency ?? 0 };
                r.Skills.AddRange(Skills(u, c.Acc));
                return r;
            });
            On<CTS_UnionSkillReceive_MSG>(P.Id.CtsUnionSkillReceive, (c, m) =>
            {
                var u = Of(c.Acc);
                int i = Array.FindIndex(Conf.Skills, s => s.id == m.Id);
                if (u == null || i < 0) return new STC_UnionSkillReceive_MSG { ErrorCode = 1228 };
                if (ToSkill(u, c.Acc, i).ReceiveMills > Store.Now / 1000) return new STC_UnionSkillReceive_MSG { ErrorCode = 1229 };
                c.Acc.SkillReceived[m.Id] = Store.Now;
                return new STC_UnionSkillReceive_MSG { Skill = ToSkill(u, c.Acc, i) };
            });
            On<CTS_UnionSkillLevelup_MSG>(P.Id.CtsUnionSkillLevelup, (c, m) =>
            {
                var u = Of(c.Acc);
                int i = Array.FindIndex(Conf.Skills, s => s.id == m.Id);
                if (u == null || i < 0) return new STC_UnionSkillLevelup_MSG { ErrorCode = 1228 };
                if (u.LeaderId != c.Acc.UserId) return new STC_UnionSkillLevelup_MSG { ErrorCode = 1225 };
                var skill = ToSkill(u, c.Acc, i);
                if (skill.Level >= Conf.Skills[i].maxLv) return new STC_UnionSkillLevelup_MSG { ErrorCode = 1226 };
                if (u.Currency < skill.CostNum) return new STC_UnionSkillLevelup_MSG { ErrorCode = 1227 };
                u.Currency -= skill.CostNum;
                u.Skills[m.Id] = skill.Level + 1;
                u.SkillLv = u.Skills.Values.Sum();
                skill = ToSkill(u, c.Acc, i);
                Broadcast(u, P.Id.StcUnionBroSkillLevelup, new STC_Union_Bro_Skill_Levelup_MSG { Skill = skill }, c.Acc.UserId);
                Broadcast(u, P.Id.StcUnionBroCurrency, new STC_Union_Bro_Currency_MSG { Currency = u.Currency });
                Say(u, c.Acc, "sk:" + skill.Name + ":" + skill.Level);
                return new STC_UnionSkillLevelup_MSG { Skill = skill };
            });
            On<CTS_UnionBox_Open_UI_MSG>(P.Id.CtsUnionBoxOpenUi, (c, m) =>
            {
                var u = Of(c.Acc);
                if (u == null) return new STC_UnionBox_Open_UI_MSG { ErrorCode = 1014 };
                var r = new STC_UnionBox_Open_UI_MSG { TotalStar = u.Members.Count * Conf.BoxStarsPerMember, ExistStar = UnionStars(u, Store.Today) };
                r.Member.AddRange(u.Members.Where(id => Stars(Store.Accounts[id], Store.Today) > 0).Select(id => new UnionBoxMember { MemberId = id, TotalStar = Stars(Store.Accounts[id], Store.Today) }));
                return r;
            });
        }
    }
}
