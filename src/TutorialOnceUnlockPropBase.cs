/*
 * Shared guide for unlocking a prop whose index comes from GetPropIndex, which each prop subclass
 * overrides. Step01 enables the prop's use count and disables tutorial prop use, waits 1.5
 * seconds, then fires the unlock event for that index. The guide ends when AfterTip removes it;
 * Step02 only waits one frame.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceUnlockPropBase : TutorialOnceBase
    {
        public TutorialOnceUnlockPropBase() { }

        protected override IEnumerator ExcuteStep01()
        {
            // Both events for the prop carry its index, while the disable event is sent with 0.
            GameEventManager.Instance.Fire(GameEvent.GameEvent_EnableUsePropCount, GetPropIndex());
            GameEventManager.Instance.Fire(GameEvent.GameEvent_DisableTutorialCanUseProp, 0);
            yield return TaskManager.Instance.GetWaitForSecond(1.50f);
            GameEventManager.Instance.Fire(GameEvent.GameEvent_TryUnlockProp, GetPropIndex());
            var panel = (GamePlayPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.GamePlayPanel, UICollection.EUIParentType.UICanvas);
            Transform propTrans = panel.gameDownPanel.GetPropTrans(GetPropIndex());
        }


        /// <summary>
        /// 解锁提示完成
        /// </summary>
        public void AfterTip()
        {
            tutorialManager.RemoveCurrentTutorial();
        }

        protected override IEnumerator ExcuteStep02()
        {
            yield return null;
        }

        /// <summary>
        /// The base index is 0. The Anvil, Glove and Dice subclasses return 1, 2 and 3.
        /// </summary>
        public virtual int GetPropIndex()
        {
            return 0;
        }

    }
}
