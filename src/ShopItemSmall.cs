/*
 * Binds one small shop entry's child objects on init and redraws them from its ShopItemData: the
 * price on the buy button, the left amount, and a right badge showing either the first-pay reward
 * or the regular pay bonus. SetData stores the data and redraws at once, and Refresh can be called
 * again later when the data changes. A click on the buy button hands the purchase to the data's
 * own RequestBuy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ShopItemSmall : ShopItemBase {
        private GameObject buyBtn;
        private GameObject song;
        private GameObject first;
        private Text price;
        private NumText lText;
        private NumText rText;

        public ShopItemSmall (){

        }

        /// <summary>
        /// Refresh dereferences every field found here, so it must only run after this method.
        /// </summary>
        protected override void OnInit() {
            buyBtn = this.GetGameObjectByPath("buyBtn");
            song = this.GetGameObjectByPath("song");
            first = this.GetGameObjectByPath("first");
            price = this.GetUIComponentByPath<Text>("buyBtn/Text");
            lText = new NumText(GetGameObjectByPath("lText"));
            rText = new NumText(GetGameObjectByPath("rText"));
            EventTriggerListener.BindClicked(buyBtn, ClickBuyBtn);
        }

        private void ClickBuyBtn(GameObject go) {
            data.RequestBuy();
        }

        public override void SetData(ShopItemData itemData) {
            data = itemData;
            Refresh();
        }

        public override void Refresh() {
            price.text = string.Format("{0}元", UITool.GetHundredStr(data.tt.Price));
            bool hasFirstPayReward = data.HaveFirstPayReward();
            bool hasPayPresent = data.tt.PayPresent > 0;
            first.SetActive(hasFirstPayReward);
            // The first-pay reward takes priority: the bonus marker shows only when there is no
            // first-pay reward and PayPresent is above zero.
            song.SetActive((!hasFirstPayReward) && hasPayPresent);
            lText.SetValue(data.tt.Diamond, "shangcheng_txt_");
            // Amounts above 999 shrink to 80% scale. For example, 1000 diamonds gives a scale of
            // 0.8, while 999 keeps a scale of 1.
            lText.gameObject.transform.localScale = data.tt.Diamond > 999 ? Vector3.one * 0.8f : Vector3.one;
            if (hasFirstPayReward) {
                rText.SetValue(data.tt.FirstPresent, "shangcheng_txt_");
                rText.gameObject.transform.localScale = data.tt.FirstPresent > 999 ? Vector3.one * 0.8f : Vector3.one;
            }
            else if (hasPayPresent) {
                rText.SetValue(data.tt.PayPresent, "shangcheng_txt_");
                rText.gameObject.SetActive(true);
                rText.gameObject.transform.localScale = data.tt.PayPresent > 999 ? Vector3.one * 0.8f : Vector3.one;
            } else {
                rText.gameObject.SetActive(false);
            }
        }
    }
}
