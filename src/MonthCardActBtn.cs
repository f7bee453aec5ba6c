/*
 * Activity button for the month card that opens panel 702, and requests fresh month card data
 * whenever the shop reports that the month card item was bought.
 */
using UnityEngine;

namespace IxroLia
{
    public class MonthCardActBtn : ActivityBtn
    {
        Animator iconAnim;
        protected override void OnInit()
        {
            base.OnInit();
            ActId = 19;
            showPanelId = 702;
            iconAnim = GetUIComponentByPath<Animator>("icon");
            Singleton.Instance.AddClientHandler<int>(UIEventDefine.RefreshShopItem, BuyShopSuccess);
        }

        private void BuyShopSuccess(int id)
        {
            if (id == SingletonBase<ShopService>.Instance.yueKaData.tt.Id)
            {
                MsgSender.Instance.Send(ActData.Get<MonthCardActData>().LoadData());
            }
        }

        protected override void OnShowBtn()
        {
        }

        protected override void OnShowEff()
        {
        }

        public override void ShowEff(bool value)
        {
            recEff.gameObject.SetActive(value);
            // The animator's enabled flag is written only when it differs from the requested
            // value.
            if (anim.enabled != value)
            {
                anim.enabled = value;
            }
        }

        protected override void OnHideEff()
        {
        }


        public override void Dispose()
        {
            // Clearing the load flag hides the activity through IsLogicShow until data is loaded
            // again; the handler removal pairs with the one added in OnInit.
            ActData.Get<MonthCardActData>().SetIsLoadData(false);
            Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.RefreshShopItem, BuyShopSuccess);
            base.Dispose();
        }


    }
}
