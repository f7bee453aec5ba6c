/*
 * Draws one row of the guild ranking list: the guild name, its star count, a province-city text,
 * and a rank shown either as a top icon or as one or two digit images. Refresh writes the name,
 * stars, city and rank layout together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia {
	public class GuildRankRecord : GameUIComponent, IScrollRecord
	{
		public int Index{ get; set; }
		/// <summary>
		/// Icon name for ranks 3 and below, filled in with the rank.
		/// </summary>
		protected const string RANK_IMG = "guide_icon_{0}";
		/// <summary>
		/// Digit image name; the digit is appended after a literal 0.
		/// </summary>
		protected const string RANK_SELF_COUNT_IMG = "txt_rank_0{0}";

		public Image[] rankImgs;
		/// <summary>
		/// A separate image for the top-rank icon, unlike GuildMemberRecord, which reuses its first
		/// digit slot for that icon.
		/// </summary>
		public Image rankTopImg;
		Text name;
		Text starCount;
		Text starFilter;
		Image bgImg;
		Text city;

		public RectTransform RectTransform{
			get {
				return gameObject.transform as RectTransform;
			}
		}

		protected override void OnInit()
		{
			base.OnInit();
			bgImg = GetUIComponentByPath<Image>("bg");
			rankImgs = new Image[2];
			for (int i = 0; i < 2; i++) {
				rankImgs[i] = GetUIComponentByPath<Image>("bg/rank/rankImage" + (i +1));
			}
			name = GetUIComponentByPath<Text>("bg/name");
			starCount = GetUIComponentByPath<Text>("bg/star/value");
			starFilter = GetUIComponentByPath<Text>("bg/star/filter");
			rankTopImg = GetUIComponentByPath<Image> ("bg/rankTop/rankImage1");
			city = GetUIComponentByPath<Text> ("bg/city");
		}

		public virtual void Refresh(GuildRankData data){
			RefreshRank (data.rank);
			name.text = data.name;
			starCount.text = StrTools.GetNumStr (data.starCount);
			// CityUtil turns the province and city ids into names, which are joined with a hyphen.
			city.text = string.Format("{0}-{1}", CityUtil.GetName (data.province), CityUtil.GetName (data.city));

		}

		/// <summary>
		/// Exactly one of three layouts is active: the top icon for ranks 3 and below, two digits
		/// for 10 and above, and one digit for 4 to 9. Each branch hides the images the other
		/// branches use. For example, rank 15 shows txt_rank_01 and txt_rank_05 with the top icon
		/// hidden.
		/// </summary>
		protected void RefreshRank(int rank)
		{
			if (rank <= 3) {
				
				UITool.SetGoActive (true,rankTopImg.gameObject);
				UITool.SetGoActive (false, rankImgs [0].gameObject, rankImgs [1].gameObject);
				UITool.ChangeImage (rankTopImg, string.Format (RANK_IMG, rank));
			}else if(rank >= 10){
				UITool.SetGoActive (true, rankImgs [0].gameObject, rankImgs [1].gameObject);
				UITool.SetGoActive (false, rankTopImg.gameObject);
				UITool.ChangeImage (rankImgs [0], string.Format (RANK_SELF_COUNT_IMG, rank / 10));
				UITool.ChangeImage (rankImgs [1], string.Format (RANK_SELF_COUNT_IMG, rank % 10));
			}else{
				UITool.SetGoActive (true,rankImgs[0].gameObject);
				UITool.SetGoActive (false, rankTopImg.gameObject, rankImgs [1].gameObject);
				UITool.ChangeImage (rankImgs [0], string.Format (RANK_SELF_COUNT_IMG, rank));
			}
		}

		/// <summary>
		/// Overridable hook that only swaps the first digit image and leaves its visibility
		/// unchanged.
		/// </summary>
		protected virtual void RefreshTopRank(int rank)
		{
			UITool.ChangeImage (rankImgs [0], string.Format (RANK_SELF_COUNT_IMG, rank));
		}
	}
}
