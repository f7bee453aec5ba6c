/*
 * Shows the level-win screen, with WinArg carrying the level, star count, score and close
 * callback. Init finds the normal part and the two event parts, which start hidden, and subscribes
 * a screen shake to the reconnect event. For Normal and OldLevel entries, OnShow builds a
 * NormalPart, hands it four callbacks that show or hide the cake tower and fruit party parts, then
 * refreshes it with the show parameter. After that it fires the win event and, for Normal entries
 * only, logs level milestones. OnDestroy destroys the normal part and removes the event
 * subscription.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// 胜利面板参数
    /// </summary>
    public class WinArg
    {
        /// <summary>
        /// 关卡
        /// </summary>
        public int Level;

        /// <summary>
        /// 星级
        /// </summary>
        public int StarCount;

        /// <summary>
        /// 分数
        /// </summary>
        public int Score;

        /// <summary>
        /// 关闭胜利面板后回调
        /// </summary>
        public Action OnClose;

        public WinArg(int level, int starCount, int score, Action onClose)
        {
            Level = level;
            StarCount = starCount;
            Score = score;
            OnClose = onClose;
        }
    }

    /// <summary>
    /// 胜利界面
    /// </summary>
    public class WinClearPanel : BaseUIPanel
    {
        private GameObject normalPartGo;
        public NormalPart normalPart;

        private GameObject cakeTowerGo;
        private CakeTowerCommonPart cakeTowerPart;

        private GameObject fruitPartyGo;
        private FruitPartyCommonPart fruitPartyPart;

        protected override void OnInit()
        {
            base.OnInit();
            normalPartGo = GetGameObjectByPath("normalPart");

            //节日部分
            cakeTowerGo = GetGameObjectByPath("CakeTowerCommonPart");
            cakeTowerGo.SetActive(false);
            // Created at init and kept inactive until NormalPart invokes SetCrownSteak while the
            // activity is running.
            cakeTowerPart = Make<CakeTowerCommonPart>(cakeTowerGo);

            fruitPartyGo = GetGameObjectByPath("FruitPartyCommonPart");
            fruitPartyGo.SetActive(false);
            fruitPartyPart = Make<FruitPartyCommonPart>(fruitPartyGo);

            //注册断线重连事件
            GameEventManager.Instance.RegitsterEvent(GameEvent.Event_RecoverStarContinue, StartShake);

        }

        /// <summary>
        /// Duration grows by 0.01 s per unit of time, so time 50 gives a 1.5 s shake with strength
        /// 5 and vibrato 10. On completion the root snaps back to zero so no shake offset remains.
        /// </summary>
        protected void StartShake(int time)
        {
            mRoot.transform.DOShakePosition(1 + (time * 0.01f), 5f, 10).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mRoot.transform.localPosition = Vector3.zero;
            });
        }

        protected override void OnHide()
        {
            // Both event parts are hidden through their own OnHide, whether or not they were
            // shown.
            cakeTowerPart.OnHide();
            fruitPartyPart.OnHide();
        }

        protected override void OnShow(object param)
        {
            base.OnShow(param);
            // Any other entry type only logs an error, but the win event below still fires.
            switch (LevelManager.Instance.LevelEnterType)
            {
                case LevelEnterType.Normal:
                case LevelEnterType.OldLevel:
                    normalPartGo.SetActive(true);
                    // A new NormalPart is made on every show, and its show/hide callbacks decide
                    // whether the event parts appear.
                    normalPart = Make<NormalPart>(normalPartGo);
                    normalPart.SetTowerShowAction(SetCrownSteak);
                    normalPart.SetTowerHidenAction(HidenTower);
                    normalPart.SetFruitPartyShowAction(SetFruitPartyStreak);
                    normalPart.SetHideFruitPartyCallback(HidenFruitParty);
                    normalPart.Refresh(param);
                    break;
                default:
                    Logger.LogError("关卡来源不明！！！");
                    break;
            }
            //发送胜利消息
            GameEventManager.Instance.Fire<int>(GameEvent.Scene_WinMatch, 0);
            //新关卡区域统计
            if (LevelManager.Instance.LevelEnterType == LevelEnterType.Normal)
            {
                PlugerUserSaveShowPanel();
            }

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            //销毁部件
            if (normalPart != null) { normalPart.Destroy(); }
            //取消断线事件
            GameEventManager.Instance.UnRegisterEvent(GameEvent.Event_RecoverStarContinue, StartShake);
        }

        //是否显示皇冠Part
        private void SetCrownSteak()
        {
            CakeTowerActData data = ActData.Get<CakeTowerActData>();
            if (data.DuringPlayActFunction())
            {
                cakeTowerGo.SetActive(true);
                // Records the streak as one more than before this play, for example 2 becomes 3,
                // before the part shows it.
                data.SetStreak(data.beforePlayStreak + 1);//设置皇冠，默认为增加一个
                cakeTowerPart.Show(CakeTowerCommonPart.EEnterType.WinClearPanel);
            }
        }

        //是否显示果树Part
        private void SetFruitPartyStreak()
        {
            FruitPartyActData data = ActData.Get<FruitPartyActData>();
            if (data.DuringPlayActFunction())
            {
                fruitPartyGo.SetActive(true);
                // Same rule as the crown streak: beforePlayStreak 4 is stored as 5.
                data.SetStreak(data.beforePlayStreak + 1);//设置果子，默认为增加一个
                fruitPartyPart.Show(FruitPartyCommonPart.EEnterType.WinClearPanel);
            }
        }

        private void HidenTower()
        {
            cakeTowerGo.SetActive(false);
        }

        private void HidenFruitParty()
        {
            fruitPartyGo.SetActive(false);
        }

        private void PlugerUserSaveShowPanel()
        {
            // The Level item count drives the log. Counts 2, 4 and 5 log count minus one with step
            // "4", and count 3 logs "2" with step "6". Other counts log nothing.
            int levelStar = Bag.Inst.GetItemCount(EItemType.Level);
            switch (levelStar)
            {
                case 2:
                case 4:
                case 5:
                    SDKLogUtil.getInstance().LogGuide("Level", (levelStar - 1).ToString(), "4");
                    break;
                case 3:
                    SDKLogUtil.getInstance().LogGuide("Level", (levelStar - 1).ToString(), "6");
                    break;
                default:
                    break;
            }
        }
    }
}
