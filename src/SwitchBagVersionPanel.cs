/*
 * Panel shown when the local bag version doesn't match the server's; its one button requests a
 * full resync. The click checks connectivity, clears MsgSender.sendSwitch and sends a
 * SynAllRequest. On success, the callback overwrites local data through the same Support methods
 * as the login path, saves, records the action sequence, hides this panel and raises a stamina
 * refresh event.
 */
using PAccount;
using P;
using UnityEngine.UI;
using GEngine.Net;
using UnityEngine;

namespace IxroLia
{
    public class SwitchBagVersionPanel : BaseUIPanel
    {
        private Text text;
        private Image btn;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            text = this.GetUIComponentByPath<Text>("Text");
            btn = this.GetUIComponentByPath<Image>("Button");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(btn.gameObject, new VoidDelegate(btnCliecked));
        }

        private void btnCliecked(GameObject go)
        {
            // Without a network, the tip is shown, nothing is sent, and the panel stays open.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.LOGIN_NO_NET_toString());
                return;
            }
           
            MsgSender.sendSwitch = false;        
            SendSynAllMsg();
        }

        protected override void OnShow(object param = null)
        {
            text.text = PackagedLanguage.BAG_VERSION_NOT_MATCH_RELOGIN_toString();
        }

        private void OnSynAllCallBack(STC_Get_All_Data_MSG replyMsg, BackReason reason)
        {
            // Any reason other than OnSuccess is ignored, so the panel remains visible for another
            // try.
            if (reason == BackReason.OnSuccess)
            {
                // Logs are cleared before items are rewritten, and deferred rows are saved before
                // MaxActionSeq is recorded, matching the login overwrite order.
                DBGameLogManager.Instance.ForceClear();
                Support.SynServerItems(replyMsg.BagItems);
                Support.SynServerTutorial(replyMsg.YinDao);
                Support.SysnServerLevelData(replyMsg.StageInfo);
                Bag.Inst.SetItemData(EItemType.FakeDiamond, (int)(replyMsg.Diamond), true);
                Bag.Inst.SaveWaitListNow();
                DBGameLogManager.Instance.OnServerSeq(replyMsg.MaxActionSeq);
                mUIManager.HideUI((short)UIConst.StagePanelId.SwitchBagVersionPanel);
                Singleton.Instance.TriggerHandler(UIEventDefine.BodyStrengthRefresh);
            }
        }

        private void SendSynAllMsg()
        {
            var req = new SynAllRequest(OnSynAllCallBack);
            var msg = (CTS_Get_All_Data_MSG)(req.baseMessage.MessageData);
            // NoUse is set to 1 before the request is handed to the sender.
            msg.NoUse = 1;
            SingletonBase<NetSender>.Instance.Send(req);
        }
    }
}
