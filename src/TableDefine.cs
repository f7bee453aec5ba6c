/*
 * Declares the game's shared enums and one delegate. They cover network outcome codes, colours,
 * item and effect kinds, board directions and movement, render layers, level states, and tutorial
 * and setting bit flags. They also include EItemType, which mixes inventory items with player
 * profile entries such as name, level and dates. Most members take implicit consecutive values, so
 * inserting a member shifts every later value. The explicit-valued and bit-flag enums are the
 * exceptions.
 */
using System;

namespace IxroLia
{
    public enum ABMode
    {
        A,
        B
    }

    /// <summary>
    /// Values run in declared order from None = 0 to ErrorLog = 27, with ERROR2 and ERROR4 taking
    /// 24 and 25.
    /// </summary>
    public enum BackReason
    {
        None,

        OnDeserialize, //解析服务器数据出错
        OnInit, //没初始化就调用其他方法
        OnNoConnect,    //连接服务器失败
        OnTimeOutNoRetry, //超时，不能重连
        OnSuccess,  //成功
        OnParseProtocol, // 协议号解析失败
        OnMaintaining,  //服务器维护
        OnNoPerson, //账号不存在
        OnBadToken,   //TOKEN验证失败
        OnSync,   //数据不同步
        OnUnknow, //服务器异常
        OnWebNone, //Web连接初始化
        OnWebInit, //Web连接初始化
        OnWebQueue, //Web排队中
        OnWebProcess, //Web连接中
        OnWebFinish, //Web连接成功
        OnWebError, //Web连接错误
        OnWebAborted, //Web连接取消
        OnWebConnect, // web连接服务器失败
        OnWebTimedOut, //Web连接超时
        LOCK_NOT_GET, //存大数据的锁
        MSG_SEQ_ERROR, //secId错误
        DISPATCH_ERROR, //协议分发出错
        ERROR2, ERROR4,
        SwitchAccount,
        ErrorLog
    }

    /// <summary>
    /// NONE is 0 and RED to ORANGE are 1 to 6. MatchType lists colours in a different order: 1 is
    /// RED here but Yellow there, so casting between the two by number changes the colour.
    /// </summary>
    public enum BaseColor
    {
        NONE,
        RED,
        GREEN,
        BLUE,
        YELLOW,
        PURPLE,
        ORANGE,
    }

    public enum BuffState
    {
        NONE,
        LIFE,
        MONEY,
    }

    /// <summary>
    /// Equal is 0, so an unset Conditions value means Equal.
    /// </summary>
    public enum Conditions
    {
        Equal,
        Greater,
        Less,
        GEqual,
        LEqual,
        NotEqual
    }

    /// <summary>
    /// Frame is 0 and MainItemDeltaY is 18. These values are implicit, so their order matters
    /// wherever they are kept as numbers.
    /// </summary>
    public enum DetailType
    {
        Frame,
        LayerCount,
        MoveType,
        EatType,
        MatchType,
        Direction,
        Interval,
        MaxStep,
        LoopType,
        InnerItem,
        DollCount,
        Capacity,
        Order,
        MainItem,
        RocketRadio,
        BombRadio,
        DiscballRadio,
        MainItemDeltaX,
        MainItemDeltaY
    }

    /// <summary>
    /// Values are None 0, Up 1, Down 2, Left 3, RightUp 4, Right 5, RightDown 6, LeftUp 7 and
    /// LeftDown 8. They do not go around the compass in order, so adding to a value does not give a
    /// neighbouring direction.
    /// </summary>
    public enum Direction
    {
        None,
        Up,
        Down,
        Left,
        RightUp,
        Right,
        RightDown,
        LeftUp,
        LeftDown
    }

    public enum EEnterPreparePanelType
    {
        None,
        XFun
    }

