// Stand-in for the game server: small hand-written equivalents of the reward tables a real server keeps (item pids are EItemType values).
namespace GameServer
{
    static class Conf
    {
        public const int Diamond = 10; // EItemType.FakeDiamond, the balance STC_*.Diamond carries
        public const int Coins = 1, StartCoins = 200; // EItemType.Coins, 200 for a new player (Bag.InsertItemNew); the first guild join adds some
        public const int Life = 12; // EItemType.Life, its Data the time its recovery started
        public const int FiveStep = 53; // EItemType.FiveStep, five extra moves when a level's moves run out
        public const int StarWorth = 10; // coins per newly earned star (ConfStageStarWorth)
        public const int ItemCost = 100; // diamonds a bought item costs (ConfItem.cost, costWay 10)
        public static readonly int[] ExtraMovesCost = { 90, 150, 200 }; // diamonds for a level's n-th five extra moves, the last for every later one (Conflose.num, costWay 10)
        // star boxes (ConfStageStarAward: id, star type 1 yellow / 2 purple, stars, items) and full-star phases (ConfStageFullStarAward: id, levels, items), as make_data.py
        public static readonly (int id, int type, int stars, (int pid, int num)[] items)[] StarAwards =
        {
            (1, 1, 1, new[] { (Coins, 50), (5, 1) }), (2, 1, 3, new[] { (Coins, 100), (6, 1) }), (3, 1, 6, new[] { (Coins, 200), (7, 1) }),
            (4, 2, 2, new[] { (Coins, 50), (6, 1) }), (5, 2, 6, new[] { (Coins, 100), (7, 1) }), (6, 2, 12, new[] { (Coins, 200), (5, 2) }),
        };
        public static readonly (int id, int minLevel, int maxLevel, (int pid, int num)[] items)[] FullStarAwards = { (1, 1, 6, new[] { (Coins, 100), (5, 1) }) };
        public const int Sign7Level = 3, TurntableLevel = 4; // NOVICESIGN_LEVEL, TURNTABLE_LEVEL
        public const int TurnsPerDay = 5, TurnCoolSeconds = 60, TurnFragments = 10;
        public const int GoldAdsPerDay = 5, GoldPerAd = 100, TiliAdsPerDay = 3, ItemAdsPerDay = 3;
        public const int UnionFirstJoinCoins = 100, UnionCreateCoins = 100, AskLiveCd = 3600, HelpCoins = 10; // UNION_CREATE_COINS; the ask-lives cooldown is ConfParam LifeGuildAskHelpCD; a help is paid in coins (GuildChatPart.OnHelpUnion)

        public static readonly (int pid, int num)[] Sign7 = { (Diamond, 100), (2, 1), (Diamond, 200), (5, 1), (Diamond, 300), (6, 1), (7, 2) };
        public static readonly (int pid, int num)[] WeekSign = { (Coins, 50), (Coins, 100), (Coins, 150), (Coins, 200), (Coins, 250), (Coins, 300), (Coins, 350) }; // ConfWeekLeiJiSign, day 1 first
        public static readonly (int pid, int num, int weight)[] Turntable = { (Diamond, 50, 30), (2, 1, 15), (Diamond, 100, 20), (3, 1, 10), (5, 1, 10), (Diamond, 300, 5), (6, 1, 7), (7, 1, 3) };
        public static readonly (int pid, int num) TurnFragmentAward = (5, 1); // TURNTABLE_ITEM, TURNTABLE_ITEM_COUNT
        public static readonly (int pid, int num)[][] AdHubGears = { new[] { (Diamond, 50) }, new[] { (2, 1), (Diamond, 50) }, new[] { (7, 1), (Diamond, 100) } };
        public static readonly int[] AdBeforePlay = { 5, 6, 7 }, AdInLevel = { 2, 3, 4 };
        public const int TongGuanCents = 10, YuanSuCents = 100; // red envelopes: level pass, hidden in an item (the piggy bank holds HONG_BAO_CUN_QIAN_GUAN_MAX)
        public static readonly (int id, int openLevel, int cents)[] CashLevels = { (1, 1, 30), (2, 20, 500), (3, 50, 2000) };
        public static readonly (int type, int pid, int num)[] Share = { (2, Diamond, 50), (3, Diamond, 50) }; // EShareType.WinClearPanel, FirstThreeStarPanel
        // quests by DQuestType (1 Eliminate, 2 UseItemIn, 3 UseItemOut, 9 Level, 10 StarNum): sn, type, target, reward
        public const int MailDays = 30; // a mail's items can be claimed for this long
        public const int EventLevel = 2, EventMaxLevel = 9999, StarTourId = 101; // weekly events; StarTourId is the ConfActivity row of type 1
        public static readonly (int streak, int steps)[] CakeStreaks = { (1, 1), (3, 2), (6, 3) };
        public static readonly (int streak, string[] items)[] FruitStreaks = { (1, new[] { "Rocket" }), (3, new[] { "Rocket", "Bomb" }), (5, new[] { "Rocket", "Bomb", "DiscoBall" }) };
        public static readonly (int sn, int type, int target, int pid, int num, string desc)[] Daily = { (1, 1, 100, Diamond, 100, "Clear 100 pieces"), (2, 2, 3, Diamond, 50, "Use 3 boosters in levels"), (3, 3, 2, 5, 1, "Use 2 boosters before levels") };
        public static readonly (int sn, int type, int target, int pid, int num, string desc)[] Game = { (101, 9, 3, Diamond, 500, "Reach level 3"), (102, 10, 18, 7, 1, "Collect 18 stars") };
        // guild skills: each gives lv boosters of its item type for the next levels (OnceItem) for delay minutes, once per cd minutes
        public static readonly (int id, string name, int costNum, int maxLv, int item, int delay, int cd)[] Skills = { (1, "Rocket", 100, 5, 5, 60, 240), (2, "Bomb", 150, 5, 6, 60, 240), (3, "DiscoBall", 200, 5, 7, 60, 480) };
        // guild battle (weekly) rewards by rank, the last one for every lower rank; gift box (daily) target stars per member
        public static readonly (int pid, int num)[] BattleRewards = { (Diamond, 500), (Diamond, 300), (Diamond, 200), (Diamond, 100) };
        public const int BoxStarsPerMember = 10;
    }
}
