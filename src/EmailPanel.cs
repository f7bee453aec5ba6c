/*
 * Builds a pop-up with two tabs: a mail list (EmailPart) and a life tab (LifePart). EmailRecord is
 * one mail row. Tab buttons toggle the part objects and their toggle markers. Red points follow
 * the static flags flagReadMail and flagReadLife, whose static setters raise MailRedPoint_2 or
 * LifeRefreshRed_2 so that a panel listening for them rechecks its dots. EmailPart requests the
 * list from EmailUtil and redraws when the MailUpdateList event arrives, and rows open, expire or
 * claim a mail through EmailUtil requests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class EmailPanel : BaseUIPanel
    {
        public const int MailPanelShow = 1;
        public const int MailAutoRefresh = 2;

        // 哪些页面是第一次打开
        public static bool flagReadLife = false;
        public static bool flagReadMail = false;


        Image closeBtn;
        EmailPart emailPart;
        public LifePart lifePart;
        Image emailBtn, emailRedPoint, emailRedPoint2, lifeRedPoint;
        Image lifeBtn;
        GameObject mailToggle;
        GameObject lifeToggle;
        protected override void OnInit()
        {
            base.OnInit();
            GetComps();
            RegistEvents();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        void GetComps()
        {
            emailBtn = GetUIComponentByPath<Image>("frame/mailBtn");
            mailToggle = GetGameObjectByPath("frame/mailBtn/mailToggle");
            mailToggle.SetActive(false);
            emailRedPoint = GetUIComponentByPath<Image>("frame/mailBtn/redPoint");
            emailRedPoint2 = GetUIComponentByPath<Image>("mailPart/have/getAllBtn/redPoint");
            emailRedPoint.gameObject.SetActive(false);

            lifeBtn = GetUIComponentByPath<Image>("frame/lifeBtn");
            lifeToggle = GetGameObjectByPath("frame/lifeBtn/lifeToggle");
            lifeToggle.SetActive(false);
            lifeRedPoint = GetUIComponentByPath<Image>("frame/lifeBtn/redPoint");
            lifeRedPoint.gameObject.SetActive(false);

            // Both parts run Show at init, so the mail list request goes out as soon as the panel
            // is built. Only the mail part starts visible.
            GameObject emailGo = GetGameObjectByPath("mailPart");
            emailPart = Make<EmailPart>(emailGo);
            emailPart.Show();
            emailPart.gameObject.SetActive(true);

            GameObject lifeGo = GetGameObjectByPath("lifePart");
            lifePart = Make<LifePart>(lifeGo);
            lifePart.Show();
            lifePart.gameObject.SetActive(false);

            closeBtn = GetUIComponentByPath<Image>("closeBtn");
            
        }
        void RegistEvents()
        {
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseClick);
            EventTriggerListener.BindClicked(emailBtn.gameObject, OnEmailBtnClicked);
            EventTriggerListener.BindClicked(lifeBtn.gameObject, OnLifeBtnClicked);
            Singleton.Instance.AddClientHandler(UIEventDefine.LifeRefreshRed_2, CheckLifeRedPoint);
            Singleton.Instance.AddClientHandler(UIEventDefine.MailRedPoint_2, CheckdMailRedPoint);
        }
        /// <summary>
        /// Opening always lands on the mail tab. The click handler ignores its GameObject argument,
        /// so null is passed.
        /// </summary>
        protected override void OnShow(object param)
        {
            OnEmailBtnClicked(null);
        }
        void OnCloseClick(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }
        void OnEmailBtnClicked(GameObject go)
        {
            // Each switch back to the mail tab sends a fresh list request with 1 as its type.
            emailPart.Show();
            UITool.SetGoActive(true, emailPart.gameObject, mailToggle);
            UITool.SetGoActive(false, lifePart.gameObject, lifeToggle);
            CheckdMailRedPoint(); 
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint);
        }
        void OnLifeBtnClicked(GameObject go)
        {
            lifePart.Show();
            // Opening the life tab marks it as read, which hides its red point. The mail tab does
            // not touch flagReadMail.
            SetFlagReadLife(true);
            UITool.SetGoActive(true, lifePart.gameObject, lifeToggle);
            UITool.SetGoActive(false, emailPart.gameObject, mailToggle);
            CheckLifeRedPoint();
            Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Each part removes its own event handler in its OnDestroy, so those are called here
            // along with the panel's.
            emailPart.OnDestroy();
            lifePart.OnDestroy();
            Singleton.Instance.RemoveClientHandler(UIEventDefine.LifeRefreshRed_2, CheckLifeRedPoint);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.MailRedPoint_2, CheckdMailRedPoint);
        }
        public void CheckLifeRedPoint()
        {
            lifeRedPoint.gameObject.SetActive(!flagReadLife);
        }
        public void CheckdMailRedPoint()
        {
            emailRedPoint.gameObject.SetActive(!flagReadMail);
            emailRedPoint2.gameObject.SetActive(!flagReadMail);
        }
        /// <summary>
        /// Once flagReadMail is true, further calls are ignored until ReSetFlagReadMail clears it.
        /// While it is false, every call, even one passing false, raises MailRedPoint_2.
        /// </summary>
        public static void SetFlagReadMail(bool value)
        {
            if (flagReadMail) { return; }
            flagReadMail = value;
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint_2);
        }
        public static void ReSetFlagReadMail()
        {
            flagReadMail = false;
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint_2);
        }
        /// <summary>
        /// Same latch as SetFlagReadMail, applied to the life tab and LifeRefreshRed_2.
        /// </summary>
        public static void SetFlagReadLife(bool value)
        {
            if (flagReadLife) { return; }
            flagReadLife = value;
            Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed_2);
        }
        public static void ReSetFlagReadLife()
        {
            flagReadLife = false;
            Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed_2);
        }
    }
    /// <summary>
    /// Mail list tab: switches between an empty view and a recycled scroll list driven by
    /// NewExScrollView and EmailUtil.mailList.
    /// </summary>
    public class EmailPart : UIComponent.GameUIComponent
    {

        GameObject noHave;
        GameObject have;

        RectTransform content;
        NewExScrollView loopScrollTool;
        Image getAllBtn;
        const float PREFAB_HEIGHT = 138;
        const float SPACING = 0;
        const int PREFAB_COUNT = 6;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            noHave =GetGameObjectByPath("noHave");
            have =GetGameObjectByPath("have");
            getAllBtn =GetUIComponentByPath<Image>("have/getAllBtn");
            content =GetUIComponentByPath<RectTransform>("have/Scroll View/Viewport/container");
            loopScrollTool =Make<NewExScrollView>( "have/Scroll View");
            GameObject prefab = GetGameObjectByPath("have/Scroll View/Viewport/container/EmailRecord1");
            // Rows are created from the EmailRecord1 prefab. InitItem wraps each new row with
            // Make<EmailRecord>, and OnUpdateItem refills a row for a list index.
            loopScrollTool.OnLoadInit(prefab, 1, null, OnUpdateItem, null, InitItem, new Vector2(600, 140), new Vector2(0, -8f), Vector2.zero);
            // Starts in the empty view until the first list event arrives.
            ChangeActive(have, false);
            ChangeActive(noHave, true);
        }
        void OnUpdateItem(int index, GameObject go)
        {
            // The index goes directly into EmailUtil.mailList, so the count given to the scroll
            // view must match that list.
            PMail.MailItem item = EmailUtil.mailList[index];
            go.GetComponent<EventParam>().GetUI<EmailRecord>().Refresh(item);
        }
        void InitItem(GameObject go)
        {
            Make<EmailRecord>(go);
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(getAllBtn.gameObject, OnGetAllClick);
            Singleton.Instance.AddClientHandler<int>(UIEventDefine.MailUpdateList, OnMailUpdateListEvent);
        }
        public void Show(object param = null)
        {
            // param is unused; 1 is always passed as the request type.
            EmailUtil.DoMailListRequest(1);
        }
        void OnMailUpdateListEvent(int reqType)
        {
            // An empty list shows noHave whatever the type. Otherwise, reqType 1 rebuilds the list
            // from the top, and any other value sorts mailList first and keeps the previous scroll
            // position.
            if (EmailUtil.mailList.Count == 0)
            {
                ChangeActive(noHave, true);
                ChangeActive(have, false);
            }
            else
            {
                ChangeActive(noHave, false);
                ChangeActive(have, true);
                if (reqType == 1)
                {
                    loopScrollTool.ResetContent(EmailUtil.mailList.Count);
                }
                else
                {
                    EmailUtil.SortMailItem();
                    loopScrollTool.ResetContentAndGoOldPos(EmailUtil.mailList.Count);
                }
            }
        }
        /// <summary>
        /// Skips SetActive when the state already matches.
        /// </summary>
        void ChangeActive(GameObject go, bool active)
        {
            if (go.activeSelf != active)
                go.SetActive(active);
        }
        /// <summary>
        /// Refreshes a record with the mail at the same index and stores that index on it. The
        /// record is expected to be an EmailRecord.
        /// </summary>
        public void OnRefresh(IScrollRecord record, int index)
        {
            EmailRecord emailRecord = record as EmailRecord;
            emailRecord.Refresh(EmailUtil.mailList[index]);
            emailRecord.Index = index;
        }
        /// <summary>
        /// Not an override. EmailPanel.OnDestroy calls it so that the MailUpdateList handler does
        /// not outlive the panel.
        /// </summary>
        public void OnDestroy()
        {
            Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.MailUpdateList, OnMailUpdateListEvent);
        }
        void OnGetAllClick(GameObject go)
        {
            EmailUtil.DoMailOneKeyRequest();
        }
    }
    /// <summary>
    /// One mail row. The background opens the mail, and the button claims rewards or, when nothing
    /// can be claimed, behaves like a background tap.
    /// </summary>
    public class EmailRecord : UIComponent.GameUIComponent
    {
        const string LINGQU_STR = "base_btn_txt_lq";
        const string CHAKAN_STR = "base_btn_txt_ck";
        public int Index { get; set; }
        public RectTransform RectTransform
        {
            get { return gameObject.transform as RectTransform; }
        }
        PMail.MailItem data;
        Image bg;
        Text titleTxt, nameTxt, remainDayTxt;
        Image getBtn;
        Image getText;
        bool isGetCan;
        protected override void OnInit()
        {
            bg = GetUIComponentByPath<Image>("bg");
            nameTxt = GetUIComponentByPath<Text>("nameTxt");
            titleTxt = GetUIComponentByPath<Text>("titleTxt");
            remainDayTxt = GetUIComponentByPath<Text>("remainDay/Text");
            getBtn = GetUIComponentByPath<Image>("getBtn");
            getText = GetUIComponentByPath<Image>("getBtn/txt");
            EventTriggerListener.BindClicked(bg.gameObject, OnReadBtnClick);
            EventTriggerListener.BindClicked(getBtn.gameObject, OnGetBtnClick);
        }
        public void Refresh(PMail.MailItem mail)
        {
            data = mail;
            nameTxt.text = mail.SendName;
            titleTxt.text = mail.Title;
            remainDayTxt.text = EmailUtil.GetLimitDayStr(mail.ItemLimitTime);
            string btnImgStr = LINGQU_STR;
            isGetCan = true;
            // Rows with no items or already picked show the CHAKAN_STR image. SetNativeSize refits
            // the image to whichever sprite was set.
            if (data.Items.Count == 0 || data.Pick)
            {
                btnImgStr = CHAKAN_STR;
                isGetCan = false;
            }
            UITool.ChangeImage(getText, btnImgStr);
            getText.SetNativeSize();
        }
        void OnReadBtnClick(GameObject go)
        {
            // ItemLimitTime is divided by 1000 before being compared with the server time, so the
            // two are taken as milliseconds and seconds. Example: 500000 against 400 leaves 100,
            // so the mail opens; against 500 the result is 0, which counts as expired.
            int time = (int)(data.ItemLimitTime / 1000 - TimeUtil.GetServerTime());
            if (time > 0)
            {
                onOpenEmail();
            }
            else
            {
                // An expired mail is dropped from the local list, and a tip is shown instead of
                // opening it.
                EmailUtil.RmMailItem(data.MailId);
                SimpleTipPanel.Show(PackagedErrorCode.EMAIL_TIME_OVER_toString());
            }
            // A read request goes out for an unread mail whether it opened or expired.
            if (!data.Read)
            {
                EmailUtil.DoMailReadRequest(data.MailId);
            }
        }
        void onOpenEmail()
        {
            // The mail itself is passed as the show parameter.
            LogicHandler.mUIManager.ShowUI(646, data, UICollection.EUIParentType.MainUITop);
        }
        void OnGetBtnClick(GameObject go)
        {
            // OnReadBtnClick does not change isGetCan, so at most one of the two branches runs.
            if (!isGetCan)
            {
                OnReadBtnClick(go);
            }
            if (isGetCan)
            {
                // Claimable rows with no items stop at a tip; otherwise a pick request is sent
                // with the whole mail.
                if (data.Items.Count == 0)
                {
                    SimpleTipPanel.Show(PackagedErrorCode.EMAIL_NO_REWARD_toString());
                    return;
                }

                EmailUtil.DoMailPickRequest(data);
            }
        }
    }
}