    /// <summary>
    /// Values are explicit from 1 to 11 with no zero member, so default(EGameTaskType), which is 0,
    /// names none of them.
    /// </summary>
    public enum EGameTaskType
    {
        ELIMINATE = 1, USE_ITEM_IN = 2, USE_ITEM_OUT = 3, CREATE_ITEM = 4, USE_ITEM_UNION = 5, SIGN = 6, ASK_HELP = 7, HELP = 8, LEVEL = 9, STAR_NUM = 10, AD = 11
    }

    /// <summary>
    /// MaxNum is 2, one past the last real member.
    /// </summary>
    public enum EItemLogType
    {
        None,
        Diamond,
        MaxNum
    }

    /// <summary>
    /// Explicit values stop at 45 and skip 36, 37 and 39. Members after ElapsedRealtime continue
    /// implicitly from 46: FiveStep is 53, UnionId is 56, YellowStarReward is 72 and Key is 82.
    /// </summary>
    public enum EItemType
    {
        None = 0,
        Coins = 1,
        Hammer = 2,
        Anvil = 3,
        BoxingGlove = 4,
        Rocket = 5,
        Bomb = 6,
        DiscoBall = 7,
        Extra5Moves = 8,
        Dice = 9,
        FakeDiamond = 10,
        SeqIndex = 11,
        Life = 12,
        UnlimitedLife = 13,
        UserName = 14,
        PaintBrush = 15,
        Setting = 16,
        Level = 17,
        CD_AskLive = 18, //有明确用处的CD保留，其他全部删除
        CD_StarTour = 19,
        CD_CrownRush = 20,
        CD_UnionTour = 21,
        CD_UnionStar = 22,
        Streak = 23,
        RecvLv = 24, //当前领到的关卡奖励的最低一级
        SignDate = 25,
        BulletinDate = 26,
        BulletinText = 27,
        UnLockLevel = 28, //解锁关卡 ＝ 最大解锁关卡+1   ＝ 最大的已开关卡 + 1
        LevelFailCount = 29,
        TutorialLv = 30, //新手教程step  对应: xlsx中的大case step逻辑见函数：CheckOpenUIByTutorialStep
        LimitedTaskStartTime = 31, //限时任务的允许开始日期
        LimitedTaskDeadLine = 32, //限时任务的截止日期
        LimitedTaskDescription = 33, //限时任务的描述
        LimitTaskInitFlag = 34, //限时任务的初始化标志  用于确设置
        GetLevelInfoRewardLevel = 35, //关卡奖励理论上可以领取的关卡编号
        CD_InfiniteLife = 38, //终身体力剩余时间
        LowLifeBottle = 40,    //低级生命药水个数
        MidLifeBottle = 41,    //中级生命药水个数
        HighLifeBottle = 42,   //高级生命药水个数
        UnLockGameItem = 43,   //解锁了的道具位置
        BootTime = 44,         //开机时间
        ElapsedRealtime = 45,  //机器开机起始到当前镶嵌的时间
        
        TutorialSpecialLevel,   // 前4关教程序号
        TutorialCombineLevel,   // 新引导序号
        TutorialOnceLevel,      // 每关强制新引导序号

        FirstLoginTime,         // 玩家第一次登陆时间
        GiveLifeTime, // 最近一次赠送体力的刷新时间
        GiveStepCount, // 每日赠送次数(暂时不用了, 一次性体力)
        BeforePlayThreeStep, //暂时没啥用，赠送免费的、3步的起始可用道具数
        FiveStep, //赠送免费的、5步的起始可用道具数
        BeforePlayOneStep, //暂时没啥用，赠送免费的、1步的起始可用道具数
        BeforePlayTwoStep, //暂时没啥用，赠送免费的、2步的起始可用道具数
        UnionId, //公会id
        UnionName,//公会名称
        UnionIconName, //公会图标名称

        Sign7Date, //七天签到的时间
        CD_Sign7, //七天签到的冷却结束时间
        ActivityPopDate, //活动弹窗时间
        ActivityPopIds, //活动弹窗数组id

        TutorialSendInfiniteLifeCount, //新手教程期间赠送10分钟的无限体力的次数

