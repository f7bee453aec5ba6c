/*
 * Gives every network message kind an integer code, plus a few listener keys near the top of the
 * int range. Most entries come as a Cts/Stc pair whose Stc value is the Cts value plus one, so a
 * reply code is found by adding one to its request code. Some Stc entries have no Cts partner, and
 * two names at the end are aliases that share another member's value.
 */
namespace P
{
    /// <summary>
    /// The enum is backed by int, so every value must fit in 32 bits; the listener keys at the
    /// bottom sit just below int.MaxValue (2147483647).
    /// </summary>
    public enum Id
	{
        /// <summary>
        /// Zero is what an unset Id field holds, so a message whose code was never assigned reads
        /// back as Default rather than as a real message.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Declared before the 1000-range codes but numbered far above them, so declaration order
        /// is not value order and anything needing sorted ids must sort by value.
        /// </summary>
        CtsProtocol = 9998,
        StcProtocol = 9999,
        /// <summary>
        /// Pairing does not follow parity: here the Cts code is odd (1003 to 1004), but later pairs
        /// such as CtsUnionLogin start on an even code (1242 to 1243).
        /// </summary>
        CtsAccountLogin = 1003,
        StcAccountLogin = 1004,
        CtsChangeName = 1007,
        StcChangeName = 1008,
        CtsUnionServerInfo = 1013,
        StcUnionServerInfo = 1014,
        CtsPing = 1015,
        StcPing = 1016,
        CtsAccountSuperLogin = 1017,
        StcAccountSuperLogin = 1018,
        /// <summary>
        /// Has no Cts partner: 1018 is already StcAccountSuperLogin's reply and 1020 is unassigned.
        /// </summary>
        StcAboutRedPoint = 1019,
        CtsBulletin = 1110,
        StcBulletin = 1111,
        /// <summary>
        /// Another Stc code with no matching request.
        /// </summary>
        StcDiamond = 1120,
        CtsQuestUi = 1123,
        StcQuestUi = 1124,
        CtsQuestReward = 1125,
        StcQuestReward = 1126,
        CtsJoinUnion = 1203,
        StcJoinUnion = 1204,
        CtsCreateUnion = 1205,
        StcCreateUnion = 1206,
        CtsQueryUnion = 1207,
        StcQueryUnion = 1208,
        CtsLeaveUnion = 1209,
        StcLeaveUnion = 1210,
        CtsKickMember = 1211,
        StcKickMember = 1212,
        CtsHelpUnion = 1213,
        StcHelpUnion = 1214,
        CtsChatUnion = 1215,
        StcChatUnion = 1216,
        CtsOpenUnion = 1217,
        StcOpenUnion = 1218,
        CtsAskLiveUnion = 1219,
        StcAskLiveUnion = 1220,
        CtsSetUnion = 1223,
        StcSetUnion = 1224,
        CtsOpenChatUnion = 1225,
        StcOpenChatUnion = 1226,
        /// <summary>
        /// From 1230 to 1234 the codes are Stc-only, with no requests; 1227 to 1229 are unassigned.
        /// </summary>
        StcChatUpdateBro = 1230,
        StcUnionBroMemberAdd = 1231,
        StcUnionBroMemberRemove = 1232,
        StcUnionBroMemberUpdate = 1233,
        StcUnionBroUpdate = 1234,
        CtsUserLiveInit = 1235,
        StcUserLiveInit = 1236,
        StcChatUnionBroAdd = 1237,
        StcChatUnionBroRemove = 1238,
        /// <summary>
        /// StcMemberKicked near the end shares this value, 1239.
        /// </summary>
        StcUnionMemberKicked = 1239,
        StcUserLiveAdd = 1240,
        CtsUnionLogin = 1242,
        StcUnionLogin = 1243,
        CtsOpenUnionMemberList = 1244,
        StcOpenUnionMemberList = 1245,
        CtsUnionInfo = 1246,
        StcUnionInfo = 1247,
        CtsUserLiveConfirm = 1248,
        StcUserLiveConfirm = 1249,
        CtsUnionBattle = 1250,
        StcUnionBattle = 1251,
        CtsUnionBattleWrank = 1252,
        StcUnionBattleWrank = 1253,
        CtsUnionBattleUrank = 1254,
        StcUnionBattleUrank = 1255,
        StcUnionBattleChange = 1256,
        CtsUnionSkillInfo = 1257,
        StcUnionSkillInfo = 1258,
        CtsUnionSkillReceive = 1259,
        StcUnionSkillReceive = 1260,
        CtsUnionSkillLevelup = 1261,
        StcUnionSkillLevelup = 1262,
        StcUnionBroSkillLevelup = 1263,
        CtsUserUnionSkill = 1264,
        StcUserUnionSkill = 1265,
        CtsUnionRank = 1266,
        StcUnionRank = 1267,
        StcUnionBroCurrency = 1268,
        ///<summary>请求列表</summary>
        CtsActivityList = 1400,
        ///<summary>返回列表</summary>
        StcActivityList = 1401,
        ///<summary>请求星星达人榜详情</summary>
        CtsStarTourRank = 1402,
        StcStarTourRank = 1403,
        CtsMailList = 1428,
        StcMailList = 1429,
        CtsMailRead = 1430,
        StcMailRead = 1431,
        CtsMailPick = 1432,
        StcMailPick = 1433,
        CtsMailRemove = 1434,
        StcMailRemove = 1435,
        CtsMailOnekey = 1436,
        StcMailOnekey = 1437,
        ///<summary>请求开始抽奖</summary>
        CtsTurntable = 1438,
        ///<summary>返回抽奖信息和结果</summary>
        StcTurntable = 1439,
        ///<summary>/ 竞猜门票抽奖（许愿池）</summary>
        CtsLottery = 1440,
        ///<summary>/ 许愿池抽奖返回</summary>
        StcLottery = 1441,
        ///<summary>请求领取大转盘奖励</summary>
        CtsTurntableReward = 1442,
        ///<summary>返回大转盘奖励</summary>
        StcTurntableReward = 1443,
        ///<summary>/ 新手签到</summary>
        CtsNoviceSign = 1444,
        StcNoviceSign = 1445,
        CtsDoNoviceSign = 1446,
        StcDoNoviceSign = 1447,
        ///<summary>/ 广播消息</summary>
        StcMarquee = 1448,
        ///<summary>/周六周末双倍活动</summary>
        CtsBuffActivity = 1459,
        StcBuffActivity = 1460,
        ///<summary>领取星星奖励</summary>
        CtsStageStarAwardGet = 1463,
        StcStageStarAwardGet = 1464,
        ///<summary>领取宝箱奖励</summary>
        CtsStageStarAwardOpen = 1465,
        StcStageStarAwardOpen = 1466,
        ///<summary>开始领取阶段奖励</summary>
        CtsStagePhaseAwardGet = 1473,
        ///<summary>开始领取阶段奖励</summary>
        StcStagePhaseAwardGet = 1474,
        ///<summary>/ 皇冠活动</summary>
        CtsCrown = 1475,
        StcCrown = 1476,
        ///<summary>/ 皇冠活动V2</summary>
        CtsCrownV2 = 1491,
        StcCrownV2 = 1492,
        CtsAction = 1493,
        StcAction = 1494,
        CtsChangeNameCost = 1495,
        StcChangeNameCost = 1496,
        CtsGetAllBag = 1497,
        StcGetAllBag = 1498,
        CtsGetAllData = 1499,
        StcGetAllData = 1500,
        CtsGm = 1501,
        StcGm = 1502,
        CtsUnionBoxGetConf = 1503,
        StcUnionBoxGetConf = 1504,
        CtsUnionBoxOpenUi = 1505,
        StcUnionBoxOpenUi = 1506,
        CtsWeekLeiJiSignGetInfo = 1507,
        StcWeekLeiJiSignGetInfo = 1508,
        CtsWeekLeiJiSignGetAward = 1509,
        StcWeekLeiJiSignGetAward = 1510,
        CtsShopBuy = 1511,
        StcShopBuy = 1512,
        /// <summary>
        /// StcChargeOrder stands alone at 1513, so the shop panel pair after it starts at 1514.
        /// </summary>
        StcChargeOrder = 1513,
        CtsOpenShopPanel = 1514,
        StcOpenShopPanel = 1515,
        /// <summary>
        /// A new block starts at 1600, and 1602 to 1611 are unassigned.
        /// </summary>
        CtsShared = 1600,
        StcShared = 1601,
        CtsAdUi = 1612,
        StcAdUi = 1613,
        CtsAdReward = 1614,
        StcAdReward = 1615,
        CtsSharedData = 1616,
        StcSharedData = 1617,
        CtsYuekaGetInfo = 1618,
        StcYuekaGetInfo = 1619,
        CtsYuekaGet = 1620,
        StcYuekaGet = 1621,
        CtsHongBaoEnterStage = 1622,
        StcHongBaoEnterStage = 1623,
        CtsHongBaoGet = 1624,
        StcHongBaoGet = 1625,
        CtsZjquestData = 1626,
        StcZjquestData = 1627,
        CtsDailyQuestReward = 1628,
        StcDailyQuestReward = 1629,
        CtsGameQuestReward = 1630,
        StcGameQuestReward = 1631,
        CtsLookAd = 1632,
        StcLookAd = 1633,
        CtsAdGoldUi = 1634,
        StcAdGoldUi = 1635,
        CtsAdGoldReward = 1636,
        StcAdGoldReward = 1637,
        CtsAdTiliInfo = 1638,
        /// <summary>
        /// Pairs with CtsAdTiliInfo by value (1638 to 1639) even though its name adds Result, so
        /// matching replies by swapping the Cts prefix for Stc would miss it.
        /// </summary>
        StcAdTiliInfoResult = 1639,
        CtsHongBaoGetYuE = 1640,
        StcHongBaoGetYuE = 1641,
        CtsAdItemInfo = 1642,
        StcAdItemInfo = 1643,
        CtsAditemReward = 1644,
        StcAditemReward = 1645,
        CtsHongBaoGetDangWei = 1646,
        StcHongBaoGetDangWei = 1647,
        CtsHongBaoTiXian = 1648,
        StcHongBaoTiXian = 1649,
        CtsHongBaoGetCunQianGuan = 1650,
        StcHongBaoGetCunQianGuan = 1651,
        // Guild socket listener keys (SocialSession), not message codes: the link events, the
        // kick push, and a chat reset that nothing sends.
        CsOpen = 2147483644,
        CsClose = 2147483645,
        CsError = 2147483646,
        /// <summary>
        /// Alias of CsClose, so both names hold 2147483645. Any dictionary keyed by Id treats them
        /// as one key, and a switch listing both as cases will not compile because the labels are
        /// duplicates.
        /// </summary>
        StcLogout = CsClose,
        /// <summary>
        /// Alias of StcUnionMemberKicked, so the kick push uses code 1239.
        /// </summary>
        StcMemberKicked = StcUnionMemberKicked,
        /// <summary>
        /// Two below CsOpen (2147483644), leaving 2147483643 unused and staying far above every
        /// message code in this enum.
        /// </summary>
        StcResetChat = 2147483642,
    }
}
