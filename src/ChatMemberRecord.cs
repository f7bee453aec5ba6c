/*
 * Renders one guild chat row from a GuildChatMsgData. Refresh stores the data, hides all four
 * sub-views and sets the row height to data.prefabHeight, then shows the view for the chat type.
 * Plain chat uses one of two ChatTypeRecord bubbles depending on IsSelf. Help requests show a
 * progress bar and a help button. Join, leave and skill-up events share a single tip line.
 * RefreshTime, the two DOTween animations and the help click all read the data last passed to
 * Refresh, so Refresh must run first.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ChatMemberRecord:GameUIComponent
    {

        public GuildChatMsgData data;

        private GameObject helpGo;
        private Text name;
        private Button helpBtn;
        private Image helpImg;
        
        private Image progressImage;
        private Text progressValue;
        private RectTransform progressRect;
        /// <summary>
        /// The prefab's anchored position, kept so that help rows from other members can restore
        /// the bar after an own-request row moved it.
        /// </summary>
        private Vector2 progressRectPos;
        private ChatTypeRecord selfChat;
        private ChatTypeRecord otherChat;
        private GameObject tipGo;
        private Text tipText;

        public RectTransform rectTransform;
        protected override sealed void OnInit()
        {
            base.OnInit();
            rectTransform = gameObject.transform as RectTransform;
            helpGo = this.GetGameObjectByPath("helpGo");
            name = GetUIComponentByPath<Text>("helpGo/name");
            helpBtn = GetUIComponentByPath<Button>("helpGo/helpBtn");
            helpImg = GetUIComponentByPath<Image>("helpGo/helpBtn");
            progressImage = this.GetUIComponentByPath<Image>("helpGo/progressBg/progress");
            // A zero width keeps the fill hidden until MakeHelpInfo sizes it.
            progressImage.rectTransform.sizeDelta=new Vector2(0,38);
            progressValue = this.GetUIComponentByPath<Text>("helpGo/progressBg/value");
            progressRect = this.GetUIComponentByPath<RectTransform>("helpGo/progressBg");
            progressRectPos = progressRect.anchoredPosition;
            
            selfChat = new ChatTypeRecord(this.GetGameObjectByPath("selfChatGo"));
            otherChat = new ChatTypeRecord(this.GetGameObjectByPath("otherChatGo"));
            
            tipGo = this.GetGameObjectByPath("tipGo");
            tipText = this.GetUIComponentByPath<Text>("tipGo/Text");
            EventTriggerListener.BindClicked(helpBtn.gameObject, OnHelpBtnClicked);
        }

        public void Refresh(GuildChatMsgData data)
        {
            this.data = data;
            // Every view is hidden first so a row refreshed with new data never shows a stale
            // view; a chat type the switch does not handle leaves the row blank.
            UITool.SetGoActive(false, helpGo,selfChat.Root, otherChat.Root,tipGo);
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, data.prefabHeight);
            switch (data.chatType)
            {
                case GuildChatMsgData.EChatType.Chat:
                    MakeChatInfo();
                    break;
                case GuildChatMsgData.EChatType.Help:
                    MakeHelpInfo();
                    break;
                 case GuildChatMsgData.EChatType.Join:
                    MakeJoinInfo();
                    break;
                case GuildChatMsgData.EChatType.Leave:
                    MakeLeaveInfo();
                    break;
                case GuildChatMsgData.EChatType.SkillUp:
                    MakeGuildSkillInfo();
                    break;
            }
        }

        /// <summary>
        /// Only Chat rows show a timestamp, so every other type is ignored here.
        /// </summary>
        public void RefreshTime()
        {
            switch (data.chatType)
            {
                case GuildChatMsgData.EChatType.Chat:
                    if (data.IsSelf())
                    {
                        selfChat.RefreshTime(data.timeStamp);
                    }
                    else
                    {
                        otherChat.RefreshTime(data.timeStamp);
                    }
                    break;             
            }           
        }
        
        
        private void MakeChatInfo()
        {
            if (data.IsSelf())
            {
                selfChat.Refresh(data.name, data.text, data.timeStamp);
                UITool.SetGoActive(true, selfChat.Root);
            }
            else
            {
                otherChat.Refresh(data.name, data.text, data.timeStamp);
                UITool.SetGoActive(true, otherChat.Root);
            }
        }

        private void MakeHelpInfo()
        {
            name.text = data.name;
            // Example: curLifeCount 3 with a maximum of 5 shows "3/5" and a fill width of 274 *
            // 0.6 = 164.4. A count of 0 hides the fill instead.
            progressValue.text = $"{data.curLifeCount}/{PackagedParam.UNION_HELP_LIFT_MAX()}";
            if (data.curLifeCount == 0)
            {
                progressImage.gameObject.SetActive(false);
            }
            else
            {
                progressImage.gameObject.SetActive(true);
                //最大宽度为274
                progressImage.rectTransform.sizeDelta = new Vector2(274* ((float)data.curLifeCount /(float)PackagedParam.UNION_HELP_LIFT_MAX()), 24f);
            }

            // Three cases: for your own request the button is hidden and the bar moves to a fixed
            // spot; once you have helped, the button is shown but disabled; otherwise it is shown
            // and clickable.
            if (data.IsSelf())
            {
                UITool.SetGoActive(false, helpBtn.gameObject);
                progressRect.anchoredPosition = new Vector2(11, -39.09f);
            }
            else if (data.helped)
            {
                UITool.SetGoActive(true, helpBtn.gameObject);
                progressRect.anchoredPosition = progressRectPos;
                helpBtn.interactable = false;
            }
            else
            {
                UITool.SetGoActive(true, helpBtn.gameObject);
                progressRect.anchoredPosition = progressRectPos;
                helpBtn.interactable = true;
            }
            
            UITool.SetGoActive(true, helpGo);
        }

        /// <summary>
        /// Animates only the selfChat bubble. It captures the bubble's resting position first,
        /// starts it at scale (0.2, 0.1) and at half the row height, then tweens both back over 0.5
        /// seconds.
        /// </summary>
        public void DoChatShowAnim()
        {
            RectTransform rt = selfChat.Root.transform as RectTransform;
            rt.localScale=new Vector2(0.2f,0.1f);
            Vector2 v =rt.anchoredPosition;
            rt.anchoredPosition=new Vector2(0,data.prefabHeight/2f);
            rt.DOAnchorPos(v, 0.5f, false);
            rt.DOScale(Vector3.one, 0.5f);
        }

        /// <summary>
        /// Waits 1.3 seconds, shrinks helpGo to 0.1 scale over 0.5 seconds, then snaps it back to
        /// full scale so the next Refresh shows it at normal size; it does not deactivate helpGo.
        /// </summary>
        public void DoHelpHideAnim()
        {
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1.3f);
            seq.Append(helpGo.transform.DOScale(Vector3.one *0.1f , 0.5f));
            seq.AppendCallback(() =>
            {
                helpGo.transform.localScale=Vector3.one;
            });
        }

        private void MakeJoinInfo()
        {
            // A fixed Chinese template with the member name placed before it; MakeLeaveInfo
            // follows the same pattern.
            tipText.text = $"{data.name}加入了公会";
            UITool.SetGoActive(true, tipGo);
        }

        private void MakeLeaveInfo()
        {
            tipText.text = $"{data.name}离开了公会";
            UITool.SetGoActive(true, tipGo);
        }

        private void MakeGuildSkillInfo()
        {
            // Skill name and level are passed to string.Format in that order, to fill the
            // localized template.
            tipText.text = string.Format(PackagedLanguage.GuildSkill_Grade_toString(), data.skillName, data.skillLv);
            UITool.SetGoActive(true, tipGo);
        }

        /// <summary>
        /// Sends data.hashCode as AskMsgHashcode to identify which request is being helped; no
        /// local state changes here.
        /// </summary>
        public void OnHelpBtnClicked(GameObject go)
        {
            PUnion.CTS_HelpUnion_MSG msg = SocialUtils.CreateMsg<PUnion.CTS_HelpUnion_MSG>();
            msg.AskMsgHashcode = data.hashCode;
            SocialSession.GetInst().Send(P.Id.CtsHelpUnion, msg);
        }
    }
}