        CakeTowerEndTime, //蛋糕塔活动结束时间

        LevelLoseWeight1,       //关卡权重(一星)
        LevelLoseWeight2,       //关卡权重(二星)
        
        FruitPartyStreak, //水果派对活动登录天数
        FruitPartyEndTime, //水果派对活动结束时间

        GuildState,             // 公会状态(0: 未加入公会, 1: 已加入公会)
        GuildId,                // 公会ID

        WeekSignPopDate,        // 弹出周签到面板时间

        YellowStarReward,       // 黄色星星奖励
        PurpleStarReward,       // 紫色星星奖励

        ShareWinClearFirstTimeStamp, //胜利通关的分享按钮首次点击时间戳
        ShareThreeStarFirstTimeStamp, //获得3星的分享按钮首次点击时间戳

        LastReceiveRentTimeStamp, //最Num领取租金时的服务器时间戳

        AD2AddFiveStepCount,
        AD2ADDFiveStepTimeStamp,

        yuEhave,
        yuEshenHe,
        cunQianGuan,
        Key, // left out of a pack's shown contents (YiYuanPanel)

        /// <summary>
        /// MaxNum is 83, one past Key. New members must go before it to stay below it.
        /// </summary>
        MaxNum
    }

    public enum ELoadingType
    {
        Rocket,
        Discoball,
        Bomb
    }

    /// <summary>
    /// YellowStarReward and PurpleStarReward are 2 and 3 here but 72 and 73 in EItemType, so their
    /// numbers do not carry over between the two enums. MaxNum is 4.
    /// </summary>
    public enum ENoSyncItemType
    {
        None,
        Diamond,
        YellowStarReward,
        PurpleStarReward,
        MaxNum
    }

    /// <summary>
    /// Values start at 1 and count up, so RegressionTask is 11. There is no 0 member.
    /// </summary>
    public enum EOperateTypeButton
    {
        StarCollectBtn = 1,
        StarBoxBtn,
        StarChanllegeBtn,
        TurntableLotteryBtn,
        SevenDaySignBtn,
        LimitedTaskBtn,
        QiXiBtn,
        AskLiveBtn,
        RegressionGift,
        RegressionSign,
        RegressionTask,
    }

    /// <summary>
    /// Values start at 1 and count up, so ChuXuGuanPanel is 13.
    /// </summary>
    public enum EOperateTypePanel
    {
        BodyStrengthPanel = 1,
        BuyDiamondPanel,
        BuyRocketPanel,
        BuyBombPanel,
        BuyDiscPanel,
        BuyExtraThreeStepPanel,
        BuyHammerPanel,
        BuyAnvilPanel,
        BuyBoxGlovePanel,
        BuyDicePanel,
        ZJBGameTaskPanel,
        CashOutPanel,
        ChuXuGuanPanel
    }

    public enum ERewardState
    {
        None, Unlocked, Open, Locked
    }

    public enum ESendFromType
    {
        None,
        MainUIPlus,
        PreparePlayPanel,
        PreparePlayPanel_ChineseValentine,
        RetryPanel,
        MainUI
    }

    /// <summary>
    /// Each member is a single bit, so settings combine with bitwise OR and are tested with AND.
    /// VOICE | MUSIC is 3, and 0x00080 is 128, the bit after 0x0040.
    /// </summary>
    public enum ESettingType
    {
        VOICE = 0x0001, MUSIC = 0x0002, CHAT = 0x0004, CHANGE_NAME = 0x0008,
        JOIN_UNION_FIRST = 0x0010, FIRST_SHOW_REWARD = 0x0020
        , SendOutPropDisc = 0x0040, //如果玩家拥有出界球 就自动发出界球
        SendInPropHammer = 0x00080, //如果玩家拥有自我强化的道具 就自动使用出界球
        SendWelfareGift = 0x00100 //是否自动赠送体力
    }

