// Stand-in for the game server: login, heartbeat, action log, bag and account requests.
using System;
using System.Linq;
using Google.Protobuf;
using PAccount;
using PItem;

namespace GameServer
{
    static partial class Handlers
    {
        public static void RegisterAccount()
        {
            On<CTS_AccountLogin_MSG>(P.Id.CtsAccountLogin, (c, m) => Login(c, null));
            On<CTS_AccountSuperLogin_MSG>(P.Id.CtsAccountSuperLogin, (c, m) => SuperLogin(c, m));
            On<CTS_Ping_MSG>(P.Id.CtsPing, (c, m) => Ping(c.Acc));
            On<PAction.CTS_Action_MSG>(P.Id.CtsAction, (c, m) => Actions(c, m));
            On<CTS_Get_All_Bag_MSG>(P.Id.CtsGetAllBag, (c, m) => { var r = new STC_Get_All_Bag_MSG { Diamond = c.Acc.Diamond }; r.BagItems.AddRange(BagItems(c.Acc)); return r; });
            On<CTS_Get_All_Data_MSG>(P.Id.CtsGetAllData, (c, m) => AllData(c.Acc));
            On<CTS_GM_MSG>(P.Id.CtsGm, (c, m) => Gm(c.Acc, m.Cmd));
            On<CTS_ChangeName_Cost_MSG>(P.Id.CtsChangeNameCost, (c, m) => new STC_ChangeName_Cost_MSG { NameChangeTimes = c.Acc.NameChangeTimes, DiamondCost = NameCost(c.Acc) });
            On<CTS_ChangeName_MSG>(P.Id.CtsChangeName, (c, m) => ChangeName(c.Acc, m.Name));
            On<CTS_Bulletin_MSG>(P.Id.CtsBulletin, (c, m) => new STC_Bulletin_MSG { Text = "Welcome, " + c.Acc.Name + "! Server time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + ", " + Store.Accounts.Count + " players." });
        }

        // Finds the account by user id + token, else by the SDK uid, else creates it; its token is issued once, so every
        // copy of the game signed in to the account plays on (their action batches are checked against one sequence).
        static STC_AccountLogin_MSG Login(Ctx c, Account known)
        {
            var env = c.Env;
            Account a = known;
            if (a == null && long.TryParse(env.UserId, out long uid) && Store.Accounts.TryGetValue(uid, out var byId) && byId.Token == env.Token) a = byId;
            if (a == null && !string.IsNullOrEmpty(env.GameId)) a = Store.ByGameId(env.GameId);
            if (a == null) a = Store.Create(env.GameId);
            if (a.Token == "") a.Token = Store.NewToken();
            var r = new STC_AccountLogin_MSG
            {
                UserId = a.UserId.ToString(), Token = a.Token, Archversion = a.ArchVersion, Name = a.Name,
                Timestamp = Store.Now, TimeZoneRawOffset = Store.TimeZoneOffset, NewNotice = false,
                SameDevice = a.DeviceId != null && a.DeviceId == env.DeviceId,
                StageInfo = Stage(a), Diamond = a.Diamond, MaxActionSeq = a.MaxActionSeq,
            };
            r.YinDao.AddRange(a.YinDao);
            a.DeviceId = env.DeviceId;
            c.Acc = a;
            return r;
        }

        // GM login as another user id; any password is accepted.
        static STC_AccountSuperLogin_MSG SuperLogin(Ctx c, CTS_AccountSuperLogin_MSG m)
        {
            if (!long.TryParse(m.UserId, out long uid) || !Store.Accounts.TryGetValue(uid, out var a))
                return new STC_AccountSuperLogin_MSG { ErrorCode = 1003 };
            var l = Login(c, a);
            return new STC_AccountSuperLogin_MSG { UserId = l.UserId, Token = l.Token, Archversion = l.Archversion, Timestamp = l.Timestamp, TimeZoneRawOffset = l.TimeZoneRawOffset };
        }

        static StageInfo Stage(Account a)
        {
            var s = new StageInfo { CurrentLevel = a.CurrentLevel, TotalHuangStar = a.YellowStars, TotalZiStar = a.PurpleStars, TotalCostHuangStar = a.CostHuang, TotalCostZiStar = a.CostZi };
            s.OneStarStage.AddRange(a.LevelStars.Where(p => p.Value == 1).Select(p => p.Key));
            s.TwoStarStage.AddRange(a.LevelStars.Where(p => p.Value == 2).Select(p => p.Key));
            return s;
        }

        static STC_Ping_MSG Ping(Account a)
        {
            var r = new STC_Ping_MSG { Wtime = Store.Now };
            foreach (var (id, msg) in a.Pushes)
            {
                r.MsgIdAll.Add(id);
                r.RequestAll.Add(msg.ToByteString());
            }
            a.Pushes.Clear();
            return r;
        }

        static string Line(PAction.Action act) => act.Seq + ":" + (int)act.Operation + ":" + act.Value1 + "," + act.Value2 + "," + act.Value3 + "," + act.Value4;

        // Applies each new action to the ledger (PAction.Oper numbering) and moves the expected sequence on.
        // An action resent is skipped; one numbered below the sequence that is not the one held there was made in
        // another copy of the account: the batch is answered 4 (data not in sync) and nothing is applied.
        static PAction.STC_Action_MSG Actions(Ctx c, PAction.CTS_Action_MSG m)
        {
            var a = c.Acc;
            if (m.Actions.Any(x => x.Seq < a.MaxActionSeq && !a.ActionLog.Contains(Line(x)))) { c.Error = 4; return null; }
            bool questsBefore = QuestReady(a);
            foreach (var act in m.Actions.OrderBy(x => x.Seq))
            {
                if (act.Seq < a.MaxActionSeq) continue;
                int v1 = (int)act.Value1, v2 = (int)act.Value2, v3 = (int)act.Value3;
                switch ((int)act.Operation)
                {
                    case 0: Store.Credit(a, (v1, v2)); Store.Take(a, Conf.Diamond, Conf.ItemCost * v2); break;
                    case 1: Store.Take(a, v1, 1); break;
                    case 3: Store.Take(a, Conf.Diamond, Conf.ExtraMovesCost[Math.Clamp(v1, 1, Conf.ExtraMovesCost.Length) - 1]); break;
                    case 4: a.Bag[Conf.Life] = v1; a.LifeTime = act.Value2; break;
                    case 5:
                        a.LevelStars.TryGetValue(v1, out int old);
                        if (v2 > old)
                        {
                            a.Diamond += (v2 - old) * Conf.StarWorth * (v3 == 1 ? 2 : 1); // Value3: the win was under double coins
                            a.LevelStars[v1] = v2;
                            Guild.StarsEarned(a, v2 - old);
                        }
                        a.CurrentLevel = Math.Max(a.CurrentLevel, v1 + 1);
                        break;
                    case 6: a.YinDao.Clear(); a.YinDao.Add(v1); a.YinDao.Add(v2); break;
                    case 7:
                        a.QuestTotals[v1] = (a.QuestTotals.TryGetValue(v1, out long t) ? t : 0) + v3;
                        a.Add("q" + v1, v3);
                        break;
                }
                a.ActionLog.Add(Line(act));
                a.MaxActionSeq = act.Seq + 1;
            }
            if (!questsBefore && QuestReady(a)) RedPoint(a, P.Id.CtsZjquestData);
            return new PAction.STC_Action_MSG { MaxSeq = (int)a.MaxActionSeq };
        }

        static void RedPoint(Account a, P.Id cts)
        {
            var p = new STC_AboutRedPoint_MSG();
            p.CtsIds.Add((int)cts);
            a.Pushes.Add(((int)P.Id.StcAboutRedPoint, p));
        }

        static STC_Get_All_Data_MSG AllData(Account a)
        {
            var r = new STC_Get_All_Data_MSG { Diamond = a.Diamond, MaxActionSeq = a.MaxActionSeq, StageInfo = Stage(a) };
            r.BagItems.AddRange(BagItems(a));
            r.YinDao.AddRange(a.YinDao);
            return r;
        }

        // The bag the client takes in place of its own (Support.SynServerItems); the life's Data is its recovery start.
        static System.Collections.Generic.IEnumerable<PDef.DItem> BagItems(Account a) =>
            a.Bag.Where(p => p.Value > 0).Select(p => new PDef.DItem { Pid = p.Key, ItemNum = p.Value, Data = p.Key == Conf.Life ? a.LifeTime.ToString() : "" }).ToList();

        static STC_GM_MSG Gm(Account a, string cmd)
        {
            var r = new STC_GM_MSG();
            var p = (cmd ?? "").Split(',');
            if (p.Length == 3 && p[0] == "1" && int.TryParse(p[1], out int pid) && int.TryParse(p[2], out int num) && num > 0)
                r.Updates.AddRange(Store.Credit(a, (pid, num)));
            else r.ErrorCode = 1180;
            return r;
        }

        static int NameCost(Account a) => a.NameChangeTimes == 0 ? 0 : 100 * a.NameChangeTimes;

        static STC_ChangeName_MSG ChangeName(Account a, string name)
        {
            name = (name ?? "").Trim();
            int cost = NameCost(a);
            var r = new STC_ChangeName_MSG();
            if (name.Length < 2 || name.Length > 6) r.ErrorCode = 1028;
            else if (Store.Accounts.Values.Any(x => x.Name == name)) r.ErrorCode = 1072;
            else if (a.Diamond < cost) r.ErrorCode = 1001;
            else
            {
                a.Diamond -= cost;
                a.Name = name;
                a.NameChangeTimes++;
                r.NewName = name;
            }
            return r;
        }
    }
}
