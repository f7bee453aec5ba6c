/*
 * Popup shop window that builds one entry per shop item from ShopService on init and shows or
 * hides each one by display type and buyability. InitLayout finds the scroll content, the top grid
 * and two hidden template objects. InitList then clones a template for each item or reuses the
 * prebuilt Bottle entry. A "more" entry toggles between showing only ShowType 1 items and showing
 * every buyable one. A RefreshShopItem event redraws matching entries. While shown, the panel
 * moves the main panel's diamond bar onto itself, and it restores the bar on hide.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ShopPanel : BaseUIPanel {
        private ContentSizeFitter _sizeFitter;
        private GridLayoutGroup _layoutGroup;
        private Transform content;
        private Transform topGrid;
        private GameObject shopItemBigPrefab;
        private GameObject shopItemSmallPrefab;
        private ShopItemMore moreItem;
        private ShopItemZSG zsgItem;
        private List<ShopItemBase> itemList;
        private bool moreState;

        public ShopPanel ()
        {
        }

        protected override void OnInit (){
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout() {
            content = this.GetGameObjectByPath("root/Scroll View/Viewport/Content").transform;
            topGrid = this.GetGameObjectByPath("root/Scroll View/Viewport/Content/TopGrid").transform;
            _layoutGroup = topGrid.GetComponent<GridLayoutGroup>();
            _sizeFitter = topGrid.GetComponent<ContentSizeFitter>();
            Image closeBtn = GetUIComponentByPath<Image>("root/btnClose");
            EventTriggerListener.BindClicked(closeBtn.gameObject, ClickCloseBtn);
            shopItemBigPrefab = GetGameObjectByPath("root/Scroll View/Viewport/Content/TopGrid/ShopItemBig");
            // Both templates stay inactive; only the clones made from them by
            // UITool.CreateAndSetParent are shown.
            shopItemBigPrefab.SetActive(false);
            shopItemSmallPrefab = GetGameObjectByPath("root/Scroll View/Viewport/Content/ShopItemSmall");
            shopItemSmallPrefab.SetActive(false);

            moreItem = Make<ShopItemMore>(GetGameObjectByPath("root/ShopItemMore"));
            EventTriggerListener.BindClicked(moreItem.gameObject, ClickMore);

            // This single prebuilt entry stays hidden unless InitList attaches a Bottle item to
            // it.
            zsgItem = Make<ShopItemZSG>(GetGameObjectByPath("root/Scroll View/Viewport/Content/TopGrid/ShopItemZSG"));
            zsgItem.gameObject.SetActive(false);
            InitList();
        }

        private void ClickMore(GameObject go) {
            moreState = !moreState;
            RefreshList(moreState);
        }

        /// <summary>
        /// Runs once from OnInit. If the service has no list yet, itemList stays null and
        /// RefreshList leaves the entries alone.
        /// </summary>
        private void InitList() {
            List<ShopItemData> itemDataList = ShopService.Instance.GetShopDataList();
            if (itemDataList != null) {
                itemList = new List<ShopItemBase>();
                for (int i = 0; i < itemDataList.Count; i ++) {
                    // ShowType 0 items never get an entry. Type picks the parent: AdFreeDay items
                    // go under content as small entries, Bottle reuses zsgItem, and every other
                    // type goes into topGrid as a big entry.
                    if (itemDataList[i].tt.ShowType == 0) {
                        continue;
                    }
                    GameObject go;
                    ShopItemBase shopItem;
                    if (itemDataList[i].tt.Type == (int)ShopItemType.AdFreeDay) {
                        go = UITool.CreateAndSetParent(shopItemSmallPrefab, content);
                        shopItem = this.Make<ShopItemSmall>(go);
                    }
                    else if (itemDataList[i].tt.Type == (int)ShopItemType.Bottle) {
                        go = zsgItem.gameObject;
                        shopItem = zsgItem;
                    }
                    else {
                        go = UITool.CreateAndSetParent(shopItemBigPrefab, topGrid);
                        shopItem = this.Make<ShopItemBig>(go);
                    }
                    // Initially only ShowType 1 items that can still be bought are visible.
                    go.SetActive(itemDataList[i].tt.ShowType == 1 && itemDataList[i].CanBuy());
                    shopItem.SetData(itemDataList[i]);
                    itemList.Add(shopItem);
                }
                // Index 99 moves the "more" entry toward the end of its parent's children, which
                // in Unity UI draws it over earlier siblings.
                moreItem.gameObject.transform.SetSiblingIndex(99);
            }
        }

        /// <summary>
        /// Buyable items show when showAll is true or their ShowType is 1, and items that can no
        /// longer be bought are always hidden. For example, a buyable ShowType 2 item appears only
        /// after "more" is clicked.
        /// </summary>
        private void RefreshList(bool showAll) {
            if (itemList != null) {
                for (int i = 0; i < itemList.Count; i ++) {
                    if (itemList[i].data.CanBuy()) {
                        itemList[i].gameObject.SetActive(showAll || itemList[i].data.tt.ShowType == 1);
                    }
                    else {
                        itemList[i].gameObject.SetActive(false);
                    }
                }
                ReLayout();
            }
            // The "more" entry stays visible only in the collapsed view.
            moreItem.gameObject.SetActive(!moreState && !showAll);
        }

        /// <summary>
        /// Forces the grid and its size fitter to recompute now, so the content height matches the
        /// entries just toggled.
        /// </summary>
        private void ReLayout() {
            _layoutGroup.CalculateLayoutInputHorizontal();
            _layoutGroup.CalculateLayoutInputVertical();
            _sizeFitter.SetLayoutVertical();
        }

        private void ClickCloseBtn(GameObject go) {
            mUIManager.HideUI(mUIId);
        }

        protected void RegistUIEvent() {
            Singleton.Instance.AddClientHandler<int>(UIEventDefine.RefreshShopItem, RefreshShopItem);
        }

        /// <summary>
        /// Every entry whose current tt has this id is redrawn, not just the first one found.
        /// </summary>
        private void RefreshShopItem(int id) {
            for (int i = itemList.Count - 1; i > -1; i--) {
                if (itemList[i].data.tt.Id == id) {
                    itemList[i].Refresh();
                }
            }
            ReLayout();
        }

        /// <summary>
        /// Reopening always starts collapsed and scrolled to the top; OnHide clears moreState to
        /// match.
        /// </summary>
        protected override void OnShow (object param = null){
            Singleton.Instance.TriggerHandler(UIEventDefine.OpenShopPanel);
            RefreshList(false);
            content.transform.localPosition = Vector3.zero;
            PluginUser.getInstance().PrePareSyncIncompleteOrders();
            // The cast expects the MainPanel to be registered. The diamond bar is handed this
            // panel's root twice and the top diamond button is hidden; OnHide undoes each step
            // with the matching reset call.
            MainPanel mainP = (MainPanel)mUIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel);
            TopBasicPanel topPanel = mainP.topBasicPanel;
            topPanel.SetDiamondTransform(mRoot.transform);
            topPanel.RaiseTopDiamondPart(mRoot.transform);
            topPanel.topDiamondBtn.gameObject.SetActive(false);
        }

        protected override void OnHide (){
            moreState = false;
            MainPanel mainP = (MainPanel)mUIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel);
            TopBasicPanel topPanel = mainP.topBasicPanel;
            topPanel.ReSetDiamondTransform();
            topPanel.ResetTopDiamondPart();
            topPanel.topDiamondBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Removes the handler added in RegistUIEvent, so the singleton stops calling into a
        /// destroyed panel.
        /// </summary>
        protected override void OnDestroy() {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.RefreshShopItem, RefreshShopItem);
        }
        
        /// <summary>
        /// 获取UI类型
        /// </summary>
        /// <returns>The type.</returns>
        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

    }
}
