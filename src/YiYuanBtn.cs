/*
 * Main-screen button for the discounted shop item returned by ShopService.YiYuanData. Refresh sets
 * its visibility at init and again on every RefreshYiYuanBtn event. Clicking opens YiYuanPanel
 * under the main UI. Dispose removes the event handler before the base cleanup.
 */
using UnityEngine;
using IxroLia;
using IxroLia.UIComponent;
using UnityEngine.UI;

public class YiYuanBtn : GameUIComponent
{
    /// <summary>
    /// The row id read from ConfActivityShowOrClose for the clientOpen switch.
    /// </summary>
    private const int DATA_ID = 20;

    private GameObject btn;

    protected override void OnInit()
    {
        btn = GetGameObjectByPath("icon");
        EventTriggerListener.BindClickedNoButton(gameObject, ClickBtn);
        Singleton.Instance.AddClientHandler(UIEventDefine.RefreshYiYuanBtn,Refresh);
        Refresh();
    }

    public override void Dispose()
    {
        Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshYiYuanBtn, Refresh);
        base.Dispose();
    }

    private void Refresh()
    {
        ShopItemData yiyuanData = ShopService.Instance.YiYuanData();

        // The button is visible only if every test passes: the network is reachable, the item data
        // exists and can be bought, the config row has clientOpen == 1, and the Level item count
        // is at least YI_YUAN_GOU_OPEN_LEVEL. For example, with an open level of 5, a player at
        // level 4 keeps the button hidden.
        gameObject.SetActive(
            NetworkState.IsNetReachable()
            && yiyuanData != null
            && yiyuanData.CanBuy()
            && ConfActivityShowOrClose.Get(DATA_ID).clientOpen == 1
            && !(Bag.Inst.GetItemCount(EItemType.Level) < PackagedParam.YI_YUAN_GOU_OPEN_LEVEL())
        );
    }

    private void ClickBtn(GameObject go)
    {
        if(!NetworkState.IsNetReachable())
        {
            // The panel is never opened offline. Instead a server-error tip is shown and the click
            // ends there.
            SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
            return;
        }
        StageManager.getInstance()
                .GetCurrentStage()
                .UIManager.ShowUI((short)UIConst.StagePanelId.YiYuanPanel, null, UICollection.EUIParentType.MainUI);
    }
}
