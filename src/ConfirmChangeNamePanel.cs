/*
 * Shows a pop-up asking the player to confirm a new name, then sends the change-name request and
 * handles the server's answer. OnInit looks up the close, no and yes images and the name text, and
 * binds their clicks. OnShow writes the proposed name into the text, and OnYesBtnClicked later
 * reads it back as the name to send. On error the response handler shows a tip. On success it sets
 * the CHANGE_NAME setting flag, hides the UIs with ids 621 and 536, and raises UpdateName with the
 * name the server returned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ConfirmChangeNamePanel : BaseUIPanel
    {
        private Image closedBtn;
        private Image noBtn;
        private Image yesBtn;
        private Text name;
        private GameWaittingPanel waittingPanel;
        private string str = "";

        protected sealed override void OnShow(object param = null)
        {
            base.OnShow(param);
            // param must be non-null because ToString is called on it directly; the text it yields
            // is what gets sent as the new name.
            name.text = param.ToString();
        }

        public sealed override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected sealed override void OnInit()
        {
            base.OnInit();
            closedBtn = GetUIComponentByPath<Image>("close");
            noBtn = GetUIComponentByPath<Image>("no");
            yesBtn = GetUIComponentByPath<Image>("yes");
            name = GetUIComponentByPath<Text>("nameBg/Text");
            waittingPanel = Make<GameWaittingPanel>("WaittingPanel");
            // Starts with the waiting panel out of its waiting state, passing an empty object
            // array.
            waittingPanel.LeaveWaitting(new GameObject[0]);
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            // The no button shares the close handler, so declining and closing behave the same.
            EventTriggerListener.BindClicked(noBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(yesBtn.gameObject, OnYesBtnClicked);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            name.text = string.Empty;
            mUIManager.HideUI(621, UICollection.EUIParentType.UICanvas);
        }

        private void OnYesBtnClicked(GameObject go)
        {
            // Reachability is checked before any request is built, so nothing is sent while
            // offline and the player only sees a tip.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGENAME_NO_NET_toString());
                return;
            }

            ChangeNameRequest request = new ChangeNameRequest(OnChangeNameRespond);
            // The request builds its own outgoing message; MessageData is cast to the change-name
            // message so that Name can be filled in before sending.
            PAccount.CTS_ChangeName_MSG sendMsg = (PAccount.CTS_ChangeName_MSG)request.baseMessage.MessageData;
            sendMsg.Name = name.text;
            MsgSender.Instance.Send(request, false);
        }

        private void OnChangeNameRespond(PAccount.STC_ChangeName_MSG msg, BackReason reason)
        {
            // A non-success reason means no usable reply arrived, so only a generic server tip is
            // shown and msg is never read.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_BAD_SERVER_toString());
            }
            else
            {
                // A non-zero ErrorCode is a server-side rejection; the panel stays open while the
                // tip is shown.
                if (msg.ErrorCode != 0)
                {
                    UITool.ShowErrorTip(msg.ErrorCode);
                    return;
                }
                Bag.Inst.SetSettingFlag(ESettingType.CHANGE_NAME, true);
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_SUCC_toString());
                mUIManager.HideUI(621, UICollection.EUIParentType.UICanvas);
                mUIManager.HideUI(536, UICollection.EUIParentType.UICanvas);
                // Broadcasts the server's NewName rather than the typed text, so listeners show
                // the name the server accepted.
                Singleton.Instance.TriggerHandler<string>(UIEventDefine.UpdateName, msg.NewName);
            }
        }
    }
}
