/*
 * Popup for the discounted shop item. At init it caches the item's data from ShopService, fills in
 * the price and discount text, and clones one icon per item. The buy button sends RequestBuy if
 * the item can still be bought. When a RefreshShopItem event carries this item's id, the panel
 * hides itself. The handler is registered at init and removed in OnDestroy.
 */
using UnityEngine;
using IxroLia;
using UnityEngine.UI;

public class YiYuanPanel : BaseUIPanel

{
    /// <summary>
    /// 购买按钮
    /// </summary>
    private GameObject buyBtn;
    /// <summary>
    /// item上的图标
    /// </summary>
    private GameObject itemPrefab;
    /// <summary>
    /// 道具存放区域
    /// </summary>
    private GameObject grid;
    /// <summary>
    /// item数据打包
    /// </summary>
    private ShopItemData data;

    private Text oriPrice;

    private Text discount;

    protected override void OnInit()
    {
        InitLayout();
        RegistUIEvent();
    }

    protected void InitLayout()
    {
        grid = GetGameObjectByPath("root/Grid");
        itemPrefab = GetGameObjectByPath("root/Grid/ItemPrefab");
        // The template row stays hidden, and each clone is activated after it is created.
        itemPrefab.SetActive(false);

        buyBtn = GetGameObjectByPath("root/buyBtn");
        EventTriggerListener.BindClicked(buyBtn.gameObject, ClickBuyBtn);

        Image close = GetUIComponentByPath<Image>("root/btnClose");
        EventTriggerListener.BindClicked(close.gameObject, ClickCloseBtn);

        // The data is read once at init, so later changes in ShopService are not reflected in this
        // panel instance.
        data = ShopService.Instance.YiYuanData();

        oriPrice = GetUIComponentByPath<Text>("root/buyBtn/price");
        discount = GetUIComponentByPath<Text>("root/buyBtn/discount/Text");
        RefreshView();
    }

    private void ClickBuyBtn(GameObject go)
    {
        // CanBuy is checked again at click time because the item may have become unavailable after
        // the panel opened.
        if (data != null && data.CanBuy())
        {
            data.RequestBuy();
        }
    }

    private void ClickCloseBtn(GameObject go)
    {
        mUIManager.HideUI(mUIId);
    }

    protected void RegistUIEvent()
    {
        Singleton.Instance.AddClientHandler<int>(UIEventDefine.RefreshShopItem, Refresh);
    }

    private void Refresh(int id)
    {
        // Any RefreshShopItem event for this item's id closes the panel. Events for other ids are
        // ignored.
        if (data != null && data.tt.Id == id)
        {
            mUIManager.HideUI(mUIId);
        }
    }

    private void RefreshView()
    {
        if (data == null) return;

        oriPrice.text = string.Format("{0}元", UITool.GetHundredStr(data.tt.OriginallPrice));
        // The discount badge's parent object is shown only when Discount is above 0.
        discount.transform.parent.gameObject.SetActive(data.tt.Discount > 0);
        // Discount is shown in tenths. For example, 85 gives 85 % 10 = 5, so it shows "8.5" with
        // one decimal, and 80 shows "8".
        if (data.tt.Discount % 10 > 0)
            discount.text = string.Format("{0:N1}", (data.tt.Discount/10f));
        else
            discount.text = string.Format("{0}", (data.tt.Discount / 10));

        // ItemIds and ItemCounts are read in parallel by index i.
        for (int i = 0; i < data.tt.ItemIds.Count; i++)
        {
            ConfItem item = ConfItem.Get(data.tt.ItemIds[i]);
            if (item == null) continue;
            // Ids with no config entry, and items whose originalId is Key, get no icon.
            if (item.originalId == (int)EItemType.Key) continue;

            // RefreshView runs only from InitLayout, so icons are created once per panel instance
            // and are not cleared first.
            GameObject go = UITool.CreateAndSetParent(itemPrefab,grid.transform);
            go.SetActive(true);
            ShopItemItem comp = Make<ShopItemItem>(go);
            comp.SetData(item, data.tt.ItemCounts[i]);
        }
    }

    public override UIConst.UIType GetUIType()
    {
        return UIConst.UIType.PopUp;
    }

    protected override void OnDestroy()
    {
        // This removes the handler added in RegistUIEvent, so a destroyed panel no longer receives
        // RefreshShopItem.
        Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.RefreshShopItem, Refresh);
    }

    protected override void OnShow(object param = null)
    {
        base.OnShow(param);
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
