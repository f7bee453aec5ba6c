/*
 * Lists the activities known to ActivityManager: RegisteAll hands each id with a new data object
 * to the callback, which ActivityManager.Init uses to fill its registry. ACTIVITY_POP,
 * CHINESE_VALENTINE, RegressionGift, BUFF_LIFE, YiYuanGou and ChuXuGuan get no data object here.
 */
using IxroLia.UIComponent;
using System;
using IxroLia;

namespace IxroLia
{
    public static class ActivityRegister
    {
        /// <summary>
        /// Registers one data object per activity id; buttons with an ActId not listed here fail
        /// in the manager lookups.
        /// </summary>
        public static void RegisteAll(Action<int, IActivityNetData> onRegist)
        {
            // Each call creates a fresh instance, so running RegisteAll again into the same
            // dictionary would hit duplicate keys.
            onRegist(ActivityConst.ZJB_TASK, new ZJB_TaskData());
            onRegist(ActivityConst.AdHub, new ADHubActData());
            onRegist(ActivityConst.STAR, new StarActData());
            onRegist(ActivityConst.CAKE_TOWER, new CakeTowerActData());
            onRegist(ActivityConst.TURNTABLE, new TurntableActData());
            onRegist(ActivityConst.SIGN7, new Sign7ActData());
            onRegist(ActivityConst.BUFF, new BuffData());
            onRegist(ActivityConst.COLLECT_STARS, new CollectStarsData());
            onRegist(ActivityConst.STAR_BOXES, new StarBoxesData());
            onRegist(ActivityConst.FruitParty, new FruitPartyActData());
            onRegist(ActivityConst.TeamGiftBox, new TeamGiftBoxActData());
            onRegist(ActivityConst.GuildBattle, new GuildBattleActData());
            onRegist(ActivityConst.WeekSign, new WeekSignData());
            onRegist(ActivityConst.Share, new ShareData());
            onRegist(ActivityConst.MonthCard, new MonthCardActData());
        }
    }
}
