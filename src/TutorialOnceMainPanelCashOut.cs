/*
 * Walks the player through cash-out: the cash-out button on the main panel's bottom bar, the first
 * cash entry in the cash-out panel, that panel's claim button, an explanation dialog and the close
 * button. Steps alternate between lifting a button above a dark overlay with a finger pointer and
 * hiding that highlight. Step04 does both at once: it tears down the cash-entry highlight and
 * raises the claim button. The main panel and cash-out panel are cached in fields because later
 * steps reuse them. The finish callback fires only after the guide has removed itself.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceMainPanelCashOut : TutorialOnceBase
    {
        private MainPanel panel;
        private CashOutPanel cashOutPanel;
        public TutorialOnceMainPanelCashOut() { }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithNone();
            panel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager
                .GetUIPanel((int)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas);
            // A null result means the bottom bar has no cash-out button, and the guide is broken
            // off instead of highlighting nothing.
            levelBtn = panel.mainBottomPanel.GetCashOutBtn();

            if (levelBtn == null)
            {
                Logger.LogError("没有找到合适的领取按钮,强制关闭该引导");
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                yield break;
            }

            RaiseLevelBtnTop(levelBtn);
            // The negative x in both the offset and the scale mirrors the finger, so it points at
            // the button from the other side.
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(-32f, 45f, 0), new Vector3(-1f, 1f, 1f));
            // The bottom bar stays in tutorial mode until ExitTutorialState is called in Step02,
            // and it is called again in Step04.
            panel.mainBottomPanel.EnterTutorialState();
            // The once-only flag is written in the first step, before any later step runs.
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            // Each guide event uses the previous level, userLevel - 1, so userLevel 5 logs "4".
            // The third argument rises by one per step, from 8 here to 15 in Step08.
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "8");
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.HideBlackWithNone();
            ResetLevelBtn();
            tutorialManager.HideFingerAnimation();
            tutorialManager.ExitReceieveShowState();
            panel.mainBottomPanel.ExitTutorialState();
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "9");
            yield break;
        }

        protected override IEnumerator ExcuteStep03()
        {
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithNone();
            cashOutPanel = (CashOutPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.CashOutPanel, UICollection.EUIParentType.UICanvas);
            // Input is blocked for 0.4 seconds after the cash-out panel is fetched, before
            // GetFirstCashInfo is asked for an entry.
            tutorialManager.EnterBlockState();

            yield return TaskManager.Instance.GetWaitForSecond(0.4f);

            tutorialManager.ExitBlockState();
            // The cash-out panel is in tutorial state only around the entry lookup, and leaves it
            // once the entry has been lifted and pointed at.
            cashOutPanel.EnterTutorialState();
            levelBtn = cashOutPanel.GetFirstCashInfo();

            if (levelBtn == null)
            {
                Logger.LogError("没有找到合适的领取按钮,强制关闭该引导");
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                yield break;
            }

            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32f, 80, 0), Vector3.one);
            cashOutPanel.ExitTutorialState();
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "10");
            yield break;
        }

        protected override IEnumerator ExcuteStep04()
        {
            // The temporary first-entry object is cleared before the overlay is rebuilt around the
            // claim button.
            cashOutPanel.DestroyTutorialTempFirst();
            tutorialManager.HideBlackWithNone();
            ResetLevelBtn();
            tutorialManager.HideFingerAnimation();
            tutorialManager.ExitReceieveShowState();
            panel.mainBottomPanel.ExitTutorialState();
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithNone();
            levelBtn = cashOutPanel.GetClaimBtn();
            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32f, 80, 0), Vector3.one);
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "11");
            yield break;
        }

        protected override IEnumerator ExcuteStep05()
        {
            tutorialManager.HideBlackWithNone();
            ResetLevelBtn();
            tutorialManager.HideFingerAnimation();
            tutorialManager.ExitReceieveShowState();
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "12");
            yield break;
        }

        protected override IEnumerator ExcuteStep06()
        {
            tutorialManager.EnterBlockState();
            // The receive-next state and the dialog set here are undone at the start of Step07,
            // before the guide switches back to the receive-show state used for button highlights.
            tutorialManager.EnterReceiveNextState();
            tutorialManager.ShowBlackWithNone();
            // Input stays blocked for 0.25 seconds after the overlay is shown and before the
            // dialog appears.
            yield return TaskManager.Instance.GetWaitForSecond(0.25f);
            tutorialManager.ExitBlockState();
            tutorialManager.ShowDialog(Vector3.zero, PackagedLanguage.Tutorial_CashOut_Des_toString(), false, true);
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "13");
        }

        protected override IEnumerator ExcuteStep07()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.ExitReceiveNextState();
            tutorialManager.HideBlackWithNone();
            tutorialManager.HideDialog();
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithNone();
            yield return TaskManager.Instance.GetWaitForSecond(0.25f);
            tutorialManager.ExitBlockState();
            // The close button replaces the claim button in levelBtn, so the ResetLevelBtn calls
            // in earlier steps have already restored the claim button.
            levelBtn = cashOutPanel.GetClosedBtn();
            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(-32, 80f, 0), new Vector3(-1f, 1f, 1f));
            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "14");
        }

        protected override IEnumerator ExcuteStep08()
        {
            RemoveSelf();
            // The 0.25-second wait comes after RemoveSelf, so the callback runs only after the
            // guide is gone.
            yield return TaskManager.Instance.GetWaitForSecond(0.25f);

            if (finishedCallBack != null)
            {
                finishedCallBack();
                // The callback is cleared after it is called, so it runs at most once even if this
                // step runs again.
                finishedCallBack = null;
            }

            SDKLogUtil.getInstance().LogGuide("Level", (userLevel - 1).ToString(), "15");
            yield break;
        }

        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.MainPanelCashOut;
        }
    }
}
