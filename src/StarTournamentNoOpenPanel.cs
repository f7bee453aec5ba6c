/*
 * Popup shown when the star tournament isn't open. The close button hides it, and the continue
 * button calls PreparePlayPanel.OnJumpToShowPanel.
 */
using DG.Tweening;
using IxroLia;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	public class StarTournamentNoOpenPanel : BaseUIPanel
	{
		#region property
		private Image closedBtn;
		
		private GameObject continueBtn;
		
		#endregion 
		
		protected override void OnInit()
		{
			InitLayout();
			RegistUIEvent();
		}
		
		private void OnClosedBtnClicked(GameObject go)
		{
			// Hides by the fixed StarTournamentNoOpenPanel id rather than mUIId.
			mUIManager.HideUI((int)UIConst.StagePanelId.StarTournamentNoOpenPanel, UICollection.EUIParentType.UICanvas);
		}
		
		#region ui_widget
		protected void InitLayout()
		{
			closedBtn = this.GetUIComponentByPath<Image>("closedBtn");
			continueBtn = this.GetGameObjectByPath("continueBtn");
		}
		#endregion
		#region ui_event
		protected void RegistUIEvent()
		{
			EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
			EventTriggerListener.BindClicked(continueBtn, OnContinueBtnClicked);
		}
		
		/// <summary>
		/// Does not hide this popup; within this panel only the close button does.
		/// </summary>
		private void OnContinueBtnClicked(GameObject go)
		{
			PreparePlayPanel.OnJumpToShowPanel();
		}
		
		public override UIConst.UIType GetUIType()
		{
			return UIConst.UIType.PopUp;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		#endregion
	}
}
