/*
 * Shows the bottle purchase popup: its price, original price, discount, diamond count, countdown
 * and a bottle fill state played on two animators. RefreshView fills the static fields and then
 * calls RefreshTime, and OnFrameUpdate reruns RefreshTime about once a second, each reading the
 * data fresh from ShopService. The buy button requests payment only once the stars are full;
 * otherwise it shows how many stars remain. A RefreshShopItem event with a non-positive id hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class ShopBottlePanel : BaseUIPanel
    {
        NumText diamondCount;
        Image buyBtn;
        Material btnMt;
        GameObject tipGO;
        Text price;
        Text oriPrice;
        Text timeText;
        Text discount;
        Text tipText;
        Animator animator;
        Animator animator2;
        /// <summary>
        /// Starts at 1 so the first timed refresh comes about a second after the panel starts
        /// updating.
        /// </summary>
        float refreshT = 1;
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            discount = GetUIComponentByPath<Text>("root/buyBtn/discount/Text");
            price = GetUIComponentByPath<Text>("root/buyBtn/price");
            oriPrice = GetUIComponentByPath<Text>("root/buyBtn/originalPrice");
            timeText = GetUIComponentByPath<Text>("root/buyBtn/time");
            diamondCount = new NumText(GetGameObjectByPath("root/qiPao/count"));
            tipText = GetUIComponentByPath<Text>("root/tip/Text");
            discount = GetUIComponentByPath<Text>("root/buyBtn/discount/Text");
            tipGO = GetGameObjectByPath("root/tip");
            buyBtn = GetUIComponentByPath<Image>("root/buyBtn");
            EventTriggerListener.BindClicked(buyBtn.gameObject, ClickBuyBtn);
            // The button's authored material is kept and removed here; RefreshTime puts it back
            // while the bottle can't be bought and clears it while it can.
            btnMt = buyBtn.material;
            buyBtn.material = null;
            animator = GetGameObjectByPath("root/bottle/Zuanshiping/zuanshiping01").GetComponent<Animator>();
            animator2 = GetGameObjectByPath("root/bottle/Zuanshiping/zuanshiping").GetComponent<Animator>();
            Image closeBtn = GetUIComponentByPath<Image>("root/btnClose");
            EventTriggerListener.BindClicked(closeBtn.gameObject, ClickCloseBtn);
        }

        void ClickBuyBtn(GameObject go)
        {
            
            var data = SingletonBase<ShopService>.Instance.ShopBottleData();
            if (data != null && data.GetPercent() >= 1)
            {
                data.RequestBuy();
            }
            else if (data != null)
            {
                SimpleTipPanel.Show(string.Format(PackagedLanguage.shop_bottle_tip_3_toString(), data.GetRemainingStar()));
            }
        }
        void ClickCloseBtn(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        protected void RegistUIEvent()
        {
            Singleton.Instance.AddClientHandler<int>(UIEventDefine.RefreshShopItem, Refresh);
        }

        void Refresh(int id)
        {
            if (id > 0)
            {
                RefreshView();
            }
            else
            {
                mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            }
        }
        protected override void OnHide()
        {
            base.OnHide();
        }

        public override void PlayPopupInAnimation()
        {
            base.PlayPopupInAnimation();
            // Refreshes as the popup animation starts, in addition to OnShow.
            RefreshView();
        }

        protected override void OnShow(object param = null)
        {
            RefreshView();
        }

        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            refreshT-=delta;
            if (refreshT < 0)
            {
                refreshT = 1;
                RefreshTime();
            }
        }

        void RefreshTime()
        {
            var data = SingletonBase<ShopService>.Instance.ShopBottleData();
            // Like RefreshView, this returns early when there is no bottle data.
            if (data == null)
            {
                return;
            }
            int t = data.GetRemainingTime();
            float per = data.GetPercent();
            // Buyable state: full stars and time left, shown with the countdown, the discount tip
            // and animation state 3.
            if (t > 0 && per >= 1)
            {
                timeText.text = string.Format(PackagedLanguage.shop_bottle_tip_5_toString(), UITool.FormatTimeLeft(t, ":", false));
                tipText.text = string.Format(PackagedLanguage.shop_bottle_tip_2_toString(), Discount(data));
                buyBtn.material = null;
                PlayAnimation(3);
            }
            else
            {
                timeText.text = "";
                buyBtn.material = btnMt;
                tipText.text = string.Format(PackagedLanguage.shop_bottle_tip_4_toString(), Discount(data));
                // Fill states come from the percentage: 0.2 gives 0, 0.5 gives 1, 0.9 gives 2;
                // with full stars and no time left the idle state 0 is used.
                if (t > 0 || per < 1)
                {
                    PlayAnimation((int)(per*3));
                }
                else
                {
                    PlayAnimation(0);
                }
            }
        }
        string Discount(ShopItemData data)
        {
            // Discount is stored in tenths: 85 gives 8.5 via N1, while 80 divides evenly and
            // prints 8.
            if (data.tt.Discount % 10 > 0)
            {
                return string.Format("{0:N1}", (float)data.tt.Discount / 10);
            }
            else
            {
                return string.Format("{0}", (float)data.tt.Discount / 10);
            }
        }

        void RefreshView()
        {
            var data = SingletonBase<ShopService>.Instance.ShopBottleData();
            if (data == null)
            {
                return;
            }
            diamondCount.SetValue(data.tt.Diamond, "number_c_0");
            oriPrice.text = string.Format("原价:{0}元", UITool.GetHundredStr(data.tt.OriginallPrice));
            price.text =  string.Format("{0}元", UITool.GetHundredStr(data.tt.Price));
            discount.text = string.Format("{0}", Discount(data));
            RefreshTime();
        }

        void PlayAnimation(int state)
        {
            // States 1 to 3 drive both animators, the first with clip number state+3 and the
            // second with clip number state, so state 2 plays zuanshiping05 and zuanshiping02.
            if (state >= 1)
            {
                animator.CrossFade(string.Format("zuanshiping0{0}", state + 3), 0.1f);
                animator2.CrossFade(string.Format("zuanshiping0{0}", state), 0.1f);
            }
            else
            {
                // State 0 only resets the second animator to its idle clip from time 0 on layer 0;
                // the first keeps its current clip.
                animator2.CrossFade("zuanshiping_Idle", 0.1f, 0, 0);
            }
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        //界面销毁  记得清理变量
        protected override void OnDestroy()
        {
            // Unregisters the handler added in RegistUIEvent so the event stops calling Refresh on
            // this panel.
            Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.RefreshShopItem, Refresh);
        }
        
    }
}
