/*
 * Draws one row of the guild member list: a rank badge, the name, the level and a leader marker.
 * The detail panel calls Refresh with a rank starting at 1 and a member. SetRank chooses one or
 * two digit images from the rank, and the name's vertical position depends on whether the leader
 * marker shows.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GuildDetailMemberRecord : GameUIComponent, IScrollRecord
    {
        /// <summary>
        /// Slot 0 holds a single rank image or the tens digit; slot 1 holds the units digit, used
        /// only for ranks of two digits.
        /// </summary>
        public Image[] rankImgs;
        private const string RANK_IMG = "guide_icon_{0}";
        private const string RANK_OTHER_COUNT_IMG = "txt_rank_0{0}";

        private Text memberName;
        private RectTransform nameRect;

        private Text levelValue;
        private GameObject leaderGo;

        static Color32 normalColor = new Color32(210, 118, 94, 192);

        public int Index { get; set; }
        public RectTransform RectTransform
        {
            get
            {
                return gameObject.transform as RectTransform;
            }
        }
        protected sealed override void OnInit()
        {
            base.OnInit();
            rankImgs = new Image[2];
            for (int i = 0; i < 2; i++)
            {
                rankImgs[i] = GetUIComponentByPath<Image>(string.Concat("rank/rankImage", i + 1));

            }
            memberName = GetUIComponentByPath<Text>("name");
            nameRect = memberName.transform as RectTransform;
            levelValue = GetUIComponentByPath<Text>("levelDes/value");
            leaderGo = GetGameObjectByPath("leader");
        }

        public void Refresh(int rank, GuildMemberData data)
        {
            SetRank(rank);
            // anchoredPosition returns a struct copy, so the changed y takes effect only when it
            // is written back below.
            var pos = nameRect.anchoredPosition;
            if (data.isLeader)
            {
                UITool.SetGoActive(true, leaderGo);
                // Both branches set y, leader rows to 18 and others to 0, so a reused row never
                // keeps the other layout.
                pos.y = 18f;
            }
            else
            {
                UITool.SetGoActive(false, leaderGo);
                pos.y = 0f;
            }
            nameRect.anchoredPosition = pos;
            memberName.text = data.name;
            levelValue.text = data.level;
        }

        /// <summary>
        /// Ranks up to 3 use RANK_IMG, for example rank 2 gives "guide_icon_2". Ranks 4 to 9 use
        /// one digit image, for example rank 7 gives "txt_rank_07". Ranks of 10 and above split
        /// into two digits, for example rank 23 gives "txt_rank_02" and "txt_rank_03".
        /// </summary>
        private void SetRank(int rank)
        {
            if (rank <= 3)
            {
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                // Slot 1 is hidden in the single-image cases because a reused row may have shown a
                // two-digit rank before.
                UITool.SetGoActive(false, rankImgs[1].gameObject);
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_IMG, rank));
                rankImgs[0].SetNativeSize();
            }
            else if (rank > 3 && rank < 10)
            {
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_OTHER_COUNT_IMG, rank));
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                UITool.SetGoActive(false, rankImgs[1].gameObject);
                rankImgs[0].SetNativeSize();
            }
            else
            {
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_OTHER_COUNT_IMG, rank / 10));
                rankImgs[0].SetNativeSize();
                UITool.ChangeImage(rankImgs[1], string.Format(RANK_OTHER_COUNT_IMG, rank % 10));
                rankImgs[1].SetNativeSize();
                UITool.SetGoActive(true, rankImgs[0].gameObject, rankImgs[1].gameObject);
            }
        }
    }
}
