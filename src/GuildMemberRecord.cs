/*
 * Draws one row of the guild member list and reports clicks on it. OnInit finds the child images
 * and texts by path and binds the background click. Refresh then fills the row from a
 * GuildMemberData and a rank: it picks a self or other background, shows or hides the leader tag,
 * and draws the rank as an icon or as one or two digit images. A click passes the row's position
 * and member id to OnShowKickEvent, which the owner sets and clears with RemoveEvent.
 */
using System;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
namespace IxroLia
{
    public class GuildMemberRecord : GameUIComponent, IScrollRecord
    {
        #region Consts
        const string OTHER_BG_01_IMG = "base_item_01";
        const string SELF_BG_01_IMG = "base_item_02";
        /// <summary>
        /// Rank icon name for ranks 3 and below, filled in with the rank number.
        /// </summary>
        const string RANK_IMG = "guide_icon_{0}";
        /// <summary>
        /// Digit image name; the digit is appended after a literal 0.
        /// </summary>
        const string RANK_SELF_COUNT_IMG = "txt_rank_0{0}";
        #endregion

        #region Records
        public GuildMemberData curMemberData;
        public int Index { get; set; }
        private Image bg;
        /// <summary>
        /// Two slots: the first holds the rank icon or the first digit, and the second holds the
        /// ones digit for two-digit ranks.
        /// </summary>
        public Image[] rankImgs;

        private GameObject leaderGo;
		private Text leaderTxt;
        private Text memberName;
        private RectTransform nameRect;

        private Text helpDes;
        private Text helpsValue;
        private Text levelDes;
        private Text levelValue;

        /// <summary>
        /// Receives the clicked row's world position and the member's userId as a string.
        /// </summary>
        public System.Action<Vector3, string> OnShowKickEvent;
        #endregion

        #region Properties
        public RectTransform RectTransform
        {
            get
            {
                return gameObject.transform as RectTransform;
            }
        }
        /// <summary>
        /// 组绑定
        /// </summary>
        protected sealed override void OnInit()
        {
            base.OnInit();
            #region AddRecords
            bg = GetComponent<Image>();
            rankImgs = new Image[2];//默认生成空
            // Exactly two images are looked up, rankImage1 and rankImage2 under the rank node.
            for (int i = 0; i < 2; i++)
            {
                rankImgs[i] = GetUIComponentByPath<Image>("rank/rankImage" + (i + 1));
            }
            leaderGo = GetGameObjectByPath("leader");
			leaderTxt = GetUIComponentByPath<Text>("leader");
            memberName = GetUIComponentByPath<Text>("name");
            // Kept so Refresh can move the name up when the leader tag is shown.
            nameRect = memberName.transform as RectTransform;

            helpDes = GetUIComponentByPath<Text>("helpDes");
            helpsValue = GetUIComponentByPath<Text>("helpDes/value");

            levelDes = GetUIComponentByPath<Text>("levelDes");
            levelValue = GetUIComponentByPath<Text>("levelDes/value");

            #endregion
            // The click is bound once here, but the handler reads curMemberData, so Refresh must
            // run before the first click.
            EventTriggerListener.BindClicked(bg.gameObject, OnBgClicked);
        }
        #endregion


        #region Methods
        //刷新基础信息
        public void Refresh(int rank, GuildMemberData data)
        {
            // curMemberData is stored first because OnBgClicked reads it later.
            curMemberData = data;
            var bgName = OTHER_BG_01_IMG;
            if (data.IsSelf())
            {
                bgName = SELF_BG_01_IMG;
            }
            UITool.ChangeImage(bg, bgName);
            memberName.text = data.name;
            helpsValue.text = StrTools.GetNumStr(data.help);
            levelValue.text = data.level;
            SetRank(rank, data.IsSelf());
			// The name moves to y 15 for the leader, making room for the leader tag, and is set
			// back to 0 otherwise. This returns a row that once showed a leader to its normal
			// position.
			Vector2 nameRectPos = nameRect.anchoredPosition;
            if (data.isLeader)
            {
                UITool.SetGoActive(true, leaderGo);
				nameRectPos.y = 15f;
            }
            else
            {
                UITool.SetGoActive(false, leaderGo);
				nameRectPos.y = 0;
            }
			nameRect.anchoredPosition = nameRectPos;
        }

        /// <summary>
        /// Ranks 1 to 3 use a guide icon, ranks 4 to 9 use one digit image, and ranks 10 and above
        /// use two images for the tens and ones. For example, rank 27 shows txt_rank_02 followed by
        /// txt_rank_07. SetNativeSize follows each image change so the image takes its sprite's own
        /// size.
        /// </summary>
        private void SetRank(int rank, bool isSelf)
        {
            if (rank <= 3)
            {
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                UITool.SetGoActive(false, rankImgs[1].gameObject);
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_IMG, rank));
                rankImgs[0].SetNativeSize();
            }
            else
            {
                var countFormat = RANK_SELF_COUNT_IMG;
                if (rank > 3 && rank < 10)
                {
                    UITool.ChangeImage(rankImgs[0], string.Format(countFormat, rank));
                    UITool.SetGoActive(true, rankImgs[0].gameObject);
                    UITool.SetGoActive(false, rankImgs[1].gameObject);
                    rankImgs[0].SetNativeSize();
                }
                else
                {
                    UITool.ChangeImage(rankImgs[0], string.Format(countFormat, rank / 10));
                    rankImgs[0].SetNativeSize();
                    UITool.ChangeImage(rankImgs[1], string.Format(countFormat, rank % 10));
                    rankImgs[1].SetNativeSize();
                    UITool.SetGoActive(true, rankImgs[0].gameObject, rankImgs[1].gameObject);
                }
            }
        }
        #endregion

        #region EventHandler
  
        /// <summary>
        /// 点击弹出踢出按钮
        /// </summary>
        private void OnBgClicked(GameObject go)
        {
            // No kick popup is requested when nothing has subscribed to the event.
            if (OnShowKickEvent != null)
            {
                string mId = curMemberData.userId.ToString();
                OnShowKickEvent(go.transform.position, mId);
            }
        }

        public void RemoveEvent()
        {
            OnShowKickEvent = null;
        }
        #endregion
  
    }
}
