// Stand-in for the game server: the state it keeps in memory (accounts with their ledger and activities, mails, unions).
using System;
using System.Collections.Generic;
using System.Linq;
using PDef;

namespace GameServer
{
    class Mail
    {
        public string Id, Title, Content, Sender = "System";
        public List<(int pid, int num)> Items = new List<(int, int)>();
        public bool Read, Picked;
        public long SendTime;
    }

    class Account
    {
        public long UserId;
        public string GameId = "", Token = "", DeviceId, Name = "";
        public int NameChangeTimes, ArchVersion = 1;
        public long CreatedAt;
        // ledger
        public int Diamond;
        public Dictionary<int, int> Bag = new Dictionary<int, int> { [Conf.Coins] = Conf.StartCoins };
        public long LifeTime; // the life's Data, as the last action batch reported it (op 4)
        public List<int> YinDao = new List<int>();
        public Dictionary<int, int> LevelStars = new Dictionary<int, int>();
        public int CurrentLevel = 1, CostHuang, CostZi;
        public long MaxActionSeq;
        public List<string> ActionLog = new List<string>();
        // activities, per account
        public HashSet<int> Signed7 = new HashSet<int>();
        public int WeekIndex; public long WeekLast;
        public int TurnFragments, TurnUsedToday; public long TurnCoolEnd;
        public Dictionary<int, int> StarAwardsTaken = new Dictionary<int, int>(); // star type -> star count of the last box taken
        public HashSet<int> PhasesTaken = new HashSet<int>();
        public long MonthCardEnd, MonthCardLast;
        public Dictionary<string, int> DayCount = new Dictionary<string, int>();
        public Dictionary<int, long> ShareTimes = new Dictionary<int, long>();
        public int AdHubFlag;
        public long HongBaoAvailable, HongBaoProcessing, CunQianGuan;
        public Dictionary<PHongBao.HongBaoType, Queue<int>> HongBaoOffers = new Dictionary<PHongBao.HongBaoType, Queue<int>>(); // the current stage's envelopes
        public Dictionary<int, long> QuestTotals = new Dictionary<int, long>();
        public HashSet<string> QuestsTaken = new HashSet<string>();
        public List<(int id, Google.Protobuf.IMessage msg)> Pushes = new List<(int, Google.Protobuf.IMessage)>();
        public List<Mail> Mails = new List<Mail>();
        public Dictionary<int, int> ShopLimits = new Dictionary<int, int>();
        public Dictionary<string, int> Orders = new Dictionary<string, int>(); // order id (STC_ShopBuy.Extension) -> shop id, none paid
        // guild side
        public long UnionId;
        public long LastAskLive;
        public List<(string key, long from, string name)> Lives = new List<(string, long, string)>();
        public Dictionary<int, long> SkillReceived = new Dictionary<int, long>();

        public int TotalHuangStar => LevelStars.Values.Sum();
        // The client's yellow and purple stars (DBStageStar.UpdateData): a level's first clear gives one yellow, its other stars are purple.
        public int YellowStars => LevelStars.Count;
        public int PurpleStars => TotalHuangStar - LevelStars.Count;

        // Per-day counter, e.g. Count("gold") is the gold ads watched today.
        public int Count(string what) => DayCount.TryGetValue(Store.Today + what, out var n) ? n : 0;
        public void Add(string what, int n = 1) => DayCount[Store.Today + what] = Count(what) + n;
    }

    class Union
    {
        public long Id;
        public string Name, Icon, Desc = "";
        public int Province, City, LvMin, Open, Score, WeeklyHelp, SkillLv = 1;
        public long LeaderId, Currency;
        public List<long> Members = new List<long>();
        public List<ChatLine> Chat = new List<ChatLine>();
        public Dictionary<int, int> Skills = new Dictionary<int, int>();
    }

    class ChatLine
    {
        public long Hash, UserId, Time;
        public string Name, Text;
        public List<long> Helpers = new List<long>();
    }

    static class Store
    {
        public static readonly object Lock = new object();
        public static readonly Dictionary<long, Account> Accounts = new Dictionary<long, Account>();
        public static readonly Dictionary<long, Union> Unions = new Dictionary<long, Union>();
        static long nextUser = 10001, nextUnion = 1, nextMail = 1, nextHash = 1;
        public static int Port;
        // Operator settings (Program.Main): the 7-day sign-in's length in days from the account's first day, the buff schedule.
        public static int Sign7Days = 7;
        public static readonly List<PFeatures.BuffActivityInfo> Buffs = new List<PFeatures.BuffActivityInfo>();

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public static string Today => DateTime.Now.ToString("yyyyMMdd");
        public static long NextMidnight => new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
        public static int TimeZoneOffset => (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMilliseconds;
        public static string NewToken() => Guid.NewGuid().ToString("N");
        public static long NewHash() => nextHash++;

        public static Account ByGameId(string gameId) => Accounts.Values.FirstOrDefault(a => a.GameId == gameId);

        public static Account Create(string gameId)
        {
            var a = new Account { UserId = nextUser++, GameId = gameId ?? "", CreatedAt = Now };
            a.Name = "Player" + a.UserId;
            Accounts[a.UserId] = a;
            AddMail(a, "Welcome", "Welcome to the game! Here is a small gift.", (Conf.Diamond, 500), (5, 1), (6, 1), (Conf.FiveStep, 1));
            return a;
        }

        public static Union NewUnion(string name) { var u = new Union { Id = nextUnion++, Name = name }; Unions[u.Id] = u; return u; }

        public static Mail AddMail(Account a, string title, string content, params (int pid, int num)[] items)
        {
            var m = new Mail { Id = (nextMail++).ToString(), Title = title, Content = content, SendTime = Now };
            m.Items.AddRange(items);
            a.Mails.Add(m);
            return m;
        }

        // Adds to the ledger and returns the items for the reply; pid 10 (FakeDiamond) is the diamond balance.
        public static List<DItem> Credit(Account a, params (int pid, int num)[] items)
        {
            var list = new List<DItem>();
            foreach (var (pid, num) in items)
            {
                if (num <= 0) continue;
                if (pid == Conf.Diamond) a.Diamond += num;
                else a.Bag[pid] = (a.Bag.TryGetValue(pid, out var n) ? n : 0) + num;
                list.Add(new DItem { Pid = pid, ItemNum = num });
            }
            return list;
        }

        public static void Take(Account a, int pid, int num)
        {
            if (pid == Conf.Diamond) a.Diamond = Math.Max(0, a.Diamond - num);
            else if (a.Bag.TryGetValue(pid, out var n)) a.Bag[pid] = Math.Max(0, n - num);
        }
    }
}
