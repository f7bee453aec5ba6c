/*
 * Main-panel step that opens the prepare-play panel (UI 530) when the level has advanced or the
 * prepare-button tutorial is still pending. It first sets the current level from the bag's level
 * count. It stops with a tip when that level is past the maximum enterable level.
 * finishCallBack(false) is called when the panel's callback fires, or at once when no panel opens.
 */
using System;

namespace IxroLia
{
    /// <summary>
    /// 打开下一关
    /// </summary>
    public class OpenNextLevelAnimation : BaseMainPanelAnim
    {
        public OpenNextLevelAnimation(Action<bool> onComplete) : base(onComplete)
        { }
        
        public override void Process()
        {
            if (LevelManager.Instance.MovedToNextLevel || TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.PrepareBtn))
            {
                LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
                //若当前等级大于最大可进入等级，弹框提示，自动弹出下一个动画
                int curLevel = LevelManager.Instance.CurLevel;
                int maxLevel = PackagedParam.MAX_ENTER_LEVEL();
                // Example: with a maximum of 500 and a current level of 501, the tip shows the
                // maximum and the step finishes without opening the panel.
                if (curLevel > maxLevel)
                {
                    SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), maxLevel));
                    if (finishCallBack != null)
                    {
                        finishCallBack(false);
                    }
                    return;
                }
                PreparePlayPanel prep = (PreparePlayPanel)StageManager.getInstance()
                    .CurrentStage.UIManager.ShowUI(530, null, UICollection.EUIParentType.MainUI);
                prep.SetAnimCallback(PanelHided);
                // The advance flag is reset only after the panel opens; the over-maximum path
                // returns earlier and leaves it set.
                LevelManager.Instance.ResetMovedToNextLevel();
            }
            else if (finishCallBack != null)
            {
                //引导结束且没有关卡推进,出栈
                finishCallBack(false);
            }
        }

        private void PanelHided()
        {
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }
    }
}
