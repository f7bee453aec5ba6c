/*
 * Row views for the two guild battle leaderboards, used as recycled records by the panel's loop
 * scroll tools. The base class fills the rank, name, stars and background from a
 * GuildBattleBaseData row. The world row adds the guild icon and the first reward, and the member
 * row draws ranks of 3 or lower with their own sprite set.
 */
using IxroLia.UIComponent;
using PUnion;
using UnityEngine;
using UnityEngine.UI;
namespace IxroLia
{
    public abstract class GuildBattleRecord : GameUIComponent, IScrollRecord
    {
        /// <summary>
        /// Sprite name formats that string.Format fills with a rank or a single rank digit.
        /// </summary>
        protected const string RANK_IMG = "guide_icon_{0}";
        protected const string RANK_SELF_COUNT_IMG = "txt_rank_0{0}";

        private const string OTHER_BG_01_IMG = "base_item_01";
        private const string SELF_BG_01_IMG = "base_item_02";

        /// <summary>
        /// List index last bound by the panel's refresh callbacks.
        /// </summary>
        public int Index
        {
            get;
            set;
        }
        public RectTransform RectTransform
        {
            get
            {
                return gameObject.transform as RectTransform;
            }
        }

        public Image[] rankImgs;
        private Text name;
        private Text starCount;
        private Image bgImg;

        /// <summary>
        /// Two rank images cover ranks up to two digits; RefreshRank shows the second image only
        /// for ranks of 10 or more.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            rankImgs = new Image[2];
            for (int i = 0; i < 2; i++)
            {
                rankImgs[i] = this.GetUIComponentByPath<Image>("rank/rankImage" + (i + 1));
            }
            name = this.GetUIComponentByPath<Text>("name");
            starCount = this.GetUIComponentByPath<Text>("star/Number/value");
            bgImg = this.GetUIComponentByPath<Image>("bg");
        }

        /// <summary>
        /// The background highlight comes from the row data's own isSelf override, for example the
        /// player's guild in the world list.
        /// </summary>
        public virtual void Refresh(GuildBattleBaseData data, bool isSelf = false)
        {
            RefreshRank(data.rank);
            name.text = data.name;
            starCount.text = StrTools.GetNumStr(data.starCount);
            if (data.isSelf())
            {
                UITool.ChangeImage(bgImg, SELF_BG_01_IMG);
            }
            else
            {
                UITool.ChangeImage(bgImg, OTHER_BG_01_IMG);
            }
        }
        /// <summary>
        /// Ranks of 10 or more are split into tens and ones digits, so rank 47 gives digit sprites
        /// for 4 and 7. Ranks below 10 show one image and go through RefreshTopRank.
        /// </summary>
        protected void RefreshRank(int rank)
        {
            if (rank >= 10)
            {
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                UITool.SetGoActive(true, rankImgs[1].gameObject);
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_SELF_COUNT_IMG, rank / 10));
                UITool.ChangeImage(rankImgs[1], string.Format(RANK_SELF_COUNT_IMG, rank % 10));
            }
            else
            {
                UITool.SetGoActive(true, rankImgs[0].gameObject);
                UITool.SetGoActive(false, rankImgs[1].gameObject);
                RefreshTopRank(rank);
            }
            // Both images are resized to their sprites, including one that has just been hidden.
            rankImgs[0].SetNativeSize();
            rankImgs[1].SetNativeSize();
        }
        protected virtual void RefreshTopRank(int rank)
        {
            UITool.ChangeImage(rankImgs[0], string.Format(RANK_SELF_COUNT_IMG, rank));
        }
    }

    public class GuildBattleWRecord : GuildBattleRecord
    {
        private Image guildIconBg;

        private GuildBattleWorldData data;

        private GameObject rewardGo;
        private Image rewardImg;
        private Text rewardText;


        protected override void OnInit()
        {
            base.OnInit();
            guildIconBg = this.GetUIComponentByPath<Image>("guildIconBg");
            rewardGo = GetGameObjectByPath("reward");
            rewardImg = this.GetUIComponentByPath<Image>("reward/bg");
            rewardText = this.GetUIComponentByPath<Text>("reward/Number/value");
        }

        /// <summary>
        /// Expects a GuildBattleWorldData with at least one reward id and count. Only the first
        /// reward is shown, with its icon taken from the item config's minIcon.
        /// </summary>
        public override void Refresh(GuildBattleBaseData data, bool isSelf = false)
        {
            base.Refresh(data,isSelf);
            GuildBattleWorldData gwd = data as GuildBattleWorldData;
            UITool.ChangeImage(guildIconBg, gwd.icon);
            ConfItem conf = ConfItem.Get(gwd.rewardList[0]);
            UITool.ChangeImage(rewardImg, conf.minIcon);
            rewardText.text = StrTools.GetNumStr(gwd.rewardNumList[0]);
        }
    }

    public class GuildBattleURecord : GuildBattleRecord
    {
        private GuildBattleSelfData data;


        /// <summary>
        /// Ranks of 3 or lower use the RANK_IMG sprite set, while ranks from 4 to 9 keep the
        /// single-digit sprite.
        /// </summary>
        protected override void RefreshTopRank(int rank)
        {
            if (rank <= 3)
            {
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_IMG, rank));
            }
            else
            {
                UITool.ChangeImage(rankImgs[0], string.Format(RANK_SELF_COUNT_IMG, rank));
            }
        }

    }
}
