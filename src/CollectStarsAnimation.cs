/*
 * Main-panel step that, for levels entered as OldLevel, opens the collect-stars panel and finishes
 * when that panel's animation callback fires; for any other entry type it finishes at once. Both
 * paths report false to the completion callback.
 */
using UnityEngine;
using System;

namespace IxroLia
{
    public class CollectStarsAnimation : BaseMainPanelAnim
    {
        public CollectStarsAnimation(Action<bool> onComplete) : base(onComplete)
        {

        }

        public override void Process()
        {
            if (LevelManager.Instance.LevelEnterType != LevelEnterType.OldLevel)
            {
                if (finishCallBack != null)
                {
                    finishCallBack(false);
                }
            }
            else
            {
                CollectStarsPanel panel = (CollectStarsPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.CollectStarsPanel, true, UICollection.EUIParentType.MainUI);
                panel.SetAnimCallback(() =>
                {
                    if (finishCallBack != null)
                    {
                        finishCallBack(false);
                    }
                });
            }
            
        }
    }

}
