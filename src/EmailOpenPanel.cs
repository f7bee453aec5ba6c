/*
 * Shows one opened mail. OnShow fills the title, the body and as many reward slots as the
 * container has children, and decides whether the action button claims rewards or deletes the
 * mail. The button sends a pick or remove request through EmailUtil. The MailPickSucc and
 * MailRmSucc handlers, registered in RegistUIEvent and removed in OnDestroy, switch the panel to
 * delete mode or close it. isCanGet carries that mode between OnShow, the click handler and the
 * pick callback.
 */
using UnityEngine.UI;
using UnityEngine;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class EmailOpenPanel:BaseUIPanel
    {
        const string LINGQU_STR = "base_btn_txt_lq";
        const string SHANCHU_STR = "base_btn_txt_sc";
        PMail.MailItem data;
        Text titileTxt;
        Text contentTxt;
        ScrollRect contentScroll;
        RectTransform contentRect;
        CommonIconItem[] items;
        Image getBtn, getTxt;
        Image closeBtn;
        bool isCanGet;
        const int MaxItemCount = 5;


        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }
        protected void InitLayout()
        {
            titileTxt = GetUIComponentByPath<Text>("Mail/Email/mask/page/titleBg/Text");
            contentTxt = GetUIComponentByPath<Text>("Mail/Email/mask/page/Scroll View/contentTxt");
            contentScroll = GetUIComponentByPath<ScrollRect>("Mail/Email/mask/page/Scroll View");
            contentRect = contentTxt.transform as RectTransform;
            GameObject container = GetGameObjectByPath("Mail/Email/mask/page/container");
            // The slot count follows the number of children under container. Each child is wrapped
            // and initialised once here and then reused by every OnShow.
            items = new CommonIconItem[container.transform.childCount];
            for (int i = 0; i < container.transform.childCount; i++)
            {
                items[i] = Make<CommonIconItem>(container.transform.GetChild(i).gameObject);
                items[i].Init();
            }
            getBtn = GetUIComponentByPath<Image>("getBtn");
            getTxt = GetUIComponentByPath<Image>("getBtn/txt");
            closeBtn = GetUIComponentByPath<Image>("Mail/Email/mask/page/closeBtn");
        }
        float animTime = 0.6f;
        float lineHeight = 26;
        /// <summary>
        /// lineCount is the number of characters assumed per line, and minLines is the line count
        /// the body must exceed before scrolling is enabled.
        /// </summary>
        int lineCount = 16;
        int minLines = 3;
        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(getBtn.gameObject, OnGetBtnClick);
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseBtnClick);
            Singleton.Instance.AddClientHandler(UIEventDefine.MailPickSucc, OnMailPickCallback);
            Singleton.Instance.AddClientHandler(UIEventDefine.MailRmSucc, OnMailRemoveCallback);
        }

        protected override void OnShow(object param = null)
        {
            data = param as PMail.MailItem;
            isCanGet = true;
            // A mail that is already picked or has no items can only be deleted, so the button
            // shows the SHANCHU_STR image and the slots are masked.
            if (data.Pick || data.Items.Count == 0)
            {
                isCanGet = false;
            }
            UITool.ChangeImage(getTxt, isCanGet ? LINGQU_STR : SHANCHU_STR);
            titileTxt.text = data.Title;
            contentTxt.text = data.Content;
            // Rough line estimate from character count: 40 characters give 40/16+1 = 3, which is
            // not above minLines, so scrolling stays off; 48 characters give 4 and turn it on. The
            // text height itself comes from preferredHeight, and the content is moved back to the
            // top.
            int lineNum =  data.Content.Length / lineCount + 1;       
            float height = contentTxt.preferredHeight;
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, height);
            contentRect.anchoredPosition = new Vector2(0, 0);
            contentScroll.enabled = lineNum > minLines;
            for (int i = 0; i < items.Length; i++)
            {
                // Slots past the mail's item count are hidden, and items beyond the slot count are
                // not shown.
                if (i < data.Items.Count)
                {
                    items[i].SetItemInfo(data.Items[i].Pid);
                    items[i].SetMask(!isCanGet);
                    items[i].SetItemCount(StrTools.GetNumStr(data.Items[i].Num));
                    items[i].gameObject.SetActive(true);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler(UIEventDefine.MailPickSucc, OnMailPickCallback);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.MailRmSucc, OnMailRemoveCallback);
        }
        void OnGetBtnClick(GameObject go)
        {
            if (isCanGet)
            {
                if (data.Items.Count <= 0)
                {
                    return;
                }
                EmailUtil.DoMailPickRequest(data);
            }
            else if (!isCanGet)
            {
                EmailUtil.DoMailRemoveRequest(data.MailId);
            }
        }
        void OnMailPickCallback()
        {
            // After a successful pick the panel switches to delete mode, so the next button press
            // sends a remove request. Every slot is masked, including hidden ones.
            UITool.ChangeImage(getTxt, SHANCHU_STR);
            isCanGet = false;
            foreach (var it in items)
            {
                it.SetMask(true);
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint);
        }
        void OnCloseBtnClick(GameObject go)
        {
            // Closing auto-deletes only mails that have no items and are not flagged ManualRm. The
            // panel hides without waiting for the reply.
            if (!data.ManualRm && data.Items.Count <= 0)
            {
                EmailUtil.DoMailRemoveRequest(data.MailId);
            }
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }
        void OnMailRemoveCallback()
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }
    }
}
