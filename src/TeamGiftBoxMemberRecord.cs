/*
 * Fills one member row of a team gift box ranking. OnInit looks up the background, the two rank
 * images, the name and the star count once, so it must run before Refresh. Refresh then writes a
 * member's name, star count and background, and calls SetRank to draw the position. The scroll
 * list in TeamGiftBoxPanel reuses these rows, so each Refresh overwrites everything the previous
 * member set.
 */
using DG.Tweening;
using PUnion;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public class TeamGiftBoxMemberRecord : UIComponent.GameUIComponent, IScrollRecord
    {
        const string OTHER_BG_01_IMG = "base_item_01";
        const string SELF_BG_01_IMG = "base_item_02";
        /// <summary>
        /// Both rank format strings take either the rank itself or a single digit of it as {0}.
        /// </summary>
        const string RANK_IMG = "guide_icon_{0}";
        const string RANK_SELF_COUNT_IMG = "guide_bg_{0}";
        const string RANK_OTHER_COUNT_IMG = "txt_rank_0{0}";
        const string OTHER_COLOR = "#D2765EC0";
        const string LEADER_COLOR = "#FFFFFFFF";
        public GuildMemberData curMemberData;
        Image bg;
        public Image[] rankImgs;
        Text memberName;
        RectTransform nameRect;
        Text starCount;

        public Action<Vector3, string> OnShowKickEvent;


        public int Index { get; set; }
        public RectTransform RectTransform
        {
            get
            {
                return gameObject.transform as RectTransform;
            }
        }

        protected override sealed void OnInit()
        {
            base.OnInit();
            bg = this.GetUIComponentByPath<Image>("bg");
            // There are exactly two rank slots. Slot 0 holds the medal, the only digit or the tens
            // digit, and slot 1 holds the units digit of a two-digit rank.
            rankImgs = new Image[2];
            for (int index = 0; index < 2; index++)
            {
                rankImgs[index] = this.GetUIComponentByPath<Image>("rank/rankImage" + (index + 1));
            }
            memberName = this.GetUIComponentByPath<Text>("name");
            starCount = this.GetUIComponentByPath<Text>("star/Number/value");
            nameRect = memberName.transform as RectTransform;

        }

        public void Refresh(int rank, GuildMemberData data)
        {
            curMemberData = data;
            memberName.text = data.name;

            // The player's own row gets a different background from every other row.
            string bgImgName = data.IsSelf() ? SELF_BG_01_IMG : OTHER_BG_01_IMG;
            string colorStr = data.isLeader ? LEADER_COLOR : OTHER_COLOR;
            UITool.ChangeImage(bg, bgImgName);

            Color colorD2765E;
            ColorUtility.TryParseHtmlString(colorStr, out colorD2765E);

            starCount.text = data.starCount.ToString();

            SetRank(rank, data.IsSelf());

        }


        /// <summary>
        /// Ranks up to 3 show one medal image whatever isSelf is, and ranks 4 to 9 show one digit
        /// image. From 10 upward the rank is split into tens and units: rank 27 draws digit 2 in
        /// slot 0 and digit 7 in slot 1. Digit images come from a separate sprite set for the
        /// player's own row.
        /// </summary>
        private void SetRank(int rank, bool isSelf)
        {
            if (rank <= 3)
            {
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                UITool.SetGoActive(false, rankImgs[1].gameObject);

                UITool.ChangeImage(rankImgs[0], string.Format(RANK_IMG, rank));
                // Resizes the image to match the sprite just set, after every sprite change.
                rankImgs[0].SetNativeSize();
            }
            else
            {
                string stringFormat = isSelf ? RANK_SELF_COUNT_IMG : RANK_OTHER_COUNT_IMG;
                // rank > 3 always holds here, so this test only bounds the single-digit case.
                if (rank > 3 && rank < 10)
                {
                    UITool.ChangeImage(rankImgs[0], string.Format(stringFormat, rank));
                    UITool.SetGoActive(true, rankImgs[0].gameObject);
                    UITool.SetGoActive(false, rankImgs[1].gameObject);
                    rankImgs[0].SetNativeSize();
                }
                else
                {
                    // For rank 10 this yields digit 1 in slot 0 and digit 0 in slot 1.
                    UITool.ChangeImage(rankImgs[0], string.Format(stringFormat, rank / 10));
                    rankImgs[0].SetNativeSize();
                    UITool.ChangeImage(rankImgs[1], string.Format(stringFormat, rank % 10));
                    rankImgs[1].SetNativeSize();
                    // Both slots are shown here, while the other branches hide slot 1.
                    UITool.SetGoActive(true, rankImgs[0].gameObject
                        , rankImgs[1].gameObject);
                }

            }
        }

    }
}
