/*
 * Shows one reward slot. Refresh fills the icon, count, time-limit marker and background from an
 * ADRewardData, and a click on the slot is passed to the owning ADHubPanel. OnInit must run before
 * Refresh, since it looks up every child part that Refresh uses.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	public class ADRewardItem : GameUIComponent
	{
		public Transform self;
		Button btn;
		UIButtonScale btnScale;
		public Image imgIcon;
		public Text txtCount;
		public GameObject limitGo;

		Image bg;
		Image unlockIcon;

		protected override void OnInit()
		{
			base.OnInit();

			imgIcon = GetUIComponentByPath<Image>("icon");
			txtCount = GetUIComponentByPath<Text>("count");
			limitGo = GetGameObjectByPath("limitGo");
			unlockIcon = GetUIComponentByPath<Image>("unlocked");
			bg = GetUIComponentByPath<Image>("openBg");

			// The Button sits on the icon's parent, so that parent object is the clickable area.
			self = imgIcon.transform.parent;
			btn = self.GetComponent<Button>();
			EventTriggerListener.BindClicked(btn.gameObject, OnItemClicked);
		}

		public void Refresh(ADRewardData data)
		{
			ConfItem confItem = ConfItem.Get(data.itemId);
			if (confItem == null)
			{
				Debug.LogError("找不到 itemId : " + data.itemId + " 的物品");
			}
			UITool.ChangeImage(imgIcon, confItem.minIcon);

			// Item 38 gets a unit suffix after its number; every other item shows the bare
			// formatted count.
			if (data.itemId == 38)
			{
				txtCount.text = StrTools.GetNumStr(data.itemCount) + "分钟";
			}
			else
			{
				txtCount.text = StrTools.GetNumStr(data.itemCount);
			}

			// Any nonzero timeLimit in the item config shows the limit marker.
			var showLimit = confItem.timeLimit != 0;
			UITool.SetGoActive(showLimit, limitGo);

			//已领取状态下一定是解锁的,完成但并未解锁的状态下是临时状态下不显示;
			switch (data.gainState)
			{
				case ERewardState.Unlocked:
					UITool.ChangeImage(bg, "advertisement_bg_kuang.png");
					UITool.SetGoActive(true, unlockIcon.gameObject);
					break;
				case ERewardState.Open:
					UITool.ChangeImage(bg, "advertisement_bg_kuang01.png");
					UITool.SetGoActive(false, unlockIcon.gameObject);
					break;
				case ERewardState.Locked:
					UITool.ChangeImage(bg, "advertisement_bg_kuang.png");
					UITool.SetGoActive(false, unlockIcon.gameObject);
					break;
			}

			// Only the Open state is clickable; Unlocked and Locked slots stay disabled, and a
			// state outside the switch keeps the previous background.
			var canClick = data.gainState == ERewardState.Open;
			btn.interactable = canClick;
		}

		void OnItemClicked(GameObject go)
		{
			// The click carries no slot data, so the panel itself decides what happens next.
			var panel = LogicHandler as ADHubPanel;
			panel.OnRewardItemClicked();
		}
	}
}
