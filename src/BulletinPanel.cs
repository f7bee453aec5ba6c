/*
 * Popup that shows a text bulletin fetched from the server. Each OnShow sends a BulletinRequest,
 * shows a loading text and resets the text position. OnBulletinCallback then fills in the reply,
 * or a fixed message on failure, and enables scrolling only when the laid-out text is taller than
 * a threshold. OnHide runs and clears a one-shot callback set by SetAnimCallback.
 */
using PItem;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BulletinPanel : BaseUIPanel
    {

        Image closedBtn;
        Text txt;
        RectTransform txtRect;
        ContentSizeFitter fitter;
        ScrollRect scrollRect;

        bool inited = false;
        System.Action animCallback;
        protected override void OnInit()
        {
            base.OnInit();
            InitLayout();
            RegistUIEvent();
        }
        protected void InitLayout()
        {
            closedBtn = GetUIComponentByPath<Image>("closedBtn");
            txt = GetUIComponentByPath<Text>("bg/Scroll View/text");
            fitter = GetUIComponentByPath<ContentSizeFitter>("bg/Scroll View/text");
            txtRect = GetUIComponentByPath<RectTransform>("bg/Scroll View/text");
            scrollRect = GetUIComponentByPath<ScrollRect>("bg/Scroll View");
            // Scrolling stays off until a reply shows the text is tall enough.
            scrollRect.enabled = false;
        }
        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        protected override void OnShow(object param = null)
        {
            var request = new BulletinRequest(OnBulletinCallback);
            CTS_Bulletin_MSG message = (CTS_Bulletin_MSG)request.baseMessage.MessageData;
            message.NotNull = 1;
            MsgSender.Instance.Send(request);
            inited = true;
            txt.text = "正在获取公告信息...";
            txtRect.localPosition = Vector3.zero;
            // Makes OnTextChange run whenever the text's vertices are dirtied, including when the
            // reply text is assigned.
            txtRect.GetComponent<Text>().RegisterDirtyVerticesCallback(OnTextChange);
        }

        public void OnTextChange()
        {
            // Replaces each plain space with two non-breaking spaces. Assigning the text dirties
            // the vertices again and re-enters here; the Contains check ends that loop because no
            // plain spaces remain.
            if (txtRect.GetComponent<Text>().text.Contains(" ")) {
                txtRect.GetComponent<Text>().text = txtRect.GetComponent<Text>().text.Replace(" ", "\u00A0\u00A0");
            }

        }

        public void SetAnimCallback(System.Action callback)
        {
            animCallback = callback;

        }
        void OnBulletinCallback(STC_Bulletin_MSG msg, BackReason reason)
        {
            // Guards against the components being gone by the time the reply arrives.
            if (txt == null || fitter == null) {
                return;
            }
            if (reason != BackReason.OnSuccess) {
                txt.text = "欢迎各位老铁加入到官方QQ群，这里有策划小哥哥，客服小姐姐诚挚接待，为老铁答疑解惑。\n群号：<color=#ff0000>123456789</color>";
                return;
            }
            var bulletMsg = msg.Text;
            txt.text = FomatSTCBulletMSG(bulletMsg);
            // Forces the size fitter to lay out now so rect.height reflects the new text; e.g. a
            // height of 400 enables scrolling, while 300 leaves it off.
            fitter.SetLayoutVertical();
            var h = txtRect.rect.height;
            var isShow = h > 337.8f;
            if (isShow) {
                scrollRect.enabled = true;
            }
            else {
                scrollRect.enabled = false;
            }
        }

        void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI((int)UIConst.StagePanelId.BulletinPanel);
        }

        protected override void OnHide()
        {
            if (animCallback != null) {
                animCallback();
                animCallback = null;
            }
        }
        private string FomatSTCBulletMSG(string str)
        {
            // Turns literal backslash-n sequences into real line breaks.
            str = str.Replace("\\n", "\n");
            return str;
        }

    }
}
