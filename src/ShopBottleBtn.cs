/*
 * Shows the bottle shop entry button and keeps its countdown current. Refresh pulls the bottle
 * data from ShopService and shows the button only when the ChuXuGuan activity is client-open and
 * data exists. It runs at init and on the RefreshShopBottleBtn event, which Dispose unregisters.
 * OnUpdate re-reads the remaining time each frame and updates the label about once a second, and
 * clicking opens the shop after a reachability check.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ShopBottleBtn : GameUIComponent
    {
        Text title;
        GameObject nameGO;
        GameObject btn;
        GameObject diamondGO;
        Animator animator;
        /// <summary>
        /// Read once in OnInit from the activity config.
        /// </summary>
        bool open = false;
        int state = 0;
        float remainingTime;
        float offT = 1;
        ShopItemData data;
        protected override void OnInit()
        {
            btn = GetGameObjectByPath("icon");
            animator = btn.GetComponent<Animator>();
            diamondGO = GetGameObjectByPath("icon/Diamond");
            nameGO = GetGameObjectByPath("name");
            EventTriggerListener.BindClickedNoButton(gameObject, ClickBtn);
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshShopBottleBtn, Refresh);
            title = GetUIComponentByPath<Text>("Text");
            open = ConfActivityShowOrClose.Get(ActivityConst.ChuXuGuan).clientOpen == 1;
            Refresh();
        }
        void Refresh()
        {
            data = SingletonBase<ShopService>.Instance.ShopBottleData();
            if (open && data != null)
            {
                gameObject.SetActive(true);
                remainingTime = data.GetRemainingTime();
                RefreshTime();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        void RefreshTime()
        {
            // The countdown label is written only while time remains and the stars are full.
            if (remainingTime > 0 && data.GetPercent() >= 1)
            {
                title.text = UITool.FormatTimeLeft((int)remainingTime, ":");
                Settate(1);
            }
            else
            {
                Settate(0);
            }
        }
        void Settate(int s)
        {
        }
        public override void OnUpdate(float delta)
        {
            var data = SingletonBase<ShopService>.Instance.ShopBottleData();
            if (data == null)
            {
                return;
            }
            if (data.timeStamp <= 0)
            {
                return;
            }
            remainingTime = data.GetRemainingTime();
            if (remainingTime > 0)
            {
                // offT counts down from 1 so RefreshTime runs about once per second rather than
                // every frame.
                offT -= delta;
                if (offT < 0)
                {
                    offT = 1;
                    RefreshTime();
                }
            }
            else if (remainingTime + delta > 0)
            {
                // Reached when the whole-second remaining time is not positive but adding this
                // frame's delta makes it positive, which for deltas below one second means it is
                // exactly 0; the button then hides if GetShopInfo(false) returns false.
                RefreshTime();
                //点到一半走完了，刷新下
                if (!SingletonBase<ShopService>.Instance.GetShopInfo(false))
                {
                    gameObject.SetActive(false);
                }
            }
        }
        void ClickBtn(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            SingletonBase<ShopService>.Instance.OpenShopPanelCheck();
        }
        public override void Dispose()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshShopBottleBtn, Refresh);
        }
    }
}
