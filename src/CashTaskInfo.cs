/*
 * Draws one withdrawal tier row and turns its toggle into a tier choice. RefreshData fills in the
 * amount, the required level and the novice mark, and decides whether the player's level unlocks
 * the tier. The toggle listener rejects locked rows. For an unlocked row turned on, it swaps the
 * background and sends the row's id and amount to CashOutPanel through CashOutSelectMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class CashTaskInfo : GameUIComponent
    {
        private int cashId;
        private int cashMoney;

        
        private Text money;     //兑换金额

        private Text task;      //完成任务

        private Image novice;   //新手标志

        private Toggle mToggle; //切换
        private Image bg;

        private bool isCanCashout;  //需要的关卡，是否超过当前关卡
        private string isNotOn = "base_item_01";
        private string isOn = "base_item_02";

        protected override void OnInit()
        {
            money = this.GetUIComponentByPath<Text>("money");
            task = this.GetUIComponentByPath<Text>("task");
            novice = this.GetUIComponentByPath<Image>("novice");

            mToggle = gameObject.GetComponent<Toggle>();
            bg = gameObject.GetComponent<Image>();
            mToggle.onValueChanged.AddListener((bool ison) =>
            {
                if (!isCanCashout && ison)
                {
                    SimpleTipPanel.Show(PackagedLanguage.Cash_CashOutNotLevel_toString());
                    // Setting isOn back to false fires the listener again with false, which takes
                    // the else branch and restores the unselected background.
                    mToggle.isOn = false;
                }
                else
                {
                    UITool.ChangeImage(bg, ison ? isOn : isNotOn);
                    if (ison)
                    {
                        SoundManager.Instance.Play(SoundType.Play_Click);
                        Singleton.Instance.TriggerHandler<int, int>(UIEventDefine.CashOutSelectMoney, cashId, cashMoney);
                        TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(3);
                    }
                }

            });
        }
        public void RefreshData(CashOutStepData cash)
        {
            int curLevel = Bag.Inst.GetItemCount(EItemType.Level);

            cashId = cash.id;
            cashMoney = cash.money;

            money.text = cash.money*1f/100 + "元";
            task.text = string.Format("达到{0}关", cash.stageOpen);
            novice.gameObject.SetActive(cash.isNew);

            // The tier unlocks when the bag's level reaches the tier's level; for example, level
            // 20 against a tier level of 30 stays locked.
            isCanCashout = (curLevel >= cash.stageOpen);
            // Locked rows leave the ToggleGroup, so clicking one cannot switch off the row already
            // selected.
            mToggle.group = isCanCashout ? bg.transform.parent.GetComponent<ToggleGroup>() : null;
            mToggle.isOn = false;
        }
    }

}