    /// <summary>
    /// This enum and the iOS one list the same platforms in different orders. wei_bo is 1 here but
    /// 5 on iOS, so their numbers cannot be swapped.
    /// </summary>
    public enum EShareAndroidPlatformType
    {
        none, //分享不是微信分享都是用WB，分享给R的
        wei_bo, //微博
        weixin_session, //微信好友
        weixin_timeline, //微信朋友圈
        qq, //QQ QQ好友
        qq_zone, //QQ空间

    }

    public enum EShareIosPlatformType //分享是用到这个的！
    {
        none,
        weixin_session, //微信好友
        weixin_timeline, //微信朋友圈
        qq, //QQ好友
        qq_zone, //QQ空间
        wei_bo, //微博
    }

    public enum EShareType
    {
        None, RoleInfoPanel, WinClearPanel, FirstThreeStarPanel, XFuncBuildingPanel
    }

    public enum EStoryDramaPos
    {
        None,
        Left,
        Right
    }

    /// <summary>
    /// None is 0 and every other member is one bit, starting at 0x0002 and going up to
    /// MainPanelCashOut at 0x040000. Combined flags work by OR: Guild | Sign7 gives 0x0808.
    /// </summary>
    public enum ETutorialOnceType
    {
        None = 0x00000,//0
        PrepareBtn = 0x0002, RetryBtn = 0x0004, Guild = 0x0008, 
        UnlockXFunHuangBuild = 0x00010, UnlockDisc = 0x00020, UnlockInAnivi = 0x0040, 
        UnlockInGlove = 0x00080, UnlockInDice = 0x00100,
        UnlockXFunZiBuild = 0x00200, Send_InfiniteLifeTutorial = 0x0400, Sign7 = 0x0800
        , LimitedTask = 0x01000,
        Guild_Create = 0x02000, Guild_Join = 0x04000, Guild_Currency = 0x08000, //解锁了公会功能
        FinishLevelHongBao = 0x010000, //过关红包有发生
        ElementHongBao = 0x020000, //消元红包有发生
        MainPanelCashOut = 0x040000   //主界面提现引导
    }

    public enum EXReason
    {
        None,
        Anvil,
        BoxingGlove,
        Hammer,
        Disco
    }

    /// <summary>
    /// None is 3, not 0, so an unset EatType reads as Cover.
    /// </summary>
    public enum EatType
    {
        Cover,
        ExChange,
        Destory,
        None,
        Instantly
    }

    public enum FallMode
    {
        Normal,
        Up,
        Right,
        Left
    }

