/*
 * Runs as a main-panel animation step that plays the level button's animation only after a normal
 * entry that moved on to a new level, then reports completion to the base callback with false.
 */
using System;

namespace IxroLia {
	public class LevelUnlockedAnimation : BaseMainPanelAnim {
		LevelButton _levelButton = null;
		StarActBtn starActBtn = null;
		
		public LevelUnlockedAnimation(Action<bool> onComplete) : base(onComplete) {
			// Looks up the main panel's home panel here, so the panel must already exist when this
			// animation is constructed.
			MainPanel panel = StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas) as MainPanel;
			if (_levelButton == null) {
				_levelButton = panel.homePanel.levelBtn;
			}
			if (starActBtn == null) {
				starActBtn = panel.homePanel.starActBtn;
			}
		}

		public override void Process() {
			if (LevelManager.Instance.MovedToNextLevel && LevelManager.Instance.LevelEnterType == LevelEnterType.Normal) {
				_levelButton.PlayButtonAnimation();
			}

			OnOver();
		}

		void OnOver() {
			if (finishCallBack != null) {
				finishCallBack(false);
			}
		}
	}
}
