/*
 * Runs a pop-up for renaming the player. OnShow reads a ChangeNameData parameter and shows either
 * a plain tip or the diamond cost. The input field strips unwanted characters on every edit. The
 * OK button validates the name before sending a ChangeNameRequest. The reply callback either shows
 * an error or applies the rename locally: it bumps the change counter, logs the change, stores the
 * new name, deducts the diamond cost and broadcasts UpdateName.
 */
using System;
using System.Text.RegularExpressions;
using DG.Tweening;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ChangeNamePanel:BaseUIPanel
    {
        private Image okBtn;
        private Image closeBtn;
        private InputField nameInput;
        private Text tips;
        private ChangeNameData data;
        private RectTransform buy;
        private Text diamondCount;
        protected override void OnShow(object param)
        {
            base.OnShow(param);
            // param must be a non-null ChangeNameData, because the cast below replaces data
            // whatever this check did and diamondCost is read straight away.
            if (data == null)
            {
                data = new ChangeNameData();
            }

            data = (ChangeNameData) param;
            // A positive cost shows the buy row with the amount; zero or a negative cost shows the
            // tips text instead.
            if (data.diamondCost > 0)
            {
                tips.gameObject.SetActive(false);
                buy.gameObject.SetActive(true);
                diamondCount.text = data.diamondCost.ToString();
            }
            else
            {
                tips.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
            }
        }

        protected override void OnInit()
        {
            InitLayout();
        }

        protected void InitLayout()
        {
            okBtn = GetUIComponentByPath<Image>("okBtn");
            closeBtn = GetUIComponentByPath<Image>("closeBtn");
            nameInput = GetUIComponentByPath<InputField>("input");
            nameInput.text = string.Empty;
            tips = GetUIComponentByPath<Text>("tips");
            buy = GetUIComponentByPath<RectTransform>("buy");
            diamondCount = GetUIComponentByPath<Text>("buy/diamond/count");
            EventTriggerListener.BindClicked(okBtn.gameObject, OnOkBtnClicked);
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseBtnClicked);
            nameInput.onValueChanged.AddListener(OnChangename);
        }

        /// <summary>
        /// The filters run in order: UTF-16 surrogate code units (characters outside the Basic
        /// Multilingual Plane, such as most emoji), then the U+2702 to U+27B0 dingbat range, then
        /// all whitespace. For example, "a b✂c" becomes "abc". If assigning text raises
        /// onValueChanged again, the already filtered text passes through unchanged.
        /// </summary>
        public void OnChangename(string val)
        {
            val = Regex.Replace(val, @"\p{Cs}", "");
            val = Regex.Replace(val, @"[\u2702-\u27B0]", "");
            val = Regex.Replace(val, @"\s", "");
            nameInput.text = val;
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void OnCloseBtnClicked(GameObject go)
        {
            nameInput.text = string.Empty;
            mUIManager.HideUI(536, UICollection.EUIParentType.UICanvas);
        }

        /// <summary>
        /// The checks run in order: network reachable, non-empty after Trim, and a length of 2 to 6
        /// UTF-16 units. For example, "abc" passes and "a" gets the limit tip; only a name that
        /// passes all three is sent.
        /// </summary>
        private void OnOkBtnClicked(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGENAME_NO_NET_toString());
                return;
            }

            var changeName = nameInput.text.Trim();
            if (string.IsNullOrEmpty(changeName))
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_NULL_toString());
                return;
            }

            if (changeName.Length < 2 || changeName.Length > 6)
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_LIMIT_toString());
                return;
            }

            ChangeNameRequest request = new ChangeNameRequest(OnChangeNameRespond);
            // The request constructor already created the outgoing message, so it is cast and
            // filled here rather than built anew; data.timeCount goes out as NameChangeTimes.
            var msg = request.baseMessage.MessageData as PAccount.CTS_ChangeName_MSG;
            msg.Name = changeName;
            msg.NameChangeTimes = data.timeCount;
            MsgSender.Instance.Send(request, false);
        }

        private void OnChangeNameRespond(PAccount.STC_ChangeName_MSG msg, BackReason reason)
        {
            // Any non-success reason shows a generic server tip and stops here, without reading
            // msg, which can be null on failure.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_BAD_SERVER_toString());
                return;
            }

            // A nonzero ErrorCode means the server refused the name, and the tip comes from that
            // code; nothing local changes.
            if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
            }
            else
            {
                SimpleTipPanel.Show(PackagedErrorCode.CHANGE_NAME_SUCC_toString());
                Bag.Inst.SetSettingFlag(ESettingType.CHANGE_NAME, true);
                // The counter is raised only after server success, so the next request from this
                // panel sends the updated count.
                data.timeCount++;
                SDKLogUtil.getInstance().LogChangeName(data.userid, data.oldName, msg.NewName, data.diamondCost);
                Bag.Inst.SetItemData(EItemType.UserName, msg.NewName, true, true);
                int oldCount = Bag.Inst.GetItemCount(EItemType.FakeDiamond);
                // diamondCost is deducted locally only once the server has confirmed the rename.
                Bag.Inst.ReduceItemCount(EItemType.FakeDiamond, data.diamondCost, "ChangeName");
                nameInput.text = string.Empty;
                mUIManager.HideUI(536, UICollection.EUIParentType.UICanvas);
                Singleton.Instance.TriggerHandler(UIEventDefine.UpdateName, msg.NewName);
            }
        }

        protected override void OnDestroy()
        {
            // Detaches the input listener that InitLayout added, before base teardown.
            nameInput.onValueChanged.RemoveListener(OnChangename);
            base.OnDestroy();
        }
    }
}
