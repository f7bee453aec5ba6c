/*
 * Runs the cake tower step of the main panel's animation sequence. The constructor finds the
 * activity button on the main panel's home panel. Process either plays that button's animation and
 * reports completion through a coroutine, or reports completion at once; both paths pass false to
 * the finish callback.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class CakeTowerAnimation : BaseMainPanelAnim
    {
        private CakeTowerActBtn crownActBtn;

        public CakeTowerAnimation(System.Action<bool> onComplete) : base(onComplete)
        {
            if (this.crownActBtn == null)
            {
                var mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel(302, UICollection.EUIParentType.UICanvas);
                this.crownActBtn = mainPanel.homePanel.cakeTowerActBtn;
            }
        }

        public override void Process()
        {
            var actData = ActData.Get<CakeTowerActData>();
            // When there is no reward the finish callback fires right away; otherwise the
            // 0.9-second coroutine fires it after the button animation.
            if (actData.IsDisplay() && actData.HasReward)
            {
                this.crownActBtn.EnableAnim(true);
                TaskManager.Instance.StartNormalCoroutine(this.waitAnimOver());
            }
            else if (this.finishCallBack != null)
            {
                this.finishCallBack(false);
            }
        }

        private IEnumerator waitAnimOver()
        {
            // WaitForSeconds uses scaled time, so this delay stretches or shrinks with
            // Time.timeScale.
            yield return new WaitForSeconds(0.9f);
            if (this.finishCallBack != null)
            {
                this.finishCallBack(false);
            }
        }
    }
}
