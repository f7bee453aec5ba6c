/*
 * Renders one star tournament leaderboard row from a StarTournamentData. OnInit looks up the child
 * widgets by path once, and Refresh must come after it. Refresh fills in the name, star count,
 * guild line, background, rank images and reward icon, calling SetGuild and SetRank as helpers.
 * SetGuild reads the data field, so Refresh has to store it first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class StarTournamentRecord : GameUIComponent
    {
        /// <summary>
        /// Formatted with a rank from 1 to 3: rank 2 gives "guide_icon_2".
        /// </summary>
        private const string RANK_IMG = "guide_icon_{0}";
        /// <summary>
        /// Formatted with one digit per image: digit 7 gives "txt_rank_07".
        /// </summary>
        private const string RANK_OTHER_COUNT_IMG = "txt_rank_0{0}";

        private const string RANK_SELF_BG_IMG = "base_item_02";
        private const string RANK_OTHER_BG_IMG = "base_item_01";
        public StarTournamentData data;

        public Image[] rankImgs;
        /// <summary>
        /// Both positions keep x at -446. The name moves up about 12.8 units when the guild line is
        /// shown.
        /// </summary>
        private static Vector3 noGuildNamePos = new Vector3(-446, 67f, 0);
        private static Vector3 haveGuildNamePos = new Vector3(-446, 79.76607f, 0);
        private Text guildName;
        private Text name;

        private GameObject rewardGo;
        private Image rewardImg;
        private Text rewardText;
        private Text starCount;

        private Image bgImg;

        protected override void OnInit()
        {
            base.OnInit();
            // There are two slots. The first holds the medal, a single digit or the tens digit.
            // The second is shown only for the units digit of ranks 10 and up.
            rankImgs = new Image[2];
            for (int i = 0; i < 2; i++)
            {
                rankImgs[i] = GetUIComponentByPath<Image>("rank/rankImage" + (i + 1));
            }
            name = GetUIComponentByPath<Text>("name");
            guildName = GetUIComponentByPath<Text>("guildName");
            rewardGo = GetGameObjectByPath("reward");
            rewardImg = GetUIComponentByPath<Image>("reward/bg");
            rewardText = GetUIComponentByPath<Text>("reward/Number/value");
            starCount = GetUIComponentByPath<Text>("star/Number/value");
            bgImg = GetUIComponentByPath<Image>("bg");
        }

        /// <summary>
        /// isSelf chooses the highlighted background sprite instead of the normal one.
        /// </summary>
        public void Refresh(StarTournamentData data, bool isSelf = false)
        {
            // This must be set before SetGuild, which reads data.union from this field rather than
            // from its parameter.
            this.data = data;
            name.text = data.name;
            starCount.text = StrTools.GetNumStr(data.starCount);
            SetGuild(data.union, data.icon);
            if (isSelf) { UITool.ChangeImage(bgImg, RANK_SELF_BG_IMG); }
            else { UITool.ChangeImage(bgImg, RANK_OTHER_BG_IMG); }
            SetRank(data.rank, isSelf);
            // A reward count of zero or less hides the whole reward block.
            if (data.rewardNum < 1)
            {
                UITool.SetGoActive(false, rewardGo);
            }
            else
            {
                UITool.SetGoActive(true, rewardGo);
                // Reward types not listed here leave rewardImg with whatever sprite it already
                // had, but the count below is still updated.
                switch (data.rewardType)
                {
                    case EItemType.Coins:
                        UITool.ChangeImage(rewardImg, "P_gold");
                        break;
                    case EItemType.Hammer:
                        UITool.ChangeImage(rewardImg, "P_chuizi");
                        break;
                    case EItemType.Anvil:
                        UITool.ChangeImage(rewardImg, "p_chengtuo");
                        break;
                    case EItemType.BoxingGlove:
                        UITool.ChangeImage(rewardImg, "P_shose");
                        break;
                    case EItemType.BeforePlayThreeStep:
                        UITool.ChangeImage(rewardImg, "p_three");
                        break;
                    case EItemType.Rocket:
                        UITool.ChangeImage(rewardImg, "P_rocket");
                        break;
                    case EItemType.Bomb:
                        UITool.ChangeImage(rewardImg, "P_zhadan");
                        break;
                    case EItemType.Dice:
                        UITool.ChangeImage(rewardImg, "P_fang");
                        break;
                    case EItemType.FiveStep:
                        UITool.ChangeImage(rewardImg, "p_five");
                        break;
                    case EItemType.FakeDiamond:
                        UITool.ChangeImage(rewardImg, "p_diamod");
                        break;
                    case EItemType.LowLifeBottle:
                        UITool.ChangeImage(rewardImg, "linshitubiao01");
                        break;
                    case EItemType.MidLifeBottle:
                        UITool.ChangeImage(rewardImg, "linshitubiao02");
                        break;
                    case EItemType.HighLifeBottle:
                        UITool.ChangeImage(rewardImg, "linshitubiao03");
                        break;
                }
                rewardText.text = StrTools.GetNumStr(data.rewardNum);
            }
        }

        /// <summary>
        /// The guild line is shown only when both the name and the icon are non-empty. The icon is
        /// only tested here and is never displayed.
        /// </summary>
        void SetGuild(string dataName, string dataIcon)
        {
            if (string.IsNullOrEmpty(dataName) || string.IsNullOrEmpty(dataIcon))
            {
                guildName.enabled = false;
                name.rectTransform.anchoredPosition = noGuildNamePos;
            }
            else
            {
                guildName.enabled = true;
                guildName.text = data.union;
                name.rectTransform.anchoredPosition = haveGuildNamePos;
            }
        }
        /// <summary>
        /// Ranks up to 3, including 0 or negatives, use one medal sprite. Ranks 4 to 9 use one
        /// digit sprite. Ranks 10 and above split into two digit sprites: 27 gives "txt_rank_02"
        /// and "txt_rank_07".
        /// </summary>
        void SetRank(int rank, bool isSelf)
        {

            if (rank <= 3)
            {
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                UITool.SetGoActive(false, rankImgs[1].gameObject);
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_IMG, rank));
                // SetNativeSize makes the image take the new sprite's own pixel size.
                rankImgs[0].SetNativeSize();
            }
            else
            {
                string rankStr = RANK_OTHER_COUNT_IMG;
                if (rank > 3 && rank < 10)
                {
                    UITool.ChangeImage(rankImgs[0], string.Format(rankStr, rank));
                    UITool.SetGoActive(true, rankImgs[0].gameObject);
                    UITool.SetGoActive(false, rankImgs[1].gameObject);
                    rankImgs[0].SetNativeSize();
                }
                else
                {
                    UITool.ChangeImage(rankImgs[0], string.Format(rankStr, rank / 10));  //最前面一位
                    rankImgs[0].SetNativeSize();
                    UITool.ChangeImage(rankImgs[1], string.Format(rankStr, rank % 10));  //最后面一位
                    rankImgs[1].SetNativeSize();
                    UITool.SetGoActive(true, rankImgs[0].gameObject, rankImgs[1].gameObject);
                }
                // Scale is reset only for digit ranks. The medal branch leaves the first image's
                // scale unchanged.
                rankImgs[0].transform.localScale = Vector2.one;
            }
        }
    }
}
