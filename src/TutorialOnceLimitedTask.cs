/*
 * Guides the player to claim one reward in the limited-task panel, then records that the guide has
 * been shown. Step01 asks the panel for its task list and blocks input for 0.4 seconds. It then
 * darkens the screen, lifts the first claimable button above the overlay and points a finger at
 * it. Step02 undoes that highlight, Step03 saves the once-only flag and Step04 removes the guide.
 * The panel reference is kept in a field between steps.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceLimitedTask : TutorialOnceBase
    {
        private ZJBGameTaskPanel limitedTaskPanel;

        public TutorialOnceLimitedTask() { }

        protected override IEnumerator ExcuteStep01()
        {
            var uiMgr = StageManager.getInstance().CurrentStage.UIManager;
            // The cast is unchecked, so the returned panel must be a ZJBGameTaskPanel or the cast
            // throws.
            limitedTaskPanel = (ZJBGameTaskPanel)uiMgr.GetUIPanel((int)UIConst.StagePanelId.LimitedGameTaskPanel, UICollection.EUIParentType.UICanvas);
            limitedTaskPanel.GetGameTaskPart();
            tutorialManager.EnterBlockState();

            //等待获取任务数据
            yield return TaskManager.Instance.GetWaitForSecond(0.4f);

            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithNone();
            // The lookup runs after the wait so the task list requested above has had time to
            // fill. When no task can be claimed, the result is null and the guide is broken off.
            levelBtn = limitedTaskPanel.GetGameTaskFirstCanClaimBtn();

            if (levelBtn == null)
            {
                Logger.LogError("没有找到合适的领取按钮,强制关闭该引导");
                TutorialUtil.TryBreak<TutorialOnceLimitedTask>();
                yield break;
            }

            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32, 80, 0), Vector3.one);
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.HideBlackWithNone();
            ResetLevelBtn();
            tutorialManager.HideFingerAnimation();
            tutorialManager.ExitReceieveShowState();
            yield break;
        }

        protected override IEnumerator ExcuteStep03()
        {
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            yield break;
        }

        protected override IEnumerator ExcuteStep04()
        {
            RemoveSelf();
            yield break;
        }

        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.LimitedTask;
        }
    }
}