    /// <summary>
    /// Values run implicitly from SOLID_EX = 0 to CELL_LingDang_UP = 86. The six coloured balloon
    /// effects take 14 to 19 in MatchType's colour order: Yellow, Red, Blue, Green, Purple, Orange.
    /// </summary>
    public enum GameEffectType
    {
        SOLID_EX,
        COLLECT,
        ROCKET_TRAIL,
        COMBOHINT,
        BOMB,
        BOMBROCKET,
        TWOBOMB,
        GLOWBG,
        DISLINE,
        DISEX,
        BALLON,
        DOUBLEDIS_POWER,
        DOUBLEDIS_EX,
        CARD,
        BALLON_YELLOW,
        BALLON_RED,
        BALLON_BLUE,
        BALLON_GREEN,
        BALLON_PURPLE,
        BALLON_ORANGE,
        MOVECOUNT,
        MOVEEX,
        CHILDREN,
        BIG_CHILDREN,
        BUBBLE,
        CRATE,
        CRATE_2,
        CRATE_3,
        CRATE_4,
        CLOCKBIRD_DESTORY,
        CRATE_COLOR,
        CRATE_COLOR_2,
        CRATE_COLOR_3,
        CRATE_COLOR_4,
        ROADBLOCK,
        CANTOSSCLEAR,
        HAMMER,
        HAMMER_HIT,
        ANVIL,
        ANVIL_EXPLODE,
        SHOES,
        QUANCOLORCHANGE,
        CAGE,
        STONE_B,
        STONE_P,
        STONE_R,
        STONE_DESTORY,
        FISH,
        SODA_GLASSWOOD_DESTORY,
        SODA_GLASSDESTORY_B,
        SODA_GLASSDESTORY_G,
        SODA_GLASSDESTORY_P,
        SODA_GLASSDESTORY_R,
        SODA_GLASSDESTORY_Y,
        EGG_DESTORY,
        EGG_TRAIL,
        EGG_PAO,
        JELLY_LEFT,
        JELLY_UP,
        JELLY_DOWN,
        JELLY_RIGHT,
        JELLY_EX,
        DAOJU_COLLECT_FX,
        MetaCrate,
        Collect_Bar,
        BossHurt,
        HoneyBreak, //蜂蜜破碎
        HoneyDestory, //蜂蜜消除-免伤
        FlowerFall, //花瓣飘落
        FlowerDestory, //花朵消除
        DiamondBox, //钻石盒消除
        SoapDestroy, //肥皂泡消除
        QieDestroy, //切消除
        SuperMagicDestroy_Blue, //超级消蓝色消除
        SuperMagicDestroy_Green, //超级消绿色消除
        SuperMagicDestroy_Purple, //超级消紫色消除
        SuperMagicDestroy_Red, //超级消红色消除
        SuperMagicDestroy_Yellow, //超级消黄色消除
        BarrelDestroy, //弹射桶消除
        CELL_Link_Down,
        CELL_Link_Up,
        CELL_Link_Down_Red,
        CELL_Link_Up_Red,
        CELL_Link_Down_Yellow,
        CELL_Link_Up_Yellow,
        CELL_LingDang_Down,
        CELL_LingDang_UP,
    }

    /// <summary>
    /// EMPTY is -1 and POOL starts at 0, so ITEM is 4, UI is 13, Tutorial is 19 and Count is 20.
    /// Count equals the number of layers from POOL through Tutorial.
    /// </summary>
    public enum GameLayer
    {
        EMPTY = -1, POOL, BG, CELL, EFFECTBG, ITEM, ITEMEFFECT, ITEM2, PATH, ITEM3, BUBBLE, ITEMUP, EFFECT, EFFECT2, UI, UICOLLECT, UI2, UIEFFECT, UITOP, UITOP2
        , Tutorial
        , Count
    }

    public enum GuildBattlePreparePanelType
    {
        TeamGiftBoxPrepare, TeamGiftBoxTip, GuildBattlePrepare, GuildBattleTip
    }

    /// <summary>
    /// None is 0 and Count is 75, one past Path. SolidColor1 to SolidColor6 take the consecutive
    /// values 12 to 17.
    /// </summary>
    public enum ItemType
    {
        None,
        Empty,
        ColoredBalloon,
        RocketAndBomb,
        DiscoBallAndBomb,
        DiscoBallAndRocket,
        DoubleDiscoBall,
        DoubleBomb,
        DoubleRocket,
        Bomb,
        Rocket,
        MagicBall,
        SolidColor1,
        SolidColor2,
        SolidColor3,
        SolidColor4,
        SolidColor5,
        SolidColor6,
        SmallBird,
        Balloon,
        Pinata,
        ClockBird,
        Crate,
        ColoredCrate,
        Bubble,
        BigBird,
        SwimQuan,
        MagicHat,
        Carrot,
        Jelly,
        CanToss,
        Cage,
        GiantPinata,
        Oyster,
        Doll,
        WaterMelon,
        MetalCrate,
        Fish,
        BalloonGenerator,
        Honey,
        Diamond,
        Monster,
        ColorMonster,
        RandomSolid,
        SunGlassFish,
        MouseHole,
        Mouse,
        Flower,
        SingleColorDoll,   //单色布偶    不可消除的
        Blaster,
        Soap,
        Mole,
        Penguin,
        MoleHouse,
        Bird,
        Potion,
        Barrel,
        Wall,
        Stone,
        PathCat,
        Ufo,
        Hanoi,
        Gift,
        Coconut,
        Group,
        Cell,
        FakeDuck,
        FakeCanToss,
        FakePinata,
        FakeSoda,
        FakeSingleColorDoll,
        FakeBlaster,
        CollectClockBird,
        Collect,
        Path,
        Count
    }

