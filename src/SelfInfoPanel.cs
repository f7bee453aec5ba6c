/*------------------------------
 * 个人资料界面
 -------------------------------*/

using UnityEngine;
using UnityEngine.UI;
using System;

namespace IxroLia
{
    public class SelfInfoPanel : BaseUIPanel
    {
        private Image closedBtn;
        private Text nameTxt;
        private Image changeNameBtn;
        private Text accIdTxt;
        private Text verTxt;
        private ChangeNameData data;
        private int channleId;
        public Image shareBtn;

        /// <summary>
        /// Offset added to the numeric user id for the displayed account id: 1 &lt;&lt; 27 =
        /// 134217728.
        /// </summary>
        private int startId = 1 << 27;

        protected override void OnInit()
        {
            InitLayout();
        }

        protected void InitLayout()
        {
            closedBtn = GetUIComponentByPath<Image>("closedBtn");
            shareBtn = GetUIComponentByPath<Image>("shareBtn");
            nameTxt = GetUIComponentByPath<Text>("bg/nameBg/name");
            changeNameBtn = GetUIComponentByPath<Image>("bg/nameBg/btn");
            accIdTxt = GetUIComponentByPath<Text>("bg/accIdTxt");
            verTxt = GetUIComponentByPath<Text>("bg/verTxt");
            data = new ChangeNameData();
            

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(changeNameBtn.gameObject, OnChangeNameBtnClicked);
            EventTriggerListener.BindClicked(shareBtn.gameObject, OnShareBtnClicked);

            // Keeps the shown name in step with UpdateName events while the panel exists; the
            // handler is removed in OnDestroy.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.UpdateName, OnUpdateEvent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.UpdateName, OnUpdateEvent);
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow(param);
            nameTxt.text = Bag.Inst.GetItemData(EItemType.UserName);
            verTxt.text = "无";
            accIdTxt.text = "无";
            if (verTxt != null)
            {
                verTxt.text = SDKUtil.cliVersion;
            }

            DBUser dbUser = DBCache.Inst.user;
            if (accIdTxt != null)
            {
                // The account id is built only when the user has a non-empty GameId; otherwise the
                // placeholder set above stays.
                if (dbUser.GameId != null && !dbUser.GameId.Equals(""))
                {
                    // Example: UserId "42" gives 134217770, and the shown text is the channel id
                    // of channel 1 followed by that number. int.Parse throws if UserId is not a
                    // decimal integer.
                    int userId = startId + int.Parse(dbUser.UserId);
                    string usrIdStr = ConfChannel.Get(1).channelId + userId;
                    accIdTxt.text = usrIdStr;
                    DBCache.Inst.userMsg = ConfChannel.Get(1).channelId + userId;
                }
            }
            ShareData shareData = ActivityManager.Instance.GetData<ShareData>();
            // The share button is visible only when share data exists and allows sharing role
            // info.
            shareBtn.gameObject.SetActive(shareData != null && shareData.OpenShareRoleInfo());
        }

        private void OnUpdateEvent(string name)
        {
            nameTxt.text = name;
        }

        public void OnChangeNameBtnClicked(GameObject go)
        {
            // Without a network connection the cost request is not sent, and a tip explains why.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGENAME_NO_NET_toString());
                return;
            }
			ChangeNameCostRequest request = new ChangeNameCostRequest(OnChangeNameCostRespond);
			PAccount.CTS_ChangeName_Cost_MSG msg = (PAccount.CTS_ChangeName_Cost_MSG)request.baseMessage.MessageData;
			msg.Notnull = (int)PAccount.CTS_ChangeName_Cost_MSG.ItemType.requestFlag;
			MsgSender.Instance.Send((ProtocolRequest)request, false);
        }

        private void OnChangeNameCostRespond(PAccount.STC_ChangeName_Cost_MSG msg, BackReason reason)
        {
            // Transport failures and server error codes are reported separately; only a successful
            // reply with ErrorCode 0 opens the rename panel.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_BAD_SERVER_toString());
                return;
            }
	        if (msg.ErrorCode != 0)
	        {
	            UITool.ShowErrorTip(msg.ErrorCode);
	            return;
	        }
	        // The same ChangeNameData instance is refilled on each reply and passed to
	        // ChangeNamePanel, carrying the server's rename count and diamond cost with the
	        // current user id and name.
	        data.timeCount = msg.NameChangeTimes;
	        data.diamondCost = msg.DiamondCost;
	        data.userid = int.Parse(DBCache.Inst.user.UserId);
	        data.oldName = Bag.Inst.GetItemData(EItemType.UserName);
	        mUIManager.ShowUI((short)UIConst.StagePanelId.ChangeNamePanel, data, UICollection.EUIParentType.MainUI);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // Hides by this panel's own UIId rather than a fixed panel id.
            mUIManager.HideUI(UIId, UICollection.EUIParentType.UICanvas);
        }

        private void OnShareBtnClicked(GameObject go)
        {
            mUIManager.ShowUI((short)UIConst.StagePanelId.ShareRoleInfoPanel, EShareType.RoleInfoPanel, UICollection.EUIParentType.MainUI);
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
    }

    /// <summary>
    /// Arguments handed to ChangeNamePanel: user id, the server's rename count, diamond cost and
    /// the current name.
    /// </summary>
    public class ChangeNameData
    {
        public int userid = 0;
        public int timeCount = 0;
        public int diamondCost = 0;
        public string oldName = string.Empty;
    }
}
