/*
 * One level entry in an expanded range: it shows the level number and star images from
 * DBStageStar, and on click sets that level as current in OldLevel mode and opens the prepare-play
 * panel. A positive Life count is required unless the TiliUnlimited buff is active and the network
 * is reachable.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class CollectStarsLevelItem : GameUIComponent
    {
        private Button m_StartLevelBtn;
        private Text m_LevelText;
        private int m_Level;

        private Image m_Star1;
        private Image m_Star2;
        private Image m_Star3;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            m_LevelText = this.GetUIComponentByPath<Text>("Text");
            m_StartLevelBtn = this.GetUIComponentByPath<Button>("btn");

            m_Star1 = this.GetUIComponentByPath<Image>("stars/star1");
            m_Star2 = this.GetUIComponentByPath<Image>("stars/star2");
            m_Star3 = this.GetUIComponentByPath<Image>("stars/star3");
        }

        protected void RegistUIEvent()
        {
            m_StartLevelBtn.onClick.AddListener(OnGoClicked);
        }

        public virtual void OnGoClicked()
        {
            // With the buff active the life check is skipped entirely, so zero lives still enter.
            if (!CheckIsInBuff())
            {
                if (Bag.Inst.GetItemCount(EItemType.Life) <= 0)
                {
                    LogicHandler.mUIManager.ShowUI((short)UIConst.StagePanelId.BodyStrengthPanel, null, UICollection.EUIParentType.MainUI);
                    return;
                }
            }
            // The current level is stored before the max-level comparison, which reads it back
            // from LevelManager.
            LevelManager.Instance.SetCurLevel(m_Level, LevelEnterType.OldLevel);
            int curLevel = LevelManager.Instance.CurLevel;
            int maxLevel = PackagedParam.MAX_ENTER_LEVEL();
            if (curLevel > maxLevel)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), maxLevel));
                return;
            }
            LogicHandler.mUIManager.ShowUI((short)UIConst.StagePanelId.PreparePlayPanel, null, UICollection.EUIParentType.MainUI);
        }

        private bool CheckIsInBuff()
        {
            // A finish time above zero counts as active; offline, the buff is ignored.
            if (NetworkState.IsNetReachable() && BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited) > 0)
            {
                return true;
            }
            return false;
        }

        public void InitData(int level)
        {
            // Stored before the null check, so the button still targets the level when no info
            // exists, while text and stars keep their previous values.
            m_Level = level;
            ClientLevelInfo info = DBStageStar.Inst.GetClientLevelInfo(level);
            if(info == null)
            {
                return;
            }
            m_LevelText.text = info.Level + "关";
            // Image n is visible while Amount is below n: Amount 2 hides star1 and star2 and shows
            // star3.
            m_Star1.gameObject.SetActive(info.Amount < 1);
            m_Star2.gameObject.SetActive(info.Amount < 2);
            m_Star3.gameObject.SetActive(info.Amount < 3);
        }
    }
}
