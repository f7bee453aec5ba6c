/*
 * Debug login panel that reads an account and password, clears the cached user, and sends a
 * super-login request. The callback does not act on the result itself: it rebroadcasts it as an
 * OnGMSuperLogin UI event.
 */
using UnityEngine;
using DG.Tweening;
using PAccount;
using UnityEngine.UI;


namespace IxroLia
{
    public class GMSuperLoginPanel : BaseUIPanel
    {
        private InputField m_AccountIF;
        private InputField m_PasswordIF;
        private Button m_ConfirmBtn;
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        private void InitLayout()
        {
            m_AccountIF = GetUIComponentByPath<InputField>("account/InputField");
            m_PasswordIF = GetUIComponentByPath<InputField>("password/InputField");
            m_ConfirmBtn = GetUIComponentByPath<Button>("Button");
        }

        private void RegistUIEvent()
        {
            m_ConfirmBtn.onClick.AddListener(OnLogin);
        }

        private void OnLogin()
        {
            // Each empty field shows its own tip, and nothing is cleared or sent.
            if (m_AccountIF.text == "")
            {
                SimpleTipPanel.Show("用户名为空!");
                return;
            }
            if (m_PasswordIF.text == "")
            {
                SimpleTipPanel.Show("密码为空!");
                return;
            }
            // The cached user data is cleared before the request is sent.
            DBCache.Inst.user.Clear();
            SendLogin(m_AccountIF.text, m_PasswordIF.text);
        }

        public void SendLogin(string account,string password)
        {
            var accountSuperLoginRequest = new AccountSuperLoginRequest(OnSuperLoginCallback);
            var msg = (PAccount.CTS_AccountSuperLogin_MSG)accountSuperLoginRequest.baseMessage.MessageData;
            msg.UserId = account;
            msg.Password = password;
            MsgSender.Instance.Send(accountSuperLoginRequest, true);
        }

        void OnSuperLoginCallback(STC_AccountLogin_MSG msg, int errorCode)
        {
            // The int error code is cast straight to BackReason, so listeners receive it in that
            // form.
            Singleton.Instance.TriggerHandler<STC_AccountLogin_MSG, BackReason>(UIEventDefine.OnGMSuperLogin, msg, (BackReason)errorCode);
        }
    }
}
