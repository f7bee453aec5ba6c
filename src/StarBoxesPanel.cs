/*
 * Shows two star-reward tracks, yellow and purple, each with a progress slider, claim buttons and
 * a tier-reward popup. A color's progress is the total star count from DBStageStar minus the bag
 * count of that color's reward item. It is measured against the next ConfStageStarAward tier above
 * that bag count. Claims go through CollectStarsCmd, either directly or after an ad whose
 * completion event is matched back to the color stored before the ad was shown, and both paths end
 * in UpdateStarRewardUI. While the panel is shown, a per-frame check closes the popup on UI
 * contact elsewhere, and a Spine idle-animation chain runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	public class StarBoxesPanel : BaseUIPanel
	{
		#region property
		public static int ONE_LEVEL_MAX_STAR = 3;

		private Button m_BtnClose;
		private Button m_BtnYellowStarReward;
		private Button m_BtnYellowStarRewardAD;
		private Button m_BtnPurpleStarReward;
		private Button m_BtnPurpleStarRewardAD;
		/// <summary>
		/// Color of the reward requested through an ad. It is set before SDKUtil.ShowAD because the
		/// completion event carries only the ad type, which is StarBox for both colors.
		/// </summary>
		private RewardStarType rewardStarType;

		private Button m_BtnYellowIcon1;
		private Button m_BtnPurpleIcon1;
		
		private Button m_BtnYellowIcon2;
		private Button m_BtnPurpleIcon2;
		
		
		private Text m_TextYellowStar;
		private Text m_TextPurpleStar;
		
		private Slider m_SliderYellow;
		private Slider m_SliderPurple;
		
		private GameObject m_YellowStarCanNotGet;
		private GameObject m_PurpleStarCanNotGet;
		
		private GameObject m_ItemRoot;
        /// <summary>
        /// Two entries per color, the star1 and star2 objects. Index 0 is shown while the tier
        /// can't be claimed; index 1, which holds the Spine graphic, is shown while it can.
        /// </summary>
        private List<GameObject> m_YellowStarsRewardImagelist = new List<GameObject>();
		private List<GameObject> m_PurpleStarsRewardImagelist = new List<GameObject>();

		private SkeletonGraphic m_YellowSpineAnim;
		private SkeletonGraphic m_PurpleSpineAnim;

		private List<CollectStarsRewardItem> m_RewardItemlist = new List<CollectStarsRewardItem>();

		/// <summary>
		/// Run on close or hide and then cleared, so one SetAnimCallback call fires it at most
		/// once.
		/// </summary>
		private Action m_AnimCallback;

		private Text m_RewardText;

		/// <summary>
		/// The icon whose click opened the popup. A second click on it closes the popup, and
		/// OnFrameUpdate leaves the popup open while it is the selected object.
		/// </summary>
		private GameObject m_ClickStarIconBtn;

		/// <summary>
		/// True once the Complete handler for that color's Spine track is attached. OnHide detaches
		/// it and clears the flag, so the next refresh attaches it again rather than a second time.
		/// </summary>
		private bool flagYwllowHasInit = false;
		private bool flagPurpleHasInit = false;

		/// <summary>
		/// Next index into animNameList for each color's chain; purple starts one step ahead of
		/// yellow.
		/// </summary>
		private int curIndexYellow = 0;
		private int curIndexPurple = 1;
		
		List<string> animNameList = new List<string>()
		{
			"idle_mobile",
			"idle_mobile2",
			"idle_mobile3",
			"idle_mobile4",
		};
		
		#endregion
		
		protected override void OnInit()
		{
			InitLayout();
			RegistUIEvent();
		}

		public override UIConst.UIType GetUIType()
		{
			return UIConst.UIType.PopUp;
		}

		#region ui_widget
		protected void InitLayout()
		{
			m_BtnClose = this.GetUIComponentByPath<Button>("Content/btnClose");

			m_BtnYellowIcon1 = this.GetUIComponentByPath<Button>("Content/top/yellowBtnRoot/stars/star1/btn");
			m_BtnPurpleIcon1 = this.GetUIComponentByPath<Button>("Content/top/purpleBtnRoot/stars/star1/btn");
			
			m_BtnYellowIcon2 = this.GetUIComponentByPath<Button>("Content/top/yellowBtnRoot/stars/star2/btn/btn");
			m_BtnPurpleIcon2 = this.GetUIComponentByPath<Button>("Content/top/purpleBtnRoot/stars/star2/btn/btn");
			
			m_BtnYellowStarReward = this.GetUIComponentByPath<Button>("Content/top/yellowBtnRoot/btnState/canGet/canGet");
			m_BtnYellowStarRewardAD = this.GetUIComponentByPath<Button>("Content/top/yellowBtnRoot/btnState/canGet/canGetAD");
			m_BtnPurpleStarReward = this.GetUIComponentByPath<Button>("Content/top/purpleBtnRoot/btnState/canGet/canGet");
			m_BtnPurpleStarRewardAD = this.GetUIComponentByPath<Button>("Content/top/purpleBtnRoot/btnState/canGet/canGetAD");

			m_SliderYellow = this.GetUIComponentByPath<Slider>("Content/top/yellowBtnRoot/Slider");
			m_SliderPurple = this.GetUIComponentByPath<Slider>("Content/top/purpleBtnRoot/Slider");
			
			m_TextYellowStar = this.GetUIComponentByPath<Text>("Content/top/yellowBtnRoot/Slider/Text");
			m_TextPurpleStar = this.GetUIComponentByPath<Text>("Content/top/purpleBtnRoot/Slider/Text");

			m_YellowStarCanNotGet = this.GetGameObjectByPath("Content/top/yellowBtnRoot/btnState/canNotGet");
			m_PurpleStarCanNotGet = this.GetGameObjectByPath("Content/top/purpleBtnRoot/btnState/canNotGet");
			
			
			// Index 0 comes from star1 and index 1 from star2; the Spine graphics below are taken
			// from index 1.
			for (int i = 0; i < 2; i++)
			{
				m_YellowStarsRewardImagelist.Add(this.GetGameObjectByPath("Content/top/yellowBtnRoot/stars/star" + (i + 1)));
				m_PurpleStarsRewardImagelist.Add(this.GetGameObjectByPath("Content/top/purpleBtnRoot/stars/star" + (i + 1)));
			}
			
			m_YellowSpineAnim = m_YellowStarsRewardImagelist[1].GetComponentInChildren<SkeletonGraphic>();
			m_PurpleSpineAnim = m_PurpleStarsRewardImagelist[1].GetComponentInChildren<SkeletonGraphic>();
			m_ItemRoot = this.GetGameObjectByPath("Content/items");
			
			m_RewardText = this.GetUIComponentByPath<Text>("Content/items/Text");

			// Three popup slots, Item1 to Item3. UpdateRewardItem uses slot 2 as its layout
			// anchor, so this count must stay at least three.
			for (int i = 0; i < 3; i++)
			{
				GameObject child = this.GetGameObjectByPath("Content/items/content/Item" + (i + 1));
				CollectStarsRewardItem itemUI = Make<CollectStarsRewardItem>(child);
			
				m_RewardItemlist.Add(itemUI);
			}
		}
		#endregion 
		
		#region ui_event
		protected void RegistUIEvent()
		{
			m_BtnClose.onClick.AddListener(OnCloseClicked);
			m_BtnYellowIcon1.onClick.AddListener(OnYellowIconClicked1);
			m_BtnPurpleIcon1.onClick.AddListener(OnPurpleIconClicked1);
			
			// The second star icons call the claim handlers, not the popup handlers, so tapping
			// the claimable star claims it.
			m_BtnYellowIcon2.onClick.AddListener(OnYellowStarRewardClicked);
			m_BtnPurpleIcon2.onClick.AddListener(OnPurpleStarRewardClicked);
			
			m_BtnYellowStarReward.onClick.AddListener(OnYellowStarRewardClicked);
			m_BtnYellowStarRewardAD.onClick.AddListener(OnYellowStarRewardADClicked);
			m_BtnPurpleStarReward.onClick.AddListener(OnPurpleStarRewardClicked);
			m_BtnPurpleStarRewardAD.onClick.AddListener(OnPurpleStarRewardADClicked);

            // Ad completion arrives as a global event handled by OnADPlayCompleted.
            Singleton.Instance.AddClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, OnADPlayCompleted);
        }
		
		private void OnYellowIconClicked1()
		{
			OnYellowIconClicked(m_BtnYellowIcon1.gameObject);
		}
		
		private void OnYellowIconClicked2()
		{
			OnYellowIconClicked(m_BtnYellowIcon2.gameObject);
		}

		/// <summary>
		/// Toggles the yellow reward popup: a repeat click on the same icon while the popup is open
		/// only hides it. Otherwise it shows the next tier's rewards and either the claimable text
		/// or how many stars remain. Example: bag count 10, tiers at 10, 20 and 30, and 15 stars
		/// total give next tier 20, so cur = 5, next = 10, and the text reports 5 left.
		/// </summary>
		private void OnYellowIconClicked(GameObject obj)
		{
			if (m_ItemRoot.activeInHierarchy && m_ClickStarIconBtn == obj)
			{
				m_ItemRoot.SetActive(false);
				return;
			}
			
			m_ClickStarIconBtn = obj;
			m_ItemRoot.SetActive(true);	
			// Both colors share one popup; yellow sets its y to 135 and purple to -292, keeping x
			// and z.
			m_ItemRoot.transform.localPosition = new Vector3(m_ItemRoot.transform.localPosition.x, 135, m_ItemRoot.transform.localPosition.z);
			
			int nextValue = int.MaxValue;
			int nextId = 0;
			RewardStarType itemType = RewardStarType.Yellow;
			int amount = Bag.Inst.GetItemCount(EItemType.YellowStarReward);
			GetNextId(itemType, amount, out nextValue, out nextId);
			
			// If no tier is above amount, nextValue stays int.MaxValue, so next is very large and
			// the remaining count shown is very large.
			int cur = DBStageStar.Inst.GetYellowStar() - amount;
			int next = nextValue - amount;
			bool isCanReward = IsCanReward(cur, next);

			if (isCanReward)
			{
				m_RewardText.text = PackagedLanguage.StarBoxesCanRewardText_toString();
			}
			else
			{
				int leave = Math.Max((next - cur),0);
				m_RewardText.text = string.Format(PackagedLanguage.StarBoxesYellowRewardText_toString(),leave);
			}
			
			UpdateRewardItem(nextId, m_RewardItemlist);
		}
		
		private void OnPurpleIconClicked1()
		{
			OnPurpleIconClicked(m_BtnPurpleIcon1.gameObject);
		}
		
		private void OnPurpleIconClicked2()
		{
			OnPurpleIconClicked(m_BtnPurpleIcon2.gameObject);
		}

		/// <summary>
		/// Same flow as the yellow handler, using the purple star total and the purple reward item.
		/// </summary>
		private void OnPurpleIconClicked(GameObject obj)
		{
			if (m_ItemRoot.activeInHierarchy && m_ClickStarIconBtn == obj)
			{
				m_ItemRoot.SetActive(false);
				return;
			}
			
			m_ClickStarIconBtn = obj;
			m_ItemRoot.SetActive(true);
			m_ItemRoot.transform.localPosition = new Vector3(m_ItemRoot.transform.localPosition.x, -292, m_ItemRoot.transform.localPosition.z);

			int nextValue = int.MaxValue;
			int nextId = 0;
			RewardStarType itemType = RewardStarType.Purple;
			int amount = Bag.Inst.GetItemCount(EItemType.PurpleStarReward);
			GetNextId(itemType, amount, out nextValue, out nextId);
			
			int cur = DBStageStar.Inst.GetPurpleStar() - amount;
			int next = nextValue - amount;
			bool isCanReward = IsCanReward(cur, next);
			
			if (isCanReward)
			{
				m_RewardText.text = PackagedLanguage.StarBoxesCanRewardText_toString();
			}
			else
			{
				int leave = Math.Max((next - cur),0);
				m_RewardText.text = string.Format(PackagedLanguage.StarBoxesPurpleRewardText_toString(),leave);
			}
			
			UpdateRewardItem(nextId, m_RewardItemlist); 
		}
		
		/// <summary>
		/// Without network a tip is shown and nothing is sent. UpdateStarRewardUI is passed as the
		/// reply callback to redraw the row.
		/// </summary>
		private void OnYellowStarRewardClicked()
		{
			if (!NetworkState.IsNetReachable()) {
				SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
				return;
			}
			SingletonBase<CollectStarsCmd>.Instance.SendStageStarAward(RewardStarType.Yellow, UpdateStarRewardUI);
		}

		/// <summary>
		/// Stores the color, then plays the StarBox ad; the claim itself is sent from
		/// OnADPlayCompleted. This log call passes "0", and the completion log passes "1".
		/// </summary>
		private void OnYellowStarRewardADClicked()
		{
			if (!ADManager.Instance.CheckNet())
			{
				return;
			}
			rewardStarType = RewardStarType.Yellow;
			SDKUtil.ShowAD(POthers.EADType.StarBox);
			SDKLogUtil.getInstance().LogAdvertisement(((int)(POthers.EADType.StarBox)).ToString(), "", "0", "", "");
		}
		
		private void OnPurpleStarRewardClicked()
		{
			if (!NetworkState.IsNetReachable()) {
				SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
				return;
			}
			SingletonBase<CollectStarsCmd>.Instance.SendStageStarAward(RewardStarType.Purple, UpdateStarRewardUI);
		}

		private void OnPurpleStarRewardADClicked()
		{
			if (!ADManager.Instance.CheckNet())
			{
				return;
			}
			rewardStarType = RewardStarType.Purple;
			SDKUtil.ShowAD(POthers.EADType.StarBox);
			SDKLogUtil.getInstance().LogAdvertisement(((int)(POthers.EADType.StarBox)).ToString(), "", "0", "", "");
		}

        /// <summary>
        /// Ignores other ad types. For StarBox it sends the claim for the stored color with an
        /// extra true argument that the plain claim buttons don't pass.
        /// </summary>
        private void OnADPlayCompleted(POthers.EADType index)
        {
            if (index == POthers.EADType.StarBox)
            {
                SingletonBase<CollectStarsCmd>.Instance.SendStageStarAward(rewardStarType, UpdateStarRewardUI, true);
                SDKLogUtil.getInstance().LogAdvertisement(((int)(POthers.EADType.StarBox)).ToString(), "", "1", "", "");
            }
        }

        #endregion

        #region ui_logic
        /// <summary>
        /// Finds the smallest starCount strictly above amount among rows of the given color, along
        /// with that row's id. Example: rows at 10, 20 and 30 with amount 10 give 20, while amount
        /// 30 leaves int.MaxValue and id 0. On equal counts the first row in the array wins, since
        /// a later tie isn't strictly smaller.
        /// </summary>
        void GetNextId(RewardStarType itemType, int amount, out int nextValue, out int nextId)
		{
			var list = ConfStageStarAward.array;
			nextValue = int.MaxValue;
			nextId = 0;
			foreach (var item in list)
			{
				if (item.starType == (int)itemType)
				{
					if (item.starCount > amount && item.starCount < nextValue)
					{
						nextValue = item.starCount;
						nextId = item.id;
					}
				}
			}
		}

		/// <summary>
		/// Redraws one color's row from amount, the bag count of its reward item. It sets the
		/// cur/next text and the slider fill, and chooses between the claim buttons and the
		/// disabled state and between the two star images.
		/// </summary>
		private void UpdateStarRewardUI(RewardStarType itemType, int amount)
		{	
			var list = ConfStageStarAward.array;
			int nextValue = int.MaxValue;
			int nextId = 0;
			GetNextId(itemType, amount, out nextValue, out nextId);
		   
			if (itemType == RewardStarType.Yellow)
			{			
				int cur = DBStageStar.Inst.GetYellowStar() - amount;
				int next = nextValue - amount;
				m_TextYellowStar.text = (cur) + "/" +(next);
		   
				// Example: cur 5 and next 10 give 0.5. Once cur reaches next the ratio is 1 or
				// more, which the Slider clamps to its maximum.
				m_SliderYellow.value = (float)cur / (float)next;
		   
				bool isCanReward = IsCanReward(cur, next);
		   
				// The claim button's parent holds both the normal and ad claim buttons, so both
				// appear or hide together.
				m_BtnYellowStarReward.transform.parent.gameObject.SetActive(isCanReward);
				m_YellowStarCanNotGet.SetActive(!isCanReward);
		   
				m_YellowStarsRewardImagelist[0].SetActive(!isCanReward);
				m_YellowStarsRewardImagelist[1].SetActive(isCanReward);
		   
				// The first refresh after show starts the yellow chain: a non-looping idle plays,
				// and each completion schedules the next entry of animNameList.
				if (!flagYwllowHasInit)
				{
					flagYwllowHasInit = true;
					m_YellowSpineAnim.AnimationState.SetAnimation(0, animNameList[0], false);
					m_YellowSpineAnim.AnimationState.Complete += OnYellowIdleAnimEnd;
				}
			}
		   
			else if (itemType == RewardStarType.Purple)
			{  
				int cur = DBStageStar.Inst.GetPurpleStar() - amount;
				int next = nextValue - amount;
				m_TextPurpleStar.text = (cur) + "/" +(next);
		   
				m_SliderPurple.value = (float)cur / (float)next;

				bool isCanReward = IsCanReward(cur, next);
		   
				m_BtnPurpleStarReward.transform.parent.gameObject.SetActive(isCanReward);
				m_PurpleStarCanNotGet.SetActive(!isCanReward);
		   
				m_PurpleStarsRewardImagelist[0].SetActive(!isCanReward);
				m_PurpleStarsRewardImagelist[1].SetActive(isCanReward);
			}
		   
			// This block sits outside the color branches, so the first refresh of either color
			// starts the purple chain.
			if (!flagPurpleHasInit)
			{
				flagPurpleHasInit = true;
				m_PurpleSpineAnim.AnimationState.SetAnimation(0, animNameList[0], false);
				m_PurpleSpineAnim.AnimationState.Complete += OnPurpleIdleAnimEnd;
			}
		}
		
		/// <summary>
		/// Complete fires at the end of each non-looping animation. The replay goes through a task
		/// so it can wait first.
		/// </summary>
		void OnYellowIdleAnimEnd(TrackEntry trackentry)
		{
			TaskManager.Instance.CreateTask(PlayYellowIdleAnimation());
		}
		
		void OnPurpleIdleAnimEnd(TrackEntry trackentry)
		{
			TaskManager.Instance.CreateTask(PlayPurpleIdleAnimation());
		}

		/// <summary>
		/// Waits 0.2 to 1 seconds, plays the next name if the graphic is active, and advances the
		/// index either way, wrapping at the end of the list. Yellow plays names 0, 0, 1, 2, 3, 0
		/// and so on, because its index is still 0 after the initial name 0. Purple plays 0, 1, 2,
		/// 3, 0 and so on.
		/// </summary>
		IEnumerator PlayYellowIdleAnimation()
		{
			yield return TaskManager.Instance.GetWaitForSecond(UnityEngine.Random.Range(0.2f, 1f));
			if (m_YellowSpineAnim.gameObject.activeInHierarchy)
			{
				m_YellowSpineAnim.AnimationState.SetAnimation(0, animNameList[curIndexYellow], false);
			}
			
			curIndexYellow++;
			if (curIndexYellow >= animNameList.Count)
			{
				curIndexYellow = 0;
			}
		}

		IEnumerator PlayPurpleIdleAnimation()
		{
			yield return TaskManager.Instance.GetWaitForSecond(UnityEngine.Random.Range(0.2f, 1f));
			if (m_PurpleSpineAnim.gameObject.activeInHierarchy)
			{
				m_PurpleSpineAnim.AnimationState.SetAnimation(0, animNameList[curIndexPurple], false);
			}

			curIndexPurple++;
			if (curIndexPurple >= animNameList.Count)
			{
				curIndexPurple = 0;
			}
		}
		
		/// <summary>
		/// Fills popup slots in order from the tier's up to three rewards, skipping any reward
		/// whose id or count is zero, and shows only the filled slots. The slots are laid out left
		/// of slot 2, which is never moved. If Get returns null, nothing changes and the slots keep
		/// their previous content.
		/// </summary>
		private void UpdateRewardItem(int itemId, List<CollectStarsRewardItem> list)
		{
			ConfStageStarAward confitem = ConfStageStarAward.Get(itemId);

			if (confitem != null)
			{
				int showNumber = 0;
				if (confitem.rewardItem1 != 0 && confitem.rewardItem1Count != 0)
				{
					showNumber++;
				}
				if (confitem.rewardItem2 != 0 && confitem.rewardItem2Count != 0)
				{
					showNumber++;
				}
				if (confitem.rewardItem3 != 0 && confitem.rewardItem3Count != 0)
				{
					showNumber++;
				}
				int count = 0;
				if (confitem.rewardItem1 != 0 && confitem.rewardItem1Count != 0)
				{
					list[count++].Refresh(confitem.rewardItem1, confitem.rewardItem1Count);
				}
				if (confitem.rewardItem2 != 0 && confitem.rewardItem2Count != 0)
				{
					list[count++].Refresh(confitem.rewardItem2, confitem.rewardItem2Count);
				}
				if (confitem.rewardItem3 != 0 && confitem.rewardItem3Count != 0)
				{
					list[count++].Refresh(confitem.rewardItem3, confitem.rewardItem3Count);
				}
				
				for (int i = 0; i < list.Count; i++)
				{
					list[i].gameObject.SetActive(i < showNumber);
				}

				// Offsets in x from slot 2: one reward puts slot 0 85 to its left. Two rewards put
				// slots 0 and 1 at 130 and 30 to its left. Three rewards put them at 170 and 85 to
				// its left, with slot 2 shown in place.
				if (showNumber == 1)
				{
					list[0].gameObject.transform.localPosition =
						list[2].gameObject.transform.localPosition + Vector3.left * 85;
				}
				else if (showNumber == 2)
				{
					list[0].gameObject.transform.localPosition =
						list[2].gameObject.transform.localPosition + Vector3.left * 130;
					list[1].gameObject.transform.localPosition =
						list[2].gameObject.transform.localPosition + Vector3.left * 30;
				}
				else if (showNumber == 3)
				{
					list[0].gameObject.transform.localPosition =
						list[2].gameObject.transform.localPosition + Vector3.left * 170;

						list[1].gameObject.transform.localPosition =
						list[2].gameObject.transform.localPosition + Vector3.left * 85;
				}
			}
		}
		
		/// <summary>
		/// Claimable once the stars gathered since the claimed threshold reach the gap to the next
		/// tier; equal counts qualify.
		/// </summary>
		bool IsCanReward(int cur, int next)
		{
			return (cur >= next);
		}

		/// <summary>
		/// A non-null param must be a boxed bool, or the cast throws; without one the value
		/// defaults to true.
		/// </summary>
		protected override void OnShow(object param = null)
		{
			bool isFirstReward = true;
			if (param != null)
			{
				isFirstReward = (bool)param;
			}
			
			InitUI(isFirstReward);
		}
		
		/// <summary>
		/// Hides the popup and draws both rows from local bag counts. It then sends the open
		/// request with UpdateStarRewardUI as callback, so the rows can be redrawn from its reply.
		/// </summary>
		public void InitUI(bool isFirstReward)
		{
			m_ItemRoot.SetActive(false);
			
			int yellowStarCount = Bag.Inst.GetItemCount(EItemType.YellowStarReward);
			UpdateStarRewardUI(RewardStarType.Yellow, yellowStarCount);

			int purpleStarCount = Bag.Inst.GetItemCount(EItemType.PurpleStarReward);
			UpdateStarRewardUI(RewardStarType.Purple, purpleStarCount);
			
			SingletonBase<CollectStarsCmd>.Instance.SendStarRewardOpenCmd(UpdateStarRewardUI, null);
		}

		/// <summary>
		/// Compares the stars earned over minLevel to maxLevel inclusive with the per-level maximum
		/// times the level count; only an exact match counts. Example: levels 1 to 10 with a
		/// per-level maximum of 3 need exactly 30.
		/// </summary>
		public bool IsFullStar(ConfStageFullStarAward item)
		{
			var total = item.maxLevel - item.minLevel + 1;
			var star = CollectStarsPanel.ONE_LEVEL_MAX_STAR * total;
			var stagestar = DBStageStar.Inst.SumStarCount(item.minLevel, item.maxLevel);
			return star == stagestar;
		}
		#endregion 

		#region ui_callback
		/// <summary>
		/// Hides through the UI manager by this panel's id, then runs the pending callback.
		/// </summary>
		private void OnCloseClicked()
		{
			mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
			if (m_AnimCallback != null)
			{
				m_AnimCallback();
				m_AnimCallback = null;
			}
		}
		
		public void SetAnimCallback (Action callback)
		{
			m_AnimCallback = callback;
		}
		
		/// <summary>
		/// Also runs the pending callback. It detaches the Spine Complete handlers so that a later
		/// show reattaches each one once.
		/// </summary>
		protected override void OnHide()
		{
			base.OnHide();
			if (m_AnimCallback != null)
			{
				m_AnimCallback();
				m_AnimCallback = null;
			}

			if (flagYwllowHasInit)
			{
				flagYwllowHasInit = false;
				m_YellowSpineAnim.AnimationState.Complete -= OnYellowIdleAnimEnd;
			}
			
			if (flagPurpleHasInit)
			{
				flagPurpleHasInit = false;
				m_PurpleSpineAnim.AnimationState.Complete -= OnPurpleIdleAnimEnd;
			}
		}

        /// <summary>
        /// Closes the popup when the pointer, or the first touch on mobile, is over a UI object and
        /// the selected object is not the icon that opened it. On desktop this test runs on every
        /// frame the pointer is over UI, with no click required.
        /// </summary>
        public override void OnFrameUpdate(float delta)
        {
	        if (!mRoot.activeSelf)
	        {
		        return;
	        }

	        if (Application.isMobilePlatform)
	        {
		        if (Input.touchCount > 0)
		        {
			        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
			        {
				        if (m_ItemRoot.activeSelf &&  UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != m_ClickStarIconBtn)
				        {
					        OnPopRewardItemLayerClose();
				        }
			        }
		        }
	        }
	        else
	        {
		        if(UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		        {
			        if (m_ItemRoot.activeSelf &&  UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != m_ClickStarIconBtn)
			        {
				        OnPopRewardItemLayerClose();
			        }
		        }
	        }
            
        }

        private void OnPopRewardItemLayerClose()
        {
	        m_ItemRoot.SetActive(false);
        }
        #endregion
        
        
        /// <summary>
        /// Unregisters the ad handler so the destroyed panel stops receiving completion events.
        /// </summary>
        protected override void OnDestroy()
		{
			base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, OnADPlayCompleted);
        }
	}
}
