/*
 * Declares small enums for several features, each in its own namespace, whose members take
 * implicit values counting up from zero in declaration order. Because no value is written out,
 * inserting or reordering a member shifts every member after it, which changes the meaning of any
 * number already stored or sent. The two quest enums share names and values only up to Sign.
 */
namespace PHongBao
{
    /// <summary>
    /// The values run from StageYuanSu at 0 to Quest at 3.
    /// </summary>
    public enum HongBaoType
    {
        //元素余额
        StageYuanSu,
        //破盘余额
        DissQiu,
        //通关余额
        TongGuan,
        //任务余额
        Quest
    }
}

namespace PQuest
{
    /// <summary>
    /// Same names as LmQuestType up to Sign (6), then the values differ: AskHelp is 7 here but 9
    /// there, so casting the integer from one enum to the other mismatches every member from
    /// AskHelp on.
    /// </summary>
    public enum DQuestType
    {
        /// <summary>
        /// Holds 0, the value an unset field reads as.
        /// </summary>
        NullLmq,
        ///<summary>在底盘中合成消除</summary>
        Eliminate,
        ///<summary>内部使用道具</summary>
        UseItemIn,
        ///<summary>外部使用道具</summary>
        UseItemOut,
        ///<summary>合出某个道具</summary>
        CreateItem,
        ///<summary>消除过程中合并道具</summary>
        UseItemUnion,
        ///<summary>签到</summary>
        Sign,
        ///<summary>求助</summary>
        AskHelp,
        ///<summary>被助</summary>
        Help,
        ///<summary>玩家等级</summary>
        Level,
        ///<summary>玩家已有星数</summary>
        StarNum,
        ///<summary>玩家看广告</summary>
        Ad,
        ///<summary>玩家登录</summary>
        Login
    }
}

namespace POthers
{
    /// <summary>
    /// Has 18 members, from UnknowType at 0 to GameSaveMoney at 17; an unset value reads as
    /// UnknowType.
    /// </summary>
    public enum EADType
    {
        ///<summary>未知类型</summary>
        UnknowType,
        ///<summary>周签到</summary>
        WeekSign,
        ///<summary>转盘</summary>
        ZhuanPan,
        ///<summary>星星宝箱</summary>
        StarBox,
        ///<summary>广告中心(道具，体力，分享)</summary>
        Adhub,
        ///<summary>菜单界面获得双倍奖励</summary>
        GameAdreward,
        ///<summary>菜单界面增加5步</summary>
        GameAdaddFiveStep,
        ///<summary>开始界面点击免费金币</summary>
        Coin,
        ///<summary>开始界面点击免费爱心</summary>
        Aixin,
        ///<summary>开始界面点击免费钻石</summary>
        AddDiamond,
        ///<summary>观看任务广告奖励</summary>
        Quest,
        ///<summary>开始界面点击免费道具</summary>
        GameAdnorElement,
        ///<summary>开始界面点击免费增加体力</summary>
        GameAddis,
        ///<summary>开始界面点击免费跳关</summary>
        GameAdpass,
        ///<summary>体力满界面观看广告加满</summary>
        FullTili,
        ///<summary>关卡界面观看广告获得道具</summary>
        GameBeforeAditem,
        ///<summary>结算界面继续游戏获得道具</summary>
        GameMidAditem,
        ///<summary>转账成功界面看广告存钱</summary>
        GameSaveMoney,
    }
}

namespace PFeatures
{
    /// <summary>
    /// Because the placeholder takes 0, GoldDouble is 1 and an unset value matches no buff.
    /// </summary>
    public enum ActivityBuffId
    {
        ///<summary>占位</summary>
        PlaceholderAb,
        ///<summary>金币双倍</summary>
        GoldDouble,

        ///<summary>体力无限</summary>
        TiliUnlimited,

        ///<summary>免费道具，只有 REBORN 有显示 其他没用</summary>
        OnceItem,
    }

    /// <summary>
    /// Crown is 4 and CrownV2 is 6, with ValentinesDay at 5 between them; UnionBox is last at 8.
    /// </summary>
    public enum NewActivityType
    {
        ///<summary>占位</summary>
        PlaceholderNat,
        ///<summary>弹窗活动</summary>
        TanChuang,
        ///<summary>buff活动</summary>
        BuffActivity,
        ///<summary>礼包玩法</summary>
        RefreshingSummer,
        ///<summary>周末皇冠</summary>
        Crown,
        ///<summary>情人节活动</summary>
        ValentinesDay,
        ///<summary>周六周末活动</summary>
        CrownV2,
        ///<summary>新公会玩法</summary>
        UnionBattle,
        ///<summary>新公会宝箱</summary>
        UnionBox,
    }
}

namespace PFunctionSwitch
{
    /// <summary>
    /// 整体的功能开关
    /// </summary>
    public enum SwitchType
    {
        /// <summary>
        /// Takes 0, so a zero switch value names no feature.
        /// </summary>
        NullFst,
        ///<summary>通天塔</summary>
        Ttpd,
        ///<summary>星系战舰</summary>
        Xxbs,
        ///<summary>限时任务</summary>
        Xsrw,
        ///<summary>签到</summary>
        Sign,
        ///<summary>转盘</summary>
        Turntable,
        /// <summary>
        /// Sign7 follows Turntable (5), so its value is 6, not 7.
        /// </summary>
        Sign7,
    }
}

namespace PLimitedActivity
{
    /// <summary>
    /// Has 13 members, 0 through 12; StarBox and LevelBox at 7 and 8 push AskHelp, Help, Level and
    /// StarNum two higher than in DQuestType.
    /// </summary>
    public enum LmQuestType
    {
        NullLmq,
        ///<summary>在底盘中合成消除</summary>
        Eliminate,
        ///<summary>内部使用道具</summary>
        UseItemIn,
        ///<summary>外部使用道具</summary>
        UseItemOut,
        ///<summary>合出某个道具</summary>
        CreateItem,
        ///<summary>消除过程中合并道具</summary>
        UseItemUnion,
        ///<summary>签到</summary>
        Sign,
        ///<summary>领取其他等级星星宝箱</summary>
        StarBox,
        ///<summary>领取其他等级通天塔宝箱</summary>
        LevelBox,
        ///<summary>求助</summary>
        AskHelp,
        ///<summary>被助</summary>
        Help,
        ///<summary>玩家等级</summary>
        Level,
        ///<summary>玩家已有星数</summary>
        StarNum
    }
}
