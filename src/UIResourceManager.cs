/*
 * Loads UI panel prefabs from asset bundles and keeps them in a static name-to-prefab map that any
 * code can read. A small login set is loaded first as one grouped request run through a coroutine.
 * The larger set is requested one prefab at a time, and each completion advances the loading bar.
 * The instance is a lazily created singleton that joins the frame loop on Startup and leaves it on
 * Terminate. The release methods unload bundles and drop the matching map entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia {
	public class UIResourceManager : ILifeCycle, IUpdateListener, IDisposeData {

		private static UIResourceManager instance;
		/// <summary>
		/// Static, so entries are shared by every caller and outlive the instance.
		/// </summary>
		public static Dictionary<string, GameObject> mUIPrefabs = new Dictionary<string, GameObject>();

		private string[] loginUIPrefabName = new string[] {
		"WaitingPanel.prefab",
		"MainPanel.prefab",
		"GameLoadingPanel.prefab",
		"GamePlayPanel.prefab",
		"UIBlackBackPanel.prefab"
	};

		private string[] otherUIPrefabName = new string[] {
		"SettingPanel.prefab",
		"PreparePlayPanel.prefab",
		"BuyGoodPanel.prefab",
		"SimpleTipPanel.prefab",
		"BodyStrengthPanel.prefab",
		"ChangeNamePanel.prefab",
		"TipPanel.prefab",
		"WinClearPanel.prefab",
		"LoseClearPanel.prefab",
		"BulletinPanel.prefab",
		"OpenRewardPanel.prefab",
		"CarBGPanel.prefab",
		"WinLogoPanel.prefab",
		
		"ExtraFiveStepsPanel.prefab",
		"EffectInfoPanel.prefab",
		"ConfirmQuitPanel.prefab",
		"TutorialPanel.prefab",

		"LimitedGameTaskPanel.prefab",
		"SwitchBagVersionPanel.prefab",
		"SelfInfoPanel.prefab",
		"EmailPanel.prefab",

		"EmailOpenPanel.prefab",
		"FirstLoginPanel.prefab",
		"NetTipPanel.prefab",
		"JiangLiYuPanel.prefab",

		"MarqueePanel.prefab",
		"BoxTipPanel.prefab",
		"SelectServerPanel.prefab",
		"BossAppearPanel.prefab",

		"GMSuperLoginPanel.prefab",
		"BadNetPanel.prefab",
		"WaitingADPanel.prefab",
		"HongBaoPanel.prefab",

		"CashOutPanel.prefab",
		"ADAddCoinsPanel.prefab",
		"ChuXuHongBaoPanel.prefab",

		"ActivityPopPanel.prefab", "ActivityRulePanel.prefab", "CakeTowerPanel.prefab", "ChineseValentineGetRewardPanel.prefab",
		"ChineseValentinePanel.prefab", "CollectGetRewardPanel.prefab", "CollectStarsPanel.prefab", "ComicPanel.prefab",
		"ConfirmChangeNamePanel.prefab", "ConfirmPanel.prefab", "EndPlayPanel.prefab", "FirstThreeStarPanel.prefab",
		"FruitPartyPanel.prefab", "GMAddCoinsPanel.prefab", "GuildBattlePanel.prefab", "GuildBattlePreparePanel.prefab",
		"GuildDetailInfoPanel.prefab", "GuildSkillTipPanel.prefab", "LoseHeartPanel.prefab", "MonthCardPanel.prefab",
		"NoStepNumberPanel.prefab", "PlayInfoPanel.prefab", "RegressionGiftPanel.prefab", "RegressionTipPanel.prefab",
		"RentTipPanel.prefab", "SelectBadgePanel.prefab", "ShareRoleInfoPanel.prefab", "ShareWinPanel.prefab",
		"ShopBottlePanel.prefab", "ShopPanel.prefab", "Sign7Panel.prefab", "StarBoxesPanel.prefab",
		"StarChangllgeInfoPanel.prefab", "StarTournamentNoOpenPanel.prefab", "StarTournamentPanel.prefab", "StoryDramaPanel.prefab",
		"TeamEditPanel.prefab", "TeamGiftBoxPanel.prefab", "TeamInfoPanel.prefab", "TeamPanel.prefab",
		"TurntablePanel.prefab", "WeekSignPanel.prefab", "WelfareGiftPanel.prefab", "YiYuanPanel.prefab",
		"ADHubPanel.prefab"
	};
		/// <summary>
		/// Total requested by the last LoadUIAssets call and the number of callbacks seen since
		/// then; their ratio drives the progress bar.
		/// </summary>
		private int otherUIPrefabCount = 0;
		private int otherUIPrefabCountLoaded = 0;

		public UIResourceManager () {
		}

		public static UIResourceManager getInstance () {
			if (instance == null) {
				instance = new UIResourceManager ();
			}
			return instance;
		}

		/// <summary>
		/// Duplicate names are ignored, so the first prefab registered under a name is kept.
		/// </summary>
		public void AddUIPrefab (string name, GameObject prefab) {
			if (!mUIPrefabs.ContainsKey (name)) {
				mUIPrefabs.Add (name, prefab);
			}
		}

		/// <summary>
		/// Yielding the grouped operation lets a caller's coroutine wait until the login prefabs
		/// finish; the callback fills the map.
		/// </summary>
		public IEnumerator LoadPreAssets () {
			AssetBundleDataGroup operation = AssetBundleManager.GetInstance ().LoadAssetsAsyncByName (loginUIPrefabName, LoadPreAssetsCallBack);
			yield return operation;
		}

		void LoadPreAssetsCallBack (List<AssetBundleData> data) {
			for (int i = 0; i < data.Count; i++) {
				AddUIPrefab (data [i].Name, data [i].GetAsset<GameObject> ());
			}
		}

		public void LoadUIAssets () {
			otherUIPrefabCount = otherUIPrefabName.Length;
			for (int i = 0; i < otherUIPrefabCount; i++) {
				AssetBundleManager.GetInstance ().LoadAssetAsyncByName (otherUIPrefabName [i], LoadUIAssetsCallBack);
			}
		}

		void LoadUIAssetsCallBack (AssetBundleData data) {
			if (data != null) {
				AddUIPrefab (data.Name, data.GetAsset<GameObject> ());
			}

			// A null result still counts as finished, so a missing asset does not stall the count.
			// The counter resets to zero on the last callback so a later call starts fresh.
			otherUIPrefabCountLoaded++;
			if (otherUIPrefabCount == otherUIPrefabCountLoaded) {
				otherUIPrefabCountLoaded = 0;
				LoadingStage.SetLoadingProgress (LoadingStage.maxProgress, "");
			} else {
				// Integer math: with 80 requests and 20 done, 60 + 800 / 80 gives 70.
				LoadingStage.SetLoadingProgress (60 + 40 * otherUIPrefabCountLoaded / otherUIPrefabCount, "");
			}
		}

		public void Startup () {
			GameFrame.Instance ().AddUpdateListener (this);
		}

		/// <summary>
		/// Unloads only the bundle that ResManager finds for the first login prefab name and
		/// removes that one map entry; the other login prefabs stay loaded.
		/// </summary>
		public void releaseLoginUI () {
			var abIndexer = ResManager.getInstance ().GetABIndexer (loginUIPrefabName [0]);
			AssetBundleManager.GetInstance ().unloadAssetBundle (abIndexer.ab.bundle);
			mUIPrefabs.Remove (loginUIPrefabName [0]);
		}

		/// <summary>
		/// Each prefab name is passed directly as the bundle name to unload, then its map entry is
		/// dropped.
		/// </summary>
		public void releaseOtherUI () {
			for (int i = 0; i < otherUIPrefabName.Length; i++) {
				string abName = otherUIPrefabName [i];
				AssetBundleManager.GetInstance ().unloadAssetBundle (abName);
				mUIPrefabs.Remove (abName);
			}
		}

		public void Terminate () {
			GameFrame.Instance ().RemoveUpdateListener (this);
		}

		/// <summary>
		/// Registered as an update listener but does no per-frame work.
		/// </summary>
		public void FrameUpdate (float deltaTime) {
		}

		#region IDisposeData implementation
		public void DisposeData () {
		}
		#endregion
	}
}