    public enum LevelEnterType
    {
        Normal,
        OldLevel,
        ChineseValentine
    }

    public enum LevelType
    {
        Normal, Boss
    }

    /// <summary>
    /// NONE is 0 and PREPARED is 1, and the rest follow in order: RUNNING is 5, WIN is 9, FAIL is
    /// 10 and END is 13.
    /// </summary>
    public enum Level_State
    {
        NONE = 0,

        PREPARED = 1,
        BOSSPREPARE,
        CHECK_REDGIFT,
        THROW,
        RUNNING,
        PAUSE,
        BEFOREEND,
        ENDREWRAD,
        WIN,
        FAIL,
        TRYAGAIN,
        Tutorial,
        END
    }

    /// <summary>
    /// This is the type returned by IAnimTrigger.GetListenerType. BoundDrop is the default 0.
    /// </summary>
    public enum ListenerType
    {
        BoundDrop,
        BoundDrop2,
        BallonDrop
    }

    public enum LogEventType
    {
        None,
        Login,
        LoginOk,
        Logout,
        Guild,
        Guide,
        Operate,
        Activity,
        PropGenerate,
        Mission,
        ItemFlow,
        MoneyFlow,
        LevelUp,
        ActivityFlow,
        TimeErr,
        StarCost,
        FeedBack,
        ChangeName,
        Recharge,
        Advertise,
        MoneyRemain
    }

    public enum MapPage
    {
        Shop = 0,
        Lives,
        Map,
        Social,
        Leaderboard
    }

    public enum MatchChangeReason
    {
        None
    }

    /// <summary>
    /// None is 0, then Yellow 1, Red 2, Blue 3, Green 4, Purple 5 and Orange 6.
    /// </summary>
    public enum MatchType
    {
        None,
        Yellow,
        Red,
        Blue,
        Green,
        Purple,
        Orange
    }

    /// <summary>
    /// This is the type IMoveItem.LoopType returns. Once is the default 0.
    /// </summary>
    public enum MoveLoopType
    {
        Once,
        PingPong
    }

    /// <summary>
    /// This is the type IMoveItem.MoveType returns. Horizontal is the default 0.
    /// </summary>
    public enum MoveType
    {
        Horizontal,
        Vertical,
        Rect,
        Random,
        Idle
    }

    /// <summary>
    /// A callback type that takes the Cell reached and returns nothing.
    /// </summary>
    public delegate void OnDisLineReach(Cell cell);

    public enum PropState
    {
        IDLE,
        START,
        BUSY
    }

    /// <summary>
    /// Low starts at 1, so the zero default is not a named quality.
    /// </summary>
    public enum RenderQuality
    {
        Low = 1,
        Middle,
        High,
    }

    /// <summary>
    /// Codes are explicit from 0 to 5, with RESULT_SUCCESS as 0.
    /// </summary>
    public enum ResultCode
    {
        RESULT_SUCCESS = 0, RESULT_UNDER_MAINTENANCE = 1, RESULT_NO_SUCH_USER = 2, RESULT_INVALID_TOKEN = 3, RESULT_OUT_OF_SYNC = 4, RESULT_PARSER_ERROR = 5
    }

    /// <summary>
    /// Yellow is 1 and Purple is 2. The value 0 has no name.
    /// </summary>
    public enum RewardStarType
    {
        Yellow = 1, Purple = 2
    }

    public enum SceneCharacter
    {
        Random,
        Duck,
        Dog
    }

    public enum SceneDetailType
    {
        RatRateMin,
        RatRateMax,
        TargetMoveCount,
        ExParam
    }

    public enum SessionType
    {
        SessionType_LoginTcp, SessionType_GameUdp, SessionType_Http
    }

    public enum SkillType
    {
        Throw,
        Bind
    }
}
