/*
 * Holds shared game constants: sprite and resource names, string keys, player level thresholds
 * that gate features, UI panel heights, animation timings and display strings, some of them format
 * templates with {0}-style placeholders. All members but redGiftTutorialPos are const, so C#
 * copies their values into every caller at compile time, and callers only see a changed value
 * after they are rebuilt. redGiftTutorialPos is a static array, so any code can change its
 * elements at run time.
 */
using UnityEngine;
namespace IxroLia
{
    public class GameConst
    {

        /// <summary>
        /// Names of image resources rather than display text; the name must match an existing
        /// asset.
        /// </summary>
        public const string gold_small_Name = "icon_gold_small";
        public const string diamond_small_Name = "icon_diamond_small";
        public const string PrefKey_SelectServer = "LoginedServer";
        public const string LOG_TAG_PRITENEX = "PriteNex";

        #region team

        public const int GuildOpenLevel = 20;// 公会开启等级

        public const int CreateTeamMaxLevelLimit = 100;// 创建团队的最高关卡

        public const int GuildMaxNum = 50;

        public const int GuildFristSend = 100;

        public const int GuildChatMaxLength = 50;// 聊天文字最大长度

        public const int GuildCreateLevelGrads = 50;// 公会等级阶段

        public const string FirstJoinGuild = "FIRST_JOIN_GUILD";

        #endregion

        #region 道具商店
        public const string STR_CANUSE = "可使用";
        public const string STR_COMPLETED = "完成";
        public const string STR_ADDITEM = "增加道具";
        public const string STR_LIMITUSE = "限时使用：";
        public const string STR_ADD = "+";
        public const string STR_MUT = "*";
        public const string STR_X = "x";
        public const string STR_MIN = "分钟";
        /// <summary>
        /// Format template whose {0} placeholder is filled through string.Format to build a
        /// resource name.
        /// </summary>
        public const string HEART_COUNT_NAME = "ui_tips_5_5{0}";
        public const string RED_POINT_1 = "ui_tips_5_92";
        public const string GREEN_POINT_1 = "ui_tips_5_46";
        public const string LIMIT_BG_2 = "limit_bg02";
        public const string LIMIT_BG_3 = "limit_bg01";
        #endregion

        #region 特效道具
        public const float EFFINFOPANEL_HEIGHT = 250f;//特效信息展示页面高度
        /// <summary>
        /// A float zero with a name, for code that compares or assigns panel sizes and offsets.
        /// </summary>
        public const float ZERO_VALUE = 0;//0
        #endregion

        #region 公告信息
        public const float BULLTINPANEL_HEIGHT = 337.8f;//公告页面初始高度
        public const string COLOR_1 = "#FFEE73";
        public const string BULLETIN_TXT_1 = "欢迎各位老铁加入到官方QQ群，这里有策划小哥哥，客服小姐姐诚挚接待，为老铁答疑解惑。\n群号：<color=#ff0000>123456789</color>";
        public const string BULLETIN_TXT_2 = "正在获取公告信息...";

        #endregion

        #region 新 7 日签到
        public const int SIGN7_DAY = 7;//7天
        public const string SIGN7_BG_1 = "sevenday_bg03";
        public const string SIGN7_BG_2 = "sevenday_bg02";
        public const string SIGN7_ITEMBG_1 = "sevenday_bg_s01";
        public const string SIGN7_ITEMBG_2 = "sevenday_bg_s02";
        /// <summary>
        /// Format template; {0} takes the day number of the sign-in row.
        /// </summary>
        public const string SIGN7_STR_TITLE = "第{0}天";
        public const string SIGN7_STR_BTN_TEXT_1 = "明日可领";//不可领取
        public const string SIGN7_STR_BTN_TEXT_2 = "还剩{0}天";//不可领取
        public const string SIGN7_STR_BTN_TEXT_3 = "已领取";//已领取
        /// <summary>
        /// Takes two arguments: {0} is placed before the month character and {1} before the day
        /// character, so the month must be passed first.
        /// </summary>
        public const string SIGN7_STR_EXPIRE = "活动日期：即日起至{0}月{1}日";
        #endregion
        public const int SaleLifeCostCoinCount = 100;//售卖体力花费道具数量

        #region 
        public const int StarTournamentMinLevel = 10;//最小晋级赛开启等级
        public const int TeamTournamentEventId = 3;//团队赛活动Id
        public const int TeamTournamentEventTime = 1800;//团队赛活动时间

        public const int NameMinLength = 2;//昵称最少长度
        public const int NameMaxLength = 6;//昵称最大长度
        #endregion

        #region 解锁
        /// <summary>
        /// Level thresholds compared against the player's level item count in the Bag. PropItem
        /// tests UnlockHammerLevel, UnlockAniviLevel, UnlockGloveLevel and UnlockDiceLevel with
        /// &gt;= in normal play and with &gt; while the unlock tutorial is on. It shows them, and
        /// UnlockFiveStepLevel, as the "N关" label on a locked slot.
        /// </summary>
        public const int UnlockThreeStepLevel = 1;//解锁三步关卡
        //v2.2
        public const int UnlockOutPropRocketLevel = 3;//解锁外部道具火箭等级
        public const int UnlockOutPropBombLevel = 4;//解锁外部道具包等级
        public const int UnlockOutPropDiscLevel = 5;//解锁外部道具奖牌等级
        public const int UnlockRocketBombLevel = 3;//解锁火箭包等级;
        public const int UnlockDoubleDiscLevel = 4; //解锁双奖牌等级
        public const int UnlockLimitedTask = 6;//解锁限时任务
        


        //v2.0
        public const int FingerTipMin = 5;//指妹提示开始等级
        public const int FingerTipMax = 6;//指妹提示结束等级
        public const int UnlockHammerLevel = 9;//解锁锤子
        public const int UnlockAniviLevel = 13;//解锁命运抽奖
        public const int UnlockGloveLevel = 18;//解锁魔法手套
        public const int UnlockDiceLevel = 20;//解锁掷骰子

        public const int UnlockFiveStepLevel = 1;//解锁五步
        public const int UnLockDecorationLevel = 10;//解锁装扮，武器
        public const int UnLockTeamLevel = 25;//解锁公会
        public const int LimitedGameTaskOpenLevel = 20;//限时任务开始等级 
        public const int unlockExitBtnLevel = 4; //解锁退出按钮
        #endregion
        #region 道具面板滑动
        /// <summary>
        /// Durations and an alpha-like fraction for the prop panel and its pop-ups; callers pass
        /// these to waits or tweens.
        /// </summary>
        public const float fadeValue = 0.667f;
        public const float waitOutPropAnim = 1.5f;
        public const float waitPropUnlockAnim = 1.5f;
        public const float waitXFunction_01Anim = 2f;
        public const float waitXFunction_02Anim = 3f;
        public const float waitPanelPopAnim = 0.2f;
        public const float waitPanelPopAnim02 = 0.4f;
        public const float timePropEnter = 0.8f;
        public const float timePropExit = 0.5f;
        #endregion

        #region 限时任务
        public const float waitLimitedPanelAnim = 0.25f;
        public const float waitDialogShowTime = 1f;
        #endregion

        public const int UnLockSign7DayLevel = 5;//解锁每日签到的等级

        public const int redGiftTutorialLevle = 2; //限时红包教学从2关开始
        //限时任务解锁关卡
        public const int limitedTaskUnlockLevel = 6;
        /// <summary>
        /// Static rather than const because C# cannot declare a const array; any code can overwrite
        /// its two elements.
        /// </summary>
        public static int[] redGiftTutorialPos = { 4, 3 };
    }
}
