/*
 * Shows one pending gift of life from another player, with a button to claim it. A click first
 * checks for active infinite life or a full life count, then sends a confirm request with this
 * entry's key. The reply deletes keys the server rejected, grants lives for accepted keys and
 * raises the LiveGet event. GuildLiveData separately copies a user id and name from a server help
 * record.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

public class GuildLiveData
{
    public string userId;
    public string name;
    /// <summary>
    /// The constructor does not set this, so it stays 0.
    /// </summary>
    public long timeRecord;

    public GuildLiveData(PUnion.HelpInfo serverStruct)
    {
        this.userId = serverStruct.UserId;
        this.name = serverStruct.Name;
    }
}

namespace IxroLia
{
    public class GuildLiveRecord : GameUIComponent
    {
        private Text name;
        private Button getBtn;
        private DBNoChargeLive liveData;

        protected override void OnInit()
        {
            base.OnInit();
            name = GetUIComponentByPath<Text>("nameTxt");
            getBtn = GetUIComponentByPath<Button>("getBtn");

            EventTriggerListener.BindClicked(getBtn.gameObject, OnGetBtnClicked);
        }

        public void Refresh(DBNoChargeLive data)
        {
            liveData = data;
            name.text = data.Name;
        }

        private void OnGetBtnClicked(GameObject go)
        {
            if (LifeHelper.Instance.GetInfiniteLeftSeconds() > 0)
            { // 无限生命激活
                SimpleTipPanel.Show(PackagedErrorCode.HAD_INFINITE_LIVE_toString());
                return;
            }
            int curLife = Bag.Inst.GetItemCount(EItemType.Life);
            // Compared with the initial life value; for example, holding 5 lives with an initial
            // value of 5 refuses the claim.
            if (curLife >= PackagedParam.LifeInitValue())
            {
                SimpleTipPanel.Show(PackagedErrorCode.LIVE_FULL_toString());
                return;
            }

            var req = new LiveConfirmRequest(OnConfirmCallback);
            var reqData = (PUnion.CTS_UserLive_Confirm_MSG)req.baseMessage.MessageData;
            // Only this row's key is added, although Keys is a list.
            reqData.Keys.Add(liveData.Key);
            NetSender.Instance.Send(req);
        }

        private void OnConfirmCallback(PUnion.STC_UserLive_Confirm_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            switch (msg.ErrorCode)
            {
                // Codes 0 and 1210 are handled alike; a reply may hold both rejected keys in
                // ErrorKeys and accepted ones in Keys.
                case 0:
                case 1210:
                    if (msg.ErrorKeys.Count>0)
                    {
                        foreach (var key in msg.ErrorKeys)
                        {
                            // Rejected entries are removed from the local store before the tip and
                            // UI 637 are shown.
                            DBNoChargeLiveMgr.Inst.Delete(key);
                        }
                        SimpleTipPanel.Show(PackagedErrorCode.USER_LIFE_NOT_EXISTS_toString());
                        StageManager.getInstance().CurrentStage.UIManager.ShowUI(637, null, UICollection.EUIParentType.UICanvas);
                    }
                    if (msg.Keys.Count>0)
                    {
                        LifeHelper.Instance.GetLifes(msg.Keys);
                    }
                    
                    // Raised for both handled codes, even when no key was accepted.
                    Singleton.Instance.TriggerHandler(UIEventDefine.LiveGet);
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }
    }
}
