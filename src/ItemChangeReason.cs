/*
 * Gives named string labels for the reasons an item count changes, so callers pass a constant
 * instead of typing the text. The class holds only const strings, so every value is fixed when
 * compiled and compared by content. Most labels are Chinese text, and some are English
 * identifiers. A few are format templates or end in an underscore, so callers build the final
 * label from them.
 */
using UnityEngine;

namespace IxroLia
{
    public class ItemChangeReason
    {
        //string type1 ItemChangeReason.TempAndDontSave  string GM  ItemChangeReason.GM  string Recover ItemChangeReason.Recover
        //string type2 ItemChangeReason.LEVEL_BOX        string type3 ItemChangeReason.STAR_BOX

        public const string TempAndDontSave = "临时的不进入背包";
        public const string GM = "GM";
        public const string Recover = "体力自我恢复";
        public const string LEVEL_BOX = "关卡宝箱";
        public const string STAR_BOX = "星星宝箱";
        public const string SIGN_REWARD = "签到奖励";
        public const string STAR_TOURNAMENT = "星星挑战";
        public const string FRIST_JOIN_GUILD = "首次加入工会";
        public const string HELP_OTHERS = "帮别人点心";
        /// <summary>
        /// BUY and LEVEL end with an underscore, unlike the other labels, so they are used as
        /// prefixes joined to further text rather than as complete labels.
        /// </summary>
        public const string BUY = "购买_";
        public const string UNLOCK_REWARD = "解锁奖励";
        public const string LEVELINFO_REWARD = "关卡解锁奖励";
        public const string LIMITED_TASK = "限时任务";
        public const string COLLECT_STARS = "星星收集";
        public const string SHARE_REWARDS = "分享奖励";
        public const string REGRESSION_GIFT = "回归礼包";
        public const string REGRESSION_SIGN = "回归签到";
        public const string REGRESSION_TASK = "回归任务";
        public const string MONTHCARD = "月卡";
        public const string ADD5MOVE_1 = "第一次加5步";
        public const string ADD5MOVE_2 = "第二次加5步";
        public const string ADD5MOVE_3 = "第三次加5步";
        public const string ADD5MOVE_4 = "第四次加5步";
        public const string ADD5MOVE_5 = "第五次加5步";
        public const string ADD5MOVE_6 = "前期送5步数";
        public const string ADD5MOVE_MORE = "大于第五次";
        public const string CREATE_GUILD = "创建工会";
        public const string JOIN_GUILD = "加入工会";
        public const string LEVEL = "等级_";
        public const string INFINITE_LIFE = "无限爱心活动";
        public const string EMAIL = "邮件";
        public const string STORY_GET = "故事版解锁";
        public const string UnLockInPropSend = "局内道具解锁赠送";
        public const string TurntableLottery = "转盘抽奖";
        public const string TurntableMinReward = "转盘保底奖励";
        /// <summary>
        /// The {0} placeholder is filled by string.Format. For example, string.Format(SIGN7_REWARD,
        /// 3) yields "7日签到_Day_3". UseItem2AddLife, RentAward, BuildingAward and NewAnimalAward
        /// work the same way.
        /// </summary>
        public const string SIGN7_REWARD = "7日签到_Day_{0}";
        public const string RefreshingSummerSmallReward = "清凉一夏完成所有关前普通奖励";
        public const string RefreshingSummerBigReward = "清凉一夏完成所有关卡大奖";
        public const string RefreshingSummerLevelReward = "清凉一夏关卡奖励";
        public const string BuyLife = "购买体力";
        public const string UseItem2AddLife = "使用_{0}_产生的体力";
        /// <summary>
        /// These two values are plain English identifiers, not Chinese labels. Matching code must
        /// use the exact text, because it differs from the neighbouring rewards.
        /// </summary>
        public const string ChineseValentineLevelReward = "ChineseValentineLevelReward";
        public const string ChineseValentineBigReward = "ChineseValentineBigReward";
        public const string SendAtUnlock = "解锁时赠送";
        public const string SendAtFirstNoLife = "第一次没有体力时赠送";
        public const string RentAward = "房租奖励_{0}";
        public const string BuildingAward = "建造建筑奖励_{0}";
        public const string NewAnimalAward = "新房客奖励_{0}";
        public const string SignWeekAward = "SignWeekAward";
        public const string PayAward = "PayAward";
        public const string ADHub = "ADHub";
        public const string CHANGE_NAME = "ChangeName";
        public const string AdAddDiamond = "AdAddDiamond";
        public const string AdAddLife = "AdAddLife";
        public const string AdAddItem = "AdAddItem";
    }
}
