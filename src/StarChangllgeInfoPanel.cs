/*
 * Shows a star challenge info popup containing a fixed description text and a scrolling list of
 * rank ranges, each with a reward icon and count. The list data is built once at init from
 * ConfActReward.array by merging consecutive rows that share reward type and Num into one rank
 * range. ExScrollView then creates items through OnInitItem and fills them by index through
 * OnItemUpdate.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxroLia;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	/// <summary>
	/// One list row: an inclusive rank range, the sprite name for the reward, and the reward count.
	/// </summary>
	public class StarChangllengeRankData
	{
		public int m_RankMin;
		public int m_RankMax;
		public string m_RewardImg;
		public int m_RewardNum;
	}
	
	public class StarChangllengeRankItem : GameUIComponent
	{
		private Text m_RankText;
		private Image m_RewardImg;
		private Text m_RewardNum;

		protected override void OnInit()
		{
			base.OnInit();
			m_RankText = this.GetUIComponentByPath<Text>("Rank");
			m_RewardImg = this.GetUIComponentByPath<Image>("Reward/Image");
			m_RewardNum = this.GetUIComponentByPath<Text>("Reward/Bg/value");
		}

		/// <summary>
		/// Shows a single rank when min equals max and a min-max range otherwise, then sets the
		/// sprite by name and the count.
		/// </summary>
		public void UpdateItem(StarChangllengeRankData data)
		{
			if (data.m_RankMin == data.m_RankMax)
			{
				m_RankText.text = "第 " + data.m_RankMin + " 名";
			}
			else
			{
				m_RankText.text = "第 " + data.m_RankMin + " - " + data.m_RankMax +" 名";
			}
			
			UITool.ChangeImage(m_RewardImg, data.m_RewardImg);
			m_RewardNum.text = data.m_RewardNum.ToString();
		}
	}
	
	public class StarChangllgeInfoPanel : BaseUIPanel
	{
		#region property
		
		private List<StarChangllengeRankData> m_Data;
		
		private GameObject m_CloseBtn;
		private GameObject m_RewardObj;
		private GameObject m_DesObj;
		private ExScrollView m_ScrollView;
		private Text m_Des;
		
		#endregion
		
		protected override void OnInit()
		{
			InitLayout();
			RegistUIEvent();
		}
		
		#region ui_widget
		protected void InitLayout()
		{
			m_CloseBtn = this.GetGameObjectByPath("bg/closeBtn");
			m_RewardObj = this.GetGameObjectByPath("bg/Container/Reward");
			m_DesObj = this.GetGameObjectByPath("bg/Container/Des");
			m_ScrollView = this.Make<ExScrollView>("bg/Container/Reward/ScrollView");
			m_Des = this.GetUIComponentByPath<Text>("bg/Container/Des/Des");
			m_Des.text = PackagedLanguage.StarChallenge_Info_toString();

			GameObject item = this.GetGameObjectByPath("bg/Container/Reward/ScrollView/Viewport/Content/StarChangllengeRankItem");
			// Hands the template row object to the scroll view, with OnItemUpdate and OnInitItem
			// as its callbacks.
			m_ScrollView.OnLoadInit(item, 1, null, OnItemUpdate, null, OnInitItem,new Vector2(100,110),Vector2.zero,Vector2.zero);
			m_Data = new List<StarChangllengeRankData>();
			
			// The data must be built before ResetContent, which is given its count.
			MakeData();
			m_ScrollView.ResetContent(m_Data.Count);
		}

		/// <summary>
		/// Walks the rows in array order. A change in type or Num closes the current record and
		/// opens a new one starting at that row's id, while a repeat adds one to RankMax; the first
		/// record starts at rank 1. Example: ids 1 to 5 as (A,10), (A,10), (B,5), (B,5), (B,5) give
		/// ranks 1-2 with 10 of A and ranks 3-5 with 5 of B. Matching rows that aren't adjacent
		/// form separate records.
		/// </summary>
		private void MakeData()
		{
			StarChangllengeRankData data = new StarChangllengeRankData();
			int type = -1;
			int num = -1;
			foreach (var item in ConfActReward.array)
			{
				if (item.type != type || item.Num != num)	//数量或奖池内容不同, 则新开一条记录 
				{
					if (type == -1)
					{
						SetImageData(data, item.type);
						type = item.type;
						num = item.Num;
						data.m_RewardNum = item.Num;
						data.m_RankMin = data.m_RankMax = 1;
					}
					else 
					{
						m_Data.Add(data); 
						data = new StarChangllengeRankData();
						type = item.type;
						num = item.Num;
						data.m_RankMin = data.m_RankMax = item.id;	//和上一次排名数量或者内容不一样的情况下, id可以直接覆盖 
						data.m_RewardNum = item.Num;
						SetImageData(data, item.type);
					}
				}
				else
				{
					data.m_RankMax++;	//奖励数量内容都相同情况下，计算排名 
				}
			}
			// Adds the last open record; with an empty array this is the blank default record.
			m_Data.Add(data);
		}

		/// <summary>
		/// Maps an item type to a sprite name; types not listed leave m_RewardImg null.
		/// </summary>
		private void SetImageData(StarChangllengeRankData data, int type)
		{
			EItemType itemType = (EItemType) type;
			switch (itemType)
			{
				case EItemType.Coins:
					data.m_RewardImg = "P_gold";
					break;
				case EItemType.Hammer:
					data.m_RewardImg = "P_chuizi";
					break;
				case EItemType.Anvil:
					data.m_RewardImg = "p_chengtuo";
					break;
				case EItemType.BoxingGlove:
					data.m_RewardImg = "P_shose";
					break;
				case EItemType.BeforePlayThreeStep:
					data.m_RewardImg = "p_three";
					break;
				case EItemType.Rocket:
					data.m_RewardImg = "P_rocket";
					break;
				case EItemType.Bomb:
					data.m_RewardImg = "P_zhadan";
					break;
				case EItemType.Dice:
					data.m_RewardImg = "P_fang";
					break;
				case EItemType.FiveStep:
					data.m_RewardImg = "p_five";
					break;
				case EItemType.FakeDiamond:
					data.m_RewardImg = "p_diamod";
					break;
				case EItemType.LowLifeBottle:
					data.m_RewardImg = "linshitubiao01";
					break;
				case EItemType.MidLifeBottle:
					data.m_RewardImg = "linshitubiao02";
					break;
				case EItemType.HighLifeBottle:
					data.m_RewardImg = "linshitubiao03";
					break;
			}
		}
		#endregion

		#region ui_event
		protected void RegistUIEvent()
		{
			EventTriggerListener.BindClicked(m_CloseBtn, OnCloseClicked);
		}

		private void OnInitItem(GameObject go)
		{
			Make<StarChangllengeRankItem>(go);
		}

		/// <summary>
		/// Looks the row component up through the object's EventParam and redraws it from m_Data at
		/// that index.
		/// </summary>
		private void OnItemUpdate(int index, GameObject go)
		{
			var data = m_Data[index];
			go.GetComponent<EventParam>().GetUI<StarChangllengeRankItem>().UpdateItem(data);
		}
		
		private void OnCloseClicked(GameObject go)
		{
			mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
		}
		#endregion 
		public override UIConst.UIType GetUIType()

		{
			return UIConst.UIType.PopUp;
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
