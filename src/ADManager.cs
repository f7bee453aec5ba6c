/*
 * Lazily created holder of two checks used before showing an ad. One tests network reachability
 * and shows a generic tip on failure. The other tests for full lives and opens a two-button
 * confirm box. CheckLife returns true only when lives are not at max. Otherwise it passes
 * sureCallBack and cancleCallback to the box and returns false.
 */
namespace IxroLia
{
    public class ADManager
    {
        private static ADManager instance;
        public static ADManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ADManager();
                }

                return instance;
            }
        }
        private int rewardCountRate = 2;

        public bool CheckNet()
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return false;
            }

            return true;
        }

        public bool CheckLife( System.Action sureCallBack, System.Action cancleCallback)
        {
            if (LifeHelper.Instance.IsCountMax())
            {
                // The box goes under UICanvas in LEVEL2_STAGE and under LmDownloadCanvas anywhere
                // else.
                UICollection.EUIParentType parentType = (StageManager.getInstance().CurrentStage.stageId == StageManager.LEVEL2_STAGE)
                    ? UICollection.EUIParentType.UICanvas
                    : UICollection.EUIParentType.LmDownloadCanvas;
                BoxTipPanel panel = StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.BoxTipPanel, null, parentType) as BoxTipPanel;
                panel.Refresh(BoxTipPanel.EBoxTipType.TwoBtn, PackagedLanguage.AD_Life_Tip_toString(), sureCallBack, cancleCallback);
                // The button text keys are set after Refresh has filled the box.
                panel.SetBtnText("base_btn_txt_qx", "base_btn_txt_qd");
                return false;
            }

            return true;
        }
    }
}
