/*
 * Runs one match-puzzle level as a lazily created singleton that holds the board grid, the goal
 * counters, the moves left and a level state. SetState carries out the side effects of each state
 * change, and Update drives the other board managers every frame according to that state. A tap
 * reaches OnCellTouched, which either hands it to prop use or to NormalCellTouch. NormalCellTouch
 * spends a move, explodes the matched cells through ExplodeCell and lowers goals through
 * DecreaseGoal until every goal count is zero. An integer block counter rejects taps while it is
 * above zero. On tall boards a window of ShowHeight rows is copied out of realCells into cells,
 * starting at row CurHeight.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace IxroLia
{
	public class LevelManager
	{
		/// <summary>
		/// Backing field for Instance. Nothing here clears it, so every field outlives a level and
		/// has to be restored through Reset or Init.
		/// </summary>
		private static LevelManager _lvManager;

		/// <summary>
		/// Same three-second span that StartSpecialHit uses to ignore a new special hit after the
		/// last one started.
		/// </summary>
		public const float SpecialHitTime = 3f;

		/// <summary>
		/// Nine slots, any of which may be null; OnScrollEnd sets isFilling on each non-null entry
		/// after the window is refilled.
		/// </summary>
		public Cell[] fillingCells = new Cell[9];

		public List<Cell> exFillingCells = new List<Cell>();

		/// <summary>
		/// Each of the three arrays holds nine lists; Reset creates missing lists and empties
		/// existing ones, so they are never null after Reset.
		/// </summary>
		public List<int>[] intervelFillGroups = new List<int>[9];

		public List<int>[] fillGroups = new List<int>[9];

		public List<int>[] fillWeights = new List<int>[9];

		public bool hasIntervalGroups = false;

		/// <summary>
		/// Number of live items per item type, indexed by the integer item type; OnItemCreate adds
		/// one and OnItemExplorde removes one, so a type value of 75 or more would index past the
		/// end.
		/// </summary>
		public int[] ItemCounts = new int[75];

		/// <summary>
		/// Reset zeroes all 75 entries; read by the goal pre-checks and by StopRefillIfNeeded
		/// together with ItemCounts.
		/// </summary>
		public int[] flyingGoals = new int[75];

		/// <summary>
		/// Count of special and combo items created this level, indexed by item type; SaveTaskData
		/// reports slices of it when the level fails.
		/// </summary>
		public int[] levelTaskItems = new int[75];

		private int starCount = 0;

		private LevelEnterType _levelEnterType;

		private int _level;

		/// <summary>
		/// Set from LevelDataManager.moveCount by Reset, lowered by IncreaseMoveCount on every
		/// successful tap and clamped at zero, and set to 5 by ContinueLevel.
		/// </summary>
		public int moveLeft = 0;

		/// <summary>
		/// Reset sets this to 1, so the WIN analytics count curBuyStep - 1 as bought continues, and
		/// ShowFail compares it to the maximum number of extra-step offers.
		/// </summary>
		public int curBuyStep = 0;

		public int useFiveStep = 0;

		private BossInfo m_bossInfo;

		private Boss m_boss;

		private BossView m_bossView;

		/// <summary>
		/// Indexed [x][y]: width columns, each with height rows, or ShowHeight rows when the board
		/// scrolls.
		/// </summary>
		public Cell[][] cells;

		/// <summary>
		/// Cells that exist on the board; pre-level boosters, goal lookups and disco-ball checks
		/// all iterate this list.
		/// </summary>
		public List<Cell> ExistCells;

		/// <summary>
		/// Counts each successful ExplodeCell call, including chain explosions of neighbours.
		/// </summary>
		public int totalExplodedItemCount;

		/// <summary>
		/// Remaining amount per goal, parallel to goals; Reset fills it as a copy so that
		/// decrements never touch LevelDataManager's array.
		/// </summary>
		public int[] goalCounts;

		/// <summary>
		/// Assigned by reference from LevelDataManager.goals, so the two share one array.
		/// </summary>
		public int[] goals;

		/// <summary>
		/// Once set, DecreaseGoal, IncreaseGoal, CanBeCollected and checkLose stop acting, and
		/// LeftGoalCount returns 0.
		/// </summary>
		public bool gameEnd = false;

		public bool gameWin = false;

		public bool Cancelled = false;

		private int turn = 0;

		private bool inUseItem;

		private int width = 0;

		private int height = 0;

		/// <summary>
		/// Taps are ignored while this is above zero; DecreaseBlock never takes it below zero, and
		/// ClearBlock drops every outstanding request at once.
		/// </summary>
		private int blockUpdate = 0;

		private int curScore = 0;

		/// <summary>
		/// Set when the last move is spent; checkLose only starts its two-pass loss check while
		/// this is true, and a win clears it.
		/// </summary>
		private bool delayLose = false;

		/// <summary>
		/// First pass of checkLose on a settled board sets this, and the next settled pass declares
		/// the loss.
		/// </summary>
		private bool goLose = false;

		/// <summary>
		/// Listeners notified by ExplodeEnded; the Add and Remove methods keep each entry unique.
		/// </summary>
		private List<IExplodeAware> awareList;

		public bool adPlayedFlag;

		/// <summary>
		/// Filled lazily from the difficulty config by GetAdPlayRewardDic and emptied by
		/// ResetAdPlayReward.
		/// </summary>
		private Dictionary<int, int> adPlayRewardDic = new Dictionary<int, int>();

		/// <summary>
		/// First row of realCells shown in the scroll window; LastHeight keeps the value before the
		/// latest SetCurHeight, and InitHeight keeps the starting row.
		/// </summary>
		public int CurHeight = 0;

		public int LastHeight = 0;

		public int InitHeight = 0;

		/// <summary>
		/// Full-height grid used only when CanScroll is true; cells then holds a window of
		/// references into it.
		/// </summary>
		private Cell[][] realCells;

		public bool Moving = false;

		private Level_State levelState;

		public int ScrollLineCount = 0;

		/// <summary>
		/// Pre-level booster types queued by AddPrepareItem and consumed and cleared by
		/// PopulateSelectedPreLevelItems.
		/// </summary>
		private List<EItemType> prepareItemList = new List<EItemType>();

		/// <summary>
		/// Cells listed here are skipped as targets when pre-level boosters are thrown onto the
		/// board.
		/// </summary>
		private List<Cell> cellsNotAvailable = new List<Cell>();

		/// <summary>
		/// Set by SetFlagTutorial; PopulateSelectedPreLevelItems reads it once, resets it to None
		/// and then throws one fixed item in place of the queued boosters.
		/// </summary>
		private EItemType unLockItemType = EItemType.None;

		public bool MovedToNextLevel;

		/// <summary>
		/// Read only for the WIN analytics, where it is subtracted when computing the moves
		/// actually used.
		/// </summary>
		public static int cacheMoveLeft;

		/// <summary>
		/// realtimeSinceStartup at the start of the last special hit; zero means none has started
		/// since ClearSpecialHit.
		/// </summary>
		private float lastStartTime = 0f;

		/// <summary>
		/// Highest rank from GetSpeicalHitLevel seen while the current special hit is pending.
		/// </summary>
		public int specialLevel = 0;

		public bool startSpecialHit = false;

		/// <summary>
		/// Ensures the cake tower's extra steps are sent only once per level start.
		/// </summary>
		public bool FlagHadSendSteps;

		/// <summary>
		/// Set by CheckStepFlag when a queued step booster was taken out of the throw list;
		/// StepsCount holds its step amount.
		/// </summary>
		private bool FlagHasBeforePlaySteps;

		private int StepsCount;

		/// <summary>
		/// Visible row count from SceneData; a value of zero, or one of height or more, turns
		/// scrolling off in CanScroll.
		/// </summary>
		public int ShowHeight
		{
			get;
			private set;
		}

		/// <summary>
		/// Creates the single instance on first access through the private constructor.
		/// </summary>
		public static LevelManager Instance
		{
			get
			{
				if (LevelManager._lvManager == null)
				{
					LevelManager._lvManager = new LevelManager();
				}
				return LevelManager._lvManager;
			}
		}

		public LevelEnterType LevelEnterType
		{
			get
			{
				return this._levelEnterType;
			}
		}

		public int CurLevel
		{
			get
			{
				return this._level;
			}
		}

		private LevelManager()
		{
			this.awareList = new List<IExplodeAware>();
		}

		public bool InThrowState()
		{
			return this.levelState == Level_State.THROW;
		}

		/// <summary>
		/// Called every frame. In NONE nothing runs, not even animations. In RUNNING, PAUSE,
		/// Tutorial and THROW the fall, match, collect and entity managers run along with the loss
		/// check. Gameplay managers such as rockets, scrolling and the boss only advance in RUNNING
		/// or Tutorial, and animations and effects run in every other state, such as WIN, FAIL or
		/// TRYAGAIN.
		/// </summary>
		public void Update()
		{
			if (this.levelState == Level_State.NONE)
			{
				return;
			}
			if (this.levelState == Level_State.RUNNING || this.levelState == Level_State.PAUSE || this.levelState == Level_State.Tutorial || this.levelState == Level_State.THROW)
			{
				if (this.InRunState())
				{
					LevelTipManager.Instance.Update();
				}
				FallManager.Instance.Update();
				LevelMatchManager.Instance.Update();
				CollectManager.Instance.Update();
				BlasterCollectManager.Instance.Update();
				LevelEntityManager.Instance.Update();
				this.checkLose();
				if (this.InRunState())
				{
					this.CheckSpeicalHit();
					RocketManager.Instance.Update();
					MoveItemManager.Instance.Update();
					UfoItemManager.Instance.Update();
					RandomSolidItemManger.Instance.Update();
					RatHoleManager.Instance.Update();
					ReSortCellManager.Instance.Update();
					ScrollManager.Instance.Update();
					this.UpdateBoss();
					MatchChangeManager.Instance.Update();
				}
			}
			AnimationManager.Instance.Update();
			EffectManager.Instance.Update();
		}

		/// <summary>
		/// Props may be used while running, paused or in a tutorial, but not during THROW.
		/// </summary>
		public bool SuitForProp()
		{
			return this.levelState == Level_State.RUNNING || this.levelState == Level_State.PAUSE || this.levelState == Level_State.Tutorial;
		}

		public bool InRunState()
		{
			return this.levelState == Level_State.RUNNING || this.levelState == Level_State.Tutorial;
		}

		public bool OnlyInRunningState()
		{
			return this.levelState == Level_State.RUNNING;
		}

		/// <summary>
		/// Used as the close callback of the win, lose and extra-five-steps panels, so each of them
		/// ends in the same teardown.
		/// </summary>
		public void OnWinClearPanelClosed()
		{
			TaskManager.Instance.StartNormalCoroutine(this.Next());
		}

		/// <summary>
		/// Ends all tasks and waits two frames before clearing the managers and returning cached
		/// items and effects, then waits one more frame before showing the loading panel and
		/// preloading the story.
		/// </summary>
		private IEnumerator Next()
		{
			TaskManager.Instance.EndAllTask();
			yield return null;
			yield return null;
			if (TutorialDataManager.IsOpenTutorial)
			{
				TutorialDataManager.ClearCurTutorial();
			}
			AnimationManager.Instance.Clear();
			LevelEntityManager.Instance.ClearAll();
			LevelResourceManager.Instance.SaveAllCachedItems();
			EffectManager.Instance.Clear();
			EffectManager.Instance.SaveAllCachedEffects();
			LevelMatchManager.Instance.Clear();
			PropManager.Instance.Init();
			PropManager.Instance.InitTempItem();
			CollectManager.Instance.ReSet();
			LevelTipManager.Instance.Clear();
			BlasterCollectManager.Instance.ClearAll();
			yield return null;
			GameLoadingPanel.Instance.Show(2);
			StoryManager.Instance.PreLoad();
			yield return null;
		}

		public void Retry()
		{
			this.TryAgain();
		}

		/// <summary>
		/// Clears the whole block counter rather than one request and re-enters THROW with
		/// gameContinue true; FlagHadSendSteps is left as it is, so the cake tower steps are not
		/// sent again.
		/// </summary>
		public void Continue()
		{
			this.gameEnd = false;
			PropManager.Instance.Init();
			this.ClearBlock();
			this.SetState(Level_State.THROW, true);
		}

		/// <summary>
		/// Order matters here: LevelDataManager.ReSet has to run before Reset, because Reset copies
		/// moveCount and goalCount from it. Reset also sets the state to NONE, which is what lets
		/// the final SetState(PREPARED) through the duplicate-PREPARED guard.
		/// </summary>
		private void TryAgain()
		{
			this.SetState(Level_State.TRYAGAIN);
			TaskManager.Instance.EndAllTask();
			AnimationManager.Instance.Clear();
			LevelEntityManager.Instance.ClearAll();
			EffectManager.Instance.Clear();
			BlasterCollectManager.Instance.ClearAll();
			LevelDataManager.Instance.ReSet();
			LevelManager.Instance.Reset();
			ScoreManager.Instance.Init();
			SceneBuilder.Instance.ReStart();
			FallManager.Instance.Init();
			LevelMatchManager.Instance.Reset();
			PropManager.Instance.Init();
			PropManager.Instance.InitTempItem();
			CollectManager.Instance.ReSet();
			LevelTipManager.Instance.HidenHand();
			GameEventManager.Instance.Fire(GameEvent.ON_UPDATE_SCORE, 0);
			GameEventManager.Instance.Fire(GameEvent.ON_UPDATE_GOAL, 0);
			LevelEntityManager.Instance.CreateAllEntitys();
			TutorialDataManager.Reset();
			this.SetState(Level_State.PREPARED);
			SDKLogUtil.MissionRetryRecord missionRetryRecord = new SDKLogUtil.MissionRetryRecord();
			missionRetryRecord.start_time = GamePlayStage.missionStartTime.ToString();
			missionRetryRecord.level = LevelManager.Instance.CurLevel.ToString();
			missionRetryRecord.statu = "Retry";
			missionRetryRecord.enterType = LevelManager.Instance.LevelEnterType.ToString();
			missionRetryRecord.leftLifeCount = Bag.Inst.GetItemCount(EItemType.Life).ToString();
			// Stored end time minus the current server time, clamped at zero; for example 1000 -
			// 1200 = -200 is logged as 0. long.Parse throws if the stored data is not numeric.
			long leftTime = long.Parse(Bag.Inst.GetItemData(EItemType.CD_InfiniteLife)) - TimeUtil.GetSyncEndServerTime();
			if (leftTime < 0L)
			{
				leftTime = 0L;
			}
			missionRetryRecord.leftInfiniteLifeTime = leftTime.ToString();
			missionRetryRecord.end_time = TimeUtil.GetServerTime().ToString();
			missionRetryRecord.client_version = SDKUtil.cliVersion;
			missionRetryRecord.account_id = DBCache.Inst.userMsg;
			SDKLogUtil.getInstance().LogMissionRetry(missionRetryRecord);
		}

		/// <summary>
		/// Only in RUNNING. Every goal count is zeroed and DecreaseGoal is then called on the first
		/// goal; UpdateNormalGoal finds nothing left to decrement, sees all counts at zero and sets
		/// gameEnd, so the normal win path runs. On boss levels the boss first takes 10000 damage.
		/// </summary>
		public void FakeWin()
		{
			if (this.levelState != Level_State.RUNNING)
			{
				return;
			}
			int num = this.goals.Length;
			for (int i = 0; i < num; i++)
			{
				this.goalCounts[i] = 0;
			}
			ScoreManager.Instance.RaiseSudden(10000000);
			if (this.IsBossLevel())
			{
				this.HurtBoss(10000);
			}
			this.DecreaseGoal(this.goals[0]);
		}

		public void SetCurLevel(int level, LevelEnterType levelEnterType)
		{
			this._level = level;
			this._levelEnterType = levelEnterType;
		}

		public void SetEnterType(LevelEnterType levelEnterType)
		{
			this._levelEnterType = levelEnterType;
		}

		/// <summary>
		/// A level id of zero means no level has been set yet.
		/// </summary>
		public bool NeedLoadLevel()
		{
			return this._level == 0 || this._level != SceneData.Instance.level;
		}

		public bool NeedSaveStar()
		{
			return this._levelEnterType == LevelEnterType.OldLevel || this._levelEnterType == LevelEnterType.Normal;
		}

		/// <summary>
		/// Non-boss levels drop the boss references. Boss levels build a fresh BossInfo and Boss
		/// from SceneData every time but reuse one BossView across levels.
		/// </summary>
		private void InitBoss()
		{
			if (!this.IsBossLevel())
			{
				this.ResetBoss();
				return;
			}
			this.m_bossInfo = new BossInfo();
			this.m_bossInfo.Build(SceneData.Instance.bossData);
			this.m_boss = new Boss();
			if (this.m_bossView == null)
			{
				this.m_bossView = new BossView();
			}
			this.m_boss.Init(this.m_bossInfo, this.m_bossView);
			this.m_bossView.RefreshHP(true);
		}

		public bool IsBossLevel()
		{
			return SceneData.Instance.levelType == LevelType.Boss;
		}

		private void ResetBoss()
		{
			this.m_boss = null;
			this.m_bossInfo = null;
		}

		/// <summary>
		/// Needs InitBoss to have created the view, which happens on the first boss level.
		/// </summary>
		public void SetBossBase(GameObject gameObject)
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_bossView.SetCharacterBase(gameObject);
		}

		/// <summary>
		/// On non-boss levels the given UI root is hidden instead.
		/// </summary>
		public void SetBossUIBase(GameObject gameObject)
		{
			if (!this.IsBossLevel())
			{
				gameObject.SetActive(false);
				return;
			}
			this.m_bossView.SetBossUIBase(gameObject);
		}

		public void ShowBoss()
		{
			TaskManager.Instance.CreateTask(this.WaitBossAnim(), null, true, true);
		}

		public void ShowBossEnter()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.SetState(2);
		}

		/// <summary>
		/// Waits 0.05 s, adds a block request so taps are rejected while the shown UI is up, and
		/// then opens it.
		/// </summary>
		private IEnumerator WaitBossAnim()
		{
			yield return TaskManager.Instance.GetWaitForSecond(0.05f);
			this.IncreaseBlock();
			StageManager.getInstance().CurrentStage.UIManager.ShowUI(104, null, UICollection.EUIParentType.UI2);
			yield break;
		}

		public void BossOnMove()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.OnCellExplode();
		}

		/// <summary>
		/// Called only with a boss present: ResetBoss leaves m_boss null on other levels.
		/// </summary>
		public void HurtBoss(int hp)
		{
			this.m_boss.OnReduceHp(hp);
		}

		/// <summary>
		/// Each goal entry matching the item type damages the boss by that entry's current goal
		/// count, for example 3 damage when goalCounts[i] is 3. The level ends only when BossInfo
		/// reports the boss dead.
		/// </summary>
		private void UpdateBossGoal(int itemType)
		{
			int num = this.goals.Length;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == itemType)
				{
					this.HurtBoss(this.goalCounts[i]);
				}
			}
			this.gameEnd = true;
			if (!this.m_bossInfo.IsBossDie())
			{
				this.gameEnd = false;
			}
			if (this.gameEnd)
			{
				RecorederHelper.Instance.SendGamePlayInfo();
			}
		}

		/// <summary>
		/// Adds flyingGoals over the first goals.Length entries; if that total reaches the boss's
		/// current HP, for example 4 + 3 = 7 against 6 HP, jelly spreading is disabled and taps are
		/// blocked ahead of the finishing hit.
		/// </summary>
		private void PreCheckBossGoal(int goalType)
		{
			int num = 0;
			int num2 = this.goals.Length;
			for (int i = 0; i < num2; i++)
			{
				num += this.flyingGoals[i];
			}
			if (num < this.m_bossInfo.GetCurHp())
			{
				return;
			}
			JellyManager.Instance.Disable();
			this.IncreaseBlock();
		}

		public void HidenBoss()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.Hiden();
		}

		private void UpdateBoss()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.Update();
		}

		public ItemType GetBossItemType()
		{
			return this.m_bossInfo.GetItemData().type;
		}

		public void IncreaseBossBlock()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.IncreaseBossBlock();
		}

		public void DecreaseBossBlock()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.DecreaseBossBlock();
		}

		/// <summary>
		/// True when this is a boss level and the boss is in a state that blocks taps;
		/// OnCellTouched then ignores the tap.
		/// </summary>
		private bool CanBossBlockTouch()
		{
			return this.IsBossLevel() && this.m_boss.CanBlockTouch();
		}

		public void ResetBossSkill()
		{
			if (!this.IsBossLevel())
			{
				return;
			}
			this.m_boss.ResetSkill();
		}

		public int GetWdith()
		{
			return this.width;
		}

		public int GetHeight()
		{
			return this.height;
		}

		/// <summary>
		/// IncreaseMoveCount also advances turn, so one tap can raise it twice if both are called.
		/// </summary>
		public void IncreaseTurnNo()
		{
			this.turn++;
		}

		public int GetTurnNo()
		{
			return this.turn;
		}

		public void IncreaseBlock()
		{
			this.blockUpdate++;
		}

		public void DecreaseBlock()
		{
			if (this.blockUpdate > 0)
			{
				this.blockUpdate--;
			}
		}

		public void ClearBlock()
		{
			this.blockUpdate = 0;
		}

		/// <summary>
		/// Called at every level start or retry. It sets the state to NONE, reloads the moves and a
		/// copy of the goal counts from LevelDataManager, zeroes the per-type counters, empties the
		/// fill lists, resets scrolling and the ad rewards, and resets every helper manager.
		/// InitBoss comes last, after the other resets, and reads SceneData to decide whether a
		/// boss exists.
		/// </summary>
		public void Reset()
		{
			this.levelState = Level_State.NONE;
			this.curScore = 0;
			this.delayLose = false;
			LevelDataManager instance = LevelDataManager.Instance;
			this.moveLeft = instance.moveCount;
			this.curBuyStep = 1;
			this.useFiveStep = 0;
			this.goalCounts = new int[instance.goalCount.Length];
			for (int i = 0; i < this.goalCounts.Length; i++)
			{
				this.goalCounts[i] = instance.goalCount[i];
			}
			this.goals = instance.goals;
			for (int j = 0; j < this.ItemCounts.Length; j++)
			{
				this.ItemCounts[j] = 0;
			}
			for (int k = 0; k < this.flyingGoals.Length; k++)
			{
				this.flyingGoals[k] = 0;
			}
			for (int l = 0; l < this.levelTaskItems.Length; l++)
			{
				this.levelTaskItems[l] = 0;
			}
			this.totalExplodedItemCount = 0;
			for (int m = 0; m < 9; m++)
			{
				if (this.intervelFillGroups[m] == null)
				{
					this.intervelFillGroups[m] = new List<int>();
				}
				this.intervelFillGroups[m].Clear();
				if (this.fillGroups[m] == null)
				{
					this.fillGroups[m] = new List<int>();
				}
				this.fillGroups[m].Clear();
				if (this.fillWeights[m] == null)
				{
					this.fillWeights[m] = new List<int>();
				}
				this.fillWeights[m].Clear();
			}
			this.turn = 0;
			BubbleController.Instance.Reset();
			this.ClearBlock();
			this.ResetScroll();
			this.ResetAdPlayReward();
			this.gameEnd = false;
			this.gameWin = false;
			this.Cancelled = false;
			this.starCount = 0;
			this.awareList.Clear();
			LevelWinManager.Instance.Init();
			JellyManager.Instance.Init();
			this.ClearSpecialHit();
			LevelTipManager.Instance.Reset();
			PropTipManager.Instance.Reset();
			RocketManager.Instance.Reset();
			MoveItemManager.Instance.Reset();
			UfoItemManager.Instance.Reset();
			RandomSolidItemManger.Instance.Reset();
			RatHoleManager.Instance.Reset();
			CellEntity.hasPlaySound = false;
			MoleHouseItem.MoleHouseList.Clear();
			BallonItemEntity.hasPlaySound = false;
			this.InitBoss();
			MatchChangeManager.Instance.Init();
			CollectorItemsController.Instance.Reset();
			ItemGeneratorController.Instance.ResetGenerators();
			ReSortCellManager.Instance.Reset();
		}

		/// <summary>
		/// Uses a new listener list and then runs Reset, which also empties it, before setting up
		/// the temporary prop items.
		/// </summary>
		public void Init()
		{
			this.awareList = new List<IExplodeAware>();
			this.Reset();
			PropManager.Instance.InitTempItem();
		}

		private void CreateCellArray()
		{
			this.cells = new Cell[this.width][];
			for (int i = 0; i < this.width; i++)
			{
				this.cells[i] = new Cell[this.height];
			}
		}

		/// <summary>
		/// Reads the board size and then allocates either the plain grid or the scroll grid pair
		/// according to CanScroll. Callers have to run it before cells are filled, because the new
		/// arrays start empty. ExistCells is created on the first call and only cleared after that.
		/// </summary>
		public void ReNewCells()
		{
			this.width = LevelDataManager.Instance.width;
			this.height = LevelDataManager.Instance.realHeight;
			this.ShowHeight = SceneData.Instance.showHeight;
			if (this.CanScroll())
			{
				this.CreateScrollCellArray();
			}
			else
			{
				this.CreateCellArray();
			}
			if (this.ExistCells == null)
			{
				this.ExistCells = new List<Cell>();
				return;
			}
			this.ExistCells.Clear();
		}

		/// <summary>
		/// Counts the new item, then may stop further generation of that type if enough goal items
		/// exist.
		/// </summary>
		public void OnItemCreate(Item item)
		{
			int itemType = (int)item.GetItemType();
			this.ItemCounts[itemType]++;
			this.StopRefillIfNeeded(itemType);
		}

		public void PreCheckDecreaseGoal(int goalType)
		{
			if (this.IsBossLevel())
			{
				this.PreCheckBossGoal(goalType);
				return;
			}
			this.PreCheckNormalGoal(goalType);
		}

		/// <summary>
		/// Returns as soon as any other goal still has a count above zero, or the given goal's
		/// count is still above what is already flying. Otherwise every remaining goal is covered,
		/// so it blocks taps. For example, with goals [A, B], counts [2, 0] and flyingGoals[0] = 2,
		/// a call for A blocks input.
		/// </summary>
		private void PreCheckNormalGoal(int goalType)
		{
			int num = this.goals.Length;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == goalType)
				{
					if (this.goalCounts[i] > this.flyingGoals[i])
					{
						return;
					}
				}
				else if (this.goalCounts[i] > 0)
				{
					return;
				}
			}
			JellyManager.Instance.Disable();
			this.IncreaseBlock();
		}

		/// <summary>
		/// Only counts still above zero go up, so a finished goal stays finished; an event is sent
		/// for each changed index.
		/// </summary>
		public void IncreaseGoal(int itemType)
		{
			if (this.gameEnd)
			{
				return;
			}
			int num = this.goals.Length;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == itemType && this.goalCounts[i] > 0)
				{
					this.goalCounts[i]++;
					GameEventManager.Instance.Fire(GameEvent.ON_UPDATE_GOAL, i);
				}
			}
		}

		/// <summary>
		/// Lowers every entry matching the type, so a type listed twice drops both entries. The
		/// level ends when no count is above zero.
		/// </summary>
		private void UpdateNormalGoal(int itemType)
		{
			int num = this.goals.Length;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == itemType && this.goalCounts[i] > 0)
				{
					this.goalCounts[i]--;
					GameEventManager.Instance.Fire(GameEvent.ON_UPDATE_GOAL, i);
				}
			}
			this.gameEnd = true;
			for (int j = 0; j < num; j++)
			{
				if (this.goalCounts[j] > 0)
				{
					this.gameEnd = false;
				}
			}
			if (this.gameEnd)
			{
				RecorederHelper.Instance.SendGamePlayInfo();
			}
		}

		/// <summary>
		/// On a win it cancels any pending loss, blocks taps and props, stops jelly spreading, and
		/// then shows the win. It also adds PackagedParam.LifeLevelCost() lives back unless the
		/// network-play flag is set and the unlimited-life buff reports a finish time other than
		/// -1.
		/// </summary>
		public void DecreaseGoal(int itemType)
		{
			if (this.gameEnd)
			{
				return;
			}
			if (this.IsBossLevel())
			{
				this.UpdateBossGoal(itemType);
			}
			else
			{
				this.UpdateNormalGoal(itemType);
			}
			if (this.gameEnd)
			{
				this.gameWin = true;
				this.delayLose = false;
				this.IncreaseBlock();
				JellyManager.Instance.Disable();
				PropManager.Instance.IncreaseBlockRequests();
				if (!BuffManager.Instance.PlayHaveNet || BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited, -1) == -1L)
				{
					string reason = "等级_" + Bag.Inst.GetItemCount(EItemType.Level);
					DBCache.Inst.bag.AddItemCount(EItemType.Life, PackagedParam.LifeLevelCost(), reason, false);
				}
				LevelWinManager.Instance.ShowWin();
				GameEventManager.Instance.Fire(GameEvent.ON_SCENE_CHANGE, 1);
			}
		}

		/// <summary>
		/// First matching index, or -1 when the type is not a goal.
		/// </summary>
		public int GetGoalIndex(int itemType)
		{
			int num = this.goals.Length;
			int result;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == itemType)
				{
					result = i;
					return result;
				}
			}
			result = -1;
			return result;
		}

		/// <summary>
		/// Goal count minus the items of that type already on the board; the last matching goal
		/// wins. For example a goal of 10 with 4 on the board gives 6. The result can be negative,
		/// and -1 means the type is not a goal.
		/// </summary>
		public int CanGenerateCount(int itemType)
		{
			bool flag = false;
			int num = 0;
			int num2 = this.ItemCounts[itemType];
			for (int i = 0; i < this.goals.Length; i++)
			{
				if (this.goals[i] == itemType)
				{
					flag = true;
					num = this.goalCounts[i];
				}
			}
			return (!flag) ? -1 : (num - num2);
		}

		/// <summary>
		/// True only while the level runs and some goal of this type still needs items.
		/// </summary>
		public bool CanBeCollected(int itemType)
		{
			if (this.gameEnd)
			{
				return false;
			}
			int num = this.goals.Length;
			bool result;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == itemType && this.goalCounts[i] > 0)
				{
					result = true;
					return result;
				}
			}
			result = false;
			return result;
		}

		/// <summary>
		/// First matching goal's remaining count, or 0 if the level has ended or the type is not a
		/// goal.
		/// </summary>
		public int LeftGoalCount(int itemType)
		{
			if (this.gameEnd)
			{
				return 0;
			}
			int num = this.goals.Length;
			int result;
			for (int i = 0; i < num; i++)
			{
				if (this.goals[i] == itemType)
				{
					result = this.goalCounts[i];
					return result;
				}
			}
			result = 0;
			return result;
		}

		public void OnItemExplorde(int itemType)
		{
			this.ItemCounts[itemType]--;
		}

		/// <summary>
		/// Spends one move despite the name. When the count reaches zero it clamps there, blocks
		/// taps and props, and arms delayLose so checkLose can end the level once the board
		/// settles. The five-moves-left event fires only when the count lands exactly on 5; for
		/// example 6 becomes 5 and fires it.
		/// </summary>
		public void IncreaseMoveCount()
		{
			this.moveLeft--;
			PropTipManager.Instance.TryShowTip();
			if (this.moveLeft <= 0)
			{
				this.moveLeft = 0;
				this.IncreaseBlock();
				PropManager.Instance.IncreaseBlockRequests();
				this.delayLose = true;
			}
			GameEventManager.Instance.Fire(GameEvent.ON_SUB_STEP, 0);
			if (this.moveLeft == 5)
			{
				GameEventManager.Instance.Fire(GameEvent.ON_FIVE_LEFT_STEP, 0);
			}
			this.turn++;
		}

		/// <summary>
		/// Returns at once if the level already ended, so a win that set gameEnd takes precedence.
		/// </summary>
		public void LoseLevel()
		{
			if (this.gameEnd)
			{
				return;
			}
			if (this.gameEnd)
			{
				RecorederHelper.Instance.SendGamePlayInfo();
			}
			this.gameEnd = true;
			GameEventManager.Instance.Fire(GameEvent.ON_SCENE_CHANGE, 0);
			this.SetState(Level_State.FAIL);
		}

		/// <summary>
		/// Does nothing until moves run out, and then only on a settled board with no active falls,
		/// no blocked falls and no blasters waiting to launch. The first settled pass sets goLose
		/// and the next one calls LoseLevel, so a goal completed in between, which sets gameEnd,
		/// prevents the loss.
		/// </summary>
		public void checkLose()
		{
			if (!this.delayLose)
			{
				return;
			}
			if (this.gameEnd)
			{
				return;
			}
			if (FallManager.Instance.AreThereActiveAnimations())
			{
				return;
			}
			if (FallManager.Instance.AreFallsBlocked())
			{
				return;
			}
			if (CollectorItemsController.Instance.GetBlasters().WaitingToLaunchCount() != 0)
			{
				return;
			}
			if (this.goLose)
			{
				this.LoseLevel();
				this.goLose = false;
			}
			else if (this.moveLeft <= 0)
			{
				this.goLose = true;
			}
		}

		/// <summary>
		/// Skipped entirely while jelly special items are acting. Otherwise only listeners that are
		/// also Item instances are told, with the current moves left.
		/// </summary>
		public void ExplodeEnded()
		{
			if (JellyManager.Instance.AreThereSpecialItemsInAction())
			{
				return;
			}
			for (int i = 0; i < this.awareList.Count; i++)
			{
				IExplodeAware exploadAware = this.awareList[i];
				Item item = exploadAware as Item;
				if (item != null)
				{
					exploadAware.ExplosionOccured(this.moveLeft);
				}
			}
		}

		public void AddExplodeAwareItem(IExplodeAware aware)
		{
			if (!this.awareList.Contains(aware))
			{
				this.awareList.Add(aware);
			}
		}

		public void RemoveExplodeAwareItem(IExplodeAware aware)
		{
			if (this.awareList.Contains(aware))
			{
				this.awareList.Remove(aware);
			}
		}

		/// <summary>
		/// Goal count for item type 24 minus BubbleController's count, or 0 when that type is not a
		/// goal.
		/// </summary>
		public int LeftBubbleCount()
		{
			int num = this.GetGoalIndex(24);
			if (num < 0)
			{
				return 0;
			}
			return this.goalCounts[num] - BubbleController.Instance.BubbleCount;
		}

		/// <summary>
		/// Boss levels always report 9999. Otherwise it is the goal count for item type 19 minus
		/// those on the board minus those the generators report, for example 10 - 3 - 2 = 5.
		/// </summary>
		public int LeftBalllonCount()
		{
			if (LevelManager.Instance.IsBossLevel())
			{
				return 9999;
			}
			int num = this.GetGoalIndex(19);
			if (num < 0)
			{
				return 0;
			}
			return this.goalCounts[num] - this.ItemCounts[19] - ItemGeneratorController.Instance.BalloonCount;
		}

		/// <summary>
		/// Reports three inclusive slices of levelTaskItems (12 to 17, 3 to 8 and 9 to 11) through
		/// different task calls, then the first five prop use counts; zero counts are skipped.
		/// </summary>
		public void SaveTaskData()
		{
			int num = 12;
			int num2 = 17;
			for (int i = num; i <= num2; i++)
			{
				int num3 = this.levelTaskItems[i];
				if (num3 > 0)
				{
					DBGameTaskMgr.Inst.TaskColorCube((ItemType)i, num3);
				}
			}
			num = 3;
			num2 = 8;
			for (int j = num; j <= num2; j++)
			{
				int num4 = this.levelTaskItems[j];
				if (num4 > 0)
				{
					DBGameTaskMgr.Inst.TaskUseCombineProp(EGameTaskType.USE_ITEM_UNION, (ItemType)j, num4);
				}
			}
			num = 9;
			num2 = 11;
			for (int k = num; k <= num2; k++)
			{
				int num5 = this.levelTaskItems[k];
				if (num5 > 0)
				{
					DBGameTaskMgr.Inst.TaskCreateProp(EGameTaskType.CREATE_ITEM, (ItemType)k, num5);
				}
			}
			for (int l = 0; l < 5; l++)
			{
				int num6 = PropManager.Instance.useCount[l];
				if (num6 > 0)
				{
					DBGameTaskMgr.Inst.TaskInProp(EItemTypeTools.ToEItemType(l), num6);
				}
			}
		}

		/// <summary>
		/// y grows upward, so Up reads y + 1 and Down reads y - 1. Returns null for a null cell,
		/// for any step off the width or height, and for an unknown direction.
		/// </summary>
		public Cell GetNeightborCell(Cell curCell, Direction dir)
		{
			Cell result;
			if (curCell == null)
			{
				result = null;
				return result;
			}
			int x = curCell.X;
			int y = curCell.Y;
			switch (dir)
			{
			case Direction.Left:
				if (x - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x - 1][y];
				return result;
			case Direction.LeftUp:
				if (x - 1 < 0)
				{
					result = null;
					return result;
				}
				if (y + 1 >= this.height)
				{
					result = null;
					return result;
				}
				result = this.cells[x - 1][y + 1];
				return result;
			case Direction.Up:
				if (y + 1 >= this.height)
				{
					result = null;
					return result;
				}
				result = this.cells[x][y + 1];
				return result;
			case Direction.RightUp:
				if (x + 1 >= this.width)
				{
					result = null;
					return result;
				}
				if (y + 1 >= this.height)
				{
					result = null;
					return result;
				}
				result = this.cells[x + 1][y + 1];
				return result;
			case Direction.Right:
				if (x + 1 >= this.width)
				{
					result = null;
					return result;
				}
				result = this.cells[x + 1][y];
				return result;
			case Direction.RightDown:
				if (x + 1 >= this.width)
				{
					result = null;
					return result;
				}
				if (y - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x + 1][y - 1];
				return result;
			case Direction.Down:
				if (y - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x][y - 1];
				return result;
			case Direction.LeftDown:
				if (x - 1 < 0)
				{
					result = null;
					return result;
				}
				if (y - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x - 1][y - 1];
				return result;
			}
			result = null;
			return result;
		}

		/// <summary>
		/// Same lookup from raw coordinates; only the neighbour step is bounds-checked, not the
		/// starting x and y.
		/// </summary>
		public Cell GetNeightborCell(int X, int Y, Direction dir)
		{
			int x = X;
			int y = Y;
			Cell result;
			switch (dir)
			{
			case Direction.Left:
				if (x - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x - 1][y];
				return result;
			case Direction.LeftUp:
				if (x - 1 < 0)
				{
					result = null;
					return result;
				}
				if (y + 1 >= this.height)
				{
					result = null;
					return result;
				}
				result = this.cells[x - 1][y + 1];
				return result;
			case Direction.Up:
				if (y + 1 >= this.height)
				{
					result = null;
					return result;
				}
				result = this.cells[x][y + 1];
				return result;
			case Direction.RightUp:
				if (x + 1 >= this.width)
				{
					result = null;
					return result;
				}
				if (y + 1 >= this.height)
				{
					result = null;
					return result;
				}
				result = this.cells[x + 1][y + 1];
				return result;
			case Direction.Right:
				if (x + 1 >= this.width)
				{
					result = null;
					return result;
				}
				result = this.cells[x + 1][y];
				return result;
			case Direction.RightDown:
				if (x + 1 >= this.width)
				{
					result = null;
					return result;
				}
				if (y - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x + 1][y - 1];
				return result;
			case Direction.Down:
				if (y - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x][y - 1];
				return result;
			case Direction.LeftDown:
				if (x - 1 < 0)
				{
					result = null;
					return result;
				}
				if (y - 1 < 0)
				{
					result = null;
					return result;
				}
				result = this.cells[x - 1][y - 1];
				return result;
			}
			result = null;
			return result;
		}

		/// <summary>
		/// Filled from the difficulty config on the first call after a reset and cached until
		/// ResetAdPlayReward. It stays empty when the config is missing or its first item or amount
		/// is zero. Dictionary.Add throws if the config lists the same item twice.
		/// </summary>
		public Dictionary<int, int> GetAdPlayRewardDic()
		{
			if (this.adPlayRewardDic.Count <= 0)
			{
				ConfDifficulty confDifficulty = ConfDifficulty.Get(LevelManager.Instance.CurLevel);
				if (confDifficulty == null)
				{
					Logger.LogError(string.Format("difficulty表格没有配置该关卡数据,id:{0}", SceneData.Instance.level.ToString()));
					return this.adPlayRewardDic;
				}
				if (confDifficulty.item.Length != confDifficulty.itemnum.Length)
				{
					Logger.LogError("item类型和数量不匹配！！！");
				}
				if (confDifficulty.item[0] == 0 || confDifficulty.itemnum[0] == 0)
				{
					return this.adPlayRewardDic;
				}
				for (int i = 0; i < confDifficulty.item.Length; i++)
				{
					this.adPlayRewardDic.Add(confDifficulty.item[i], confDifficulty.itemnum[i]);
				}
			}
			return this.adPlayRewardDic;
		}

		/// <summary>
		/// Also sends the level-reset event, so listeners refresh whenever the reward cache is
		/// emptied.
		/// </summary>
		public void ResetAdPlayReward()
		{
			this.adPlayRewardDic.Clear();
			GameEventManager.Instance.Fire(GameEvent.ON_LEVEL_RESET, 0);
		}

		/// <summary>
		/// Returns [is hard, is boss] for the current level, or null when the level has no display
		/// config.
		/// </summary>
		public static bool[] GetJudgeDiffAndBoss()
		{
			bool[] array = new bool[2];
			int curLevel = LevelManager.Instance.CurLevel;
			ConfLevelShow confLevelShow = ConfLevelShow.Get(curLevel);
			if (confLevelShow == null)
			{
				Logger.Log("levelcfg", string.Format("没有找到关卡{0}的配置信息！", curLevel));
				return null;
			}
			array[0] = (confLevelShow.diff == LEVEL_DIFFICULT.HARD);
			array[1] = LevelManager.Instance.IsBossLevel();
			return array;
		}

		/// <summary>
		/// Scrolling is on only when a positive window is smaller than the board, for example
		/// ShowHeight 9 on a height of 15.
		/// </summary>
		public bool CanScroll()
		{
			return this.ShowHeight > 0 && this.ShowHeight < this.height;
		}

		/// <summary>
		/// Starts the window at the top of the board: with height 15 and ShowHeight 9, CurHeight,
		/// LastHeight and InitHeight all become 6, so rows 6 to 14 are visible.
		/// </summary>
		private void CreateScrollCellArray()
		{
			this.cells = new Cell[this.width][];
			this.realCells = new Cell[this.width][];
			for (int i = 0; i < this.width; i++)
			{
				this.cells[i] = new Cell[this.ShowHeight];
				this.realCells[i] = new Cell[this.height];
			}
			this.InitHeight = (this.LastHeight = (this.CurHeight = this.height - this.ShowHeight));
		}

		public void SetCurHeight(int height)
		{
			this.LastHeight = this.CurHeight;
			this.CurHeight = height;
		}

		/// <summary>
		/// Pins the base position of every existing cell, then prepares the rows under the window
		/// in each column. The row just below it (CurHeight - 1) loses its FixInScroll freeze, and
		/// the next moveCount rows are activated. For example, with CurHeight 6 and moveCount 2,
		/// row 5 is unfrozen and rows 4 and 3 are activated.
		/// </summary>
		public void OnScrollStart(int moveCount)
		{
			this.Moving = true;
			List<Cell> existCells = LevelManager.Instance.ExistCells;
			int count = existCells.Count;
			for (int i = 0; i < count; i++)
			{
				LevelEntityManager.Instance.FixBasPos(existCells[i]);
			}
			for (int j = 0; j < this.width; j++)
			{
				Cell[] array = this.realCells[j];
				for (int k = 0; k <= moveCount; k++)
				{
					int num = this.CurHeight - k - 1;
					if (num >= 0)
					{
						if (num == this.CurHeight - 1)
						{
							Cell cell = array[num];
							cell.FixInScroll = false;
						}
						else
						{
							Cell cell2 = array[num];
							LevelEntityManager.Instance.ActiveCell(cell2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Order matters: cells that left the window are hidden first, the window is re-copied and
		/// ExistCells rebuilt, and the filling cells are recomputed and flagged before a forced
		/// match update. Moving is cleared last.
		/// </summary>
		public void OnScrollEnd(int moveCount)
		{
			this.HidenMovedCells(moveCount);
			this.FillCells(true);
			FallHelper.Instance.SetFillings();
			int num = this.fillingCells.Length;
			for (int i = 0; i < num; i++)
			{
				Cell cell = this.fillingCells[i];
				if (cell != null)
				{
					cell.isFilling = true;
				}
			}
			LevelMatchManager.Instance.ForceUpdate();
			this.Moving = false;
		}

		/// <summary>
		/// Deactivates moveCount rows starting two above the row past the window's top, then
		/// freezes the rows directly below and above the window. For example, with CurHeight 3,
		/// ShowHeight 9 and moveCount 2, rows 14 and 15 are deactivated if they exist, and rows 2
		/// and 12 are frozen.
		/// </summary>
		private void HidenMovedCells(int moveCount)
		{
			for (int i = 0; i < this.width; i++)
			{
				Cell[] array = this.realCells[i];
				for (int j = 0; j < moveCount; j++)
				{
					int num = this.CurHeight + this.ShowHeight + j + 2;
					if (num < this.height)
					{
						Cell cell = array[num];
						LevelEntityManager.Instance.DeActiveCell(cell);
					}
				}
				int num2 = this.CurHeight - 1;
				if (num2 >= 0)
				{
					Cell cell2 = array[num2];
					cell2.FixInScroll = true;
				}
				num2 = this.CurHeight + this.ShowHeight;
				if (num2 >= 0 && num2 <= this.height - 1)
				{
					Cell cell3 = array[num2];
					cell3.FixInScroll = true;
				}
			}
		}

		public bool CellsNeedRoll()
		{
			return false;
		}

		/// <summary>
		/// Full-height grid in both modes: realCells when scrolling, cells otherwise.
		/// </summary>
		public Cell[][] RealCells
		{
			get
			{
				return (!this.CanScroll()) ? this.cells : this.realCells;
			}
		}

		/// <summary>
		/// No-op without scrolling. Copies references rather than cells: window row j of each
		/// column becomes realCells row j + CurHeight, so with CurHeight 6 window row 0 is row 6.
		/// With refillExitCells it also rebuilds ExistCells from the window.
		/// </summary>
		public void FillCells(bool refillExitCells = false)
		{
			if (!this.CanScroll())
			{
				return;
			}
			if (refillExitCells)
			{
				this.ExistCells.Clear();
			}
			for (int i = 0; i < this.width; i++)
			{
				Cell[] array = this.cells[i];
				Cell[] array2 = this.realCells[i];
				for (int j = 0; j < this.ShowHeight; j++)
				{
					Cell cell = array[j] = array2[j + this.CurHeight];
					if (refillExitCells && cell.Exists)
					{
						this.ExistCells.Add(cell);
					}
				}
			}
		}

		/// <summary>
		/// Window-relative row, for example Y 8 with CurHeight 6 gives 2; without scrolling the
		/// cell's own Y is returned.
		/// </summary>
		public int GetCellFixedY(Cell cell)
		{
			return (!this.CanScroll()) ? cell.Y : (cell.Y - this.CurHeight);
		}

		/// <summary>
		/// Row relative to the window's middle: ShowHeight 9 shifted right by one gives 4, so Y 8
		/// with CurHeight 6 gives -2.
		/// </summary>
		public int GetCellFixedPosY(Cell cell)
		{
			return (!this.CanScroll()) ? cell.PosY : (cell.Y - this.CurHeight - (this.ShowHeight >> 1));
		}

		public int GetFixedHeight()
		{
			return (!this.CanScroll()) ? this.height : this.ShowHeight;
		}

		/// <summary>
		/// Only while scrolling: moves the entities to the window offset, hides rows below it and
		/// turns the layer mask on.
		/// </summary>
		public void MoveAllEnitiy()
		{
			if (!this.CanScroll())
			{
				return;
			}
			this.MoveAllEntityToCurHeight();
			this.HidenClipedCells();
			LayerManager.Instance.SetLayerMask(true);
		}

		/// <summary>
		/// Every row under the window is deactivated except the one just below it, which is frozen
		/// so it can still be shown at the edge.
		/// </summary>
		private void HidenClipedCells()
		{
			for (int i = 0; i < this.width; i++)
			{
				Cell[] array = this.realCells[i];
				for (int j = 0; j < this.CurHeight; j++)
				{
					Cell cell = array[j];
					if (j == this.CurHeight - 1)
					{
						cell.FixInScroll = true;
					}
					else
					{
						LevelEntityManager.Instance.DeActiveCell(cell);
					}
				}
			}
		}

		/// <summary>
		/// Puts the window row back to 0 (LastHeight takes the old value) and reloads the number of
		/// scroll lines from SceneData.
		/// </summary>
		public void ResetScroll()
		{
			this.SetCurHeight(0);
			this.ScrollLineCount = SceneData.Instance.GetScreenMoveCount();
			ScrollManager.Instance.Reset();
		}

		/// <summary>
		/// Moves every entity up by 80 units per row times the fraction pre; for example pre 0.5
		/// with 2 rows gives 80.
		/// </summary>
		public void MoveAllEntityByPre(float pre, int moveCount, bool fixPos = false)
		{
			Vector3 offset = Vector3.zero;
			offset.y = (float)moveCount * pre * 80f;
			LevelEntityManager.Instance.MoveAllEntitys(offset, fixPos);
		}

		public void MoveAllEntityToCurHeight()
		{
			Vector3 offset = Vector3.zero;
			offset.y = (float)this.GetCurOffset();
			LevelEntityManager.Instance.MoveAllEntitys(offset, true);
		}

		/// <summary>
		/// Minus 40 per window row minus 10, for example -250 when CurHeight is 6.
		/// </summary>
		private int GetCurOffset()
		{
			return this.CurHeight * -40 - 10;
		}

		/// <summary>
		/// Stars are tracked only for enter types that save them, and they only ever go up. For
		/// example, thresholds [100, 200, 300] and a score of 250 give 2 stars.
		/// </summary>
		public void OnScoreChanged(int score)
		{
			if (LevelManager.Instance.NeedSaveStar())
			{
				int[] stars = LevelDataManager.Instance.stars;
				int num = stars.Length;
				for (int i = 0; i < num; i++)
				{
					if (score >= stars[i] && this.starCount < i + 1)
					{
						this.starCount = i + 1;
					}
				}
			}
			GameEventManager.Instance.Fire(GameEvent.ON_SCORE_CHANGED, score);
		}

		public void AddPrepareItem(EItemType eItem)
		{
			this.prepareItemList.Add(eItem);
		}

		public void ClearPrepareItems()
		{
			this.prepareItemList.Clear();
		}

		public Level_State GetLevelState()
		{
			return this.levelState;
		}

		public void ResetMovedToNextLevel()
		{
			this.MovedToNextLevel = false;
		}

		public void ContinueLevelDelay(float delay)
		{
			TaskManager.Instance.CreateTask(this.ContinueLevel(delay), null, true, true);
		}

		/// <summary>
		/// Runs Continue and then replaces moveLeft with 5, so the continue always starts from five
		/// moves.
		/// </summary>
		private IEnumerator ContinueLevel(float delay)
		{
			yield return TaskManager.Instance.GetWaitForSecond(delay);
			this.Continue();
			this.moveLeft = 5;
			GameEventManager.Instance.Fire(GameEvent.ON_SUB_STEP, 0);
			yield break;
		}

		public void SetState(Level_State state)
		{
			this.SetState(state, false);
		}

		/// <summary>
		/// A repeated PREPARED is ignored. levelState is stored before PREPARED is mapped to
		/// BOSSPREPARE, so on boss levels the stored state stays PREPARED while the BOSSPREPARE
		/// branch runs. Some branches call SetState again before returning, such as THROW going on
		/// to RUNNING.
		/// </summary>
		public void SetState(Level_State state, bool gameContinue)
		{
			if ((this.levelState == Level_State.PREPARED || this.levelState == Level_State.BOSSPREPARE) && state == Level_State.PREPARED)
			{
				return;
			}
			this.inUseItem = (state == Level_State.PAUSE);
			this.levelState = state;
			if (state == Level_State.PREPARED && this.IsBossLevel())
			{
				state = Level_State.BOSSPREPARE;
			}
			if (state == Level_State.WIN)
			{
				// Moves used = base moves + (five-step uses + bought continues) * 5 - cached moves
				// left. For example 20 + (1 + 1) * 5 - 3 = 27 when curBuyStep is 2.
				int moveCount = SceneData.Instance.moveCount;
				int num = LevelManager.Instance.curBuyStep - 1;
				int num2 = LevelDataManager.Instance.moveCount + (this.useFiveStep + num) * 5 - LevelManager.cacheMoveLeft;
				int[] goalCount = LevelDataManager.Instance.goalCount;
				StringBuilder stringBuilder = new StringBuilder();
				// Built from LevelDataManager's goal counts, so it records each goal's original
				// amount rather than what was left.
				for (int i = 0; i < this.goals.Length; i++)
				{
					stringBuilder.Append(((ItemType)this.goals[i]).ToString());
					stringBuilder.Append(":").Append(goalCount[i].ToString()).Append(";");
				}
				SDKLogUtil.MissionCompleteRecord missionCompleteRecord = new SDKLogUtil.MissionCompleteRecord();
				missionCompleteRecord.start_time = GamePlayStage.missionStartTime.ToString();
				missionCompleteRecord.level = LevelManager.Instance.CurLevel.ToString();
				missionCompleteRecord.statu = "Completed";
				missionCompleteRecord.enterType = LevelManager.Instance.LevelEnterType.ToString();
				missionCompleteRecord.end_time = TimeUtil.GetServerTime().ToString();
				missionCompleteRecord.addstatus_pay = num.ToString();
				missionCompleteRecord.allmove = moveCount.ToString();
				missionCompleteRecord.goal = stringBuilder.ToString();
				missionCompleteRecord.realMove = num2.ToString();
				missionCompleteRecord.star = this.starCount.ToString();
				missionCompleteRecord.score = ScoreManager.Instance.Score.ToString();
				missionCompleteRecord.leftMove = LevelManager.cacheMoveLeft.ToString();
				missionCompleteRecord.client_version = SDKUtil.cliVersion;
				missionCompleteRecord.account_id = DBCache.Inst.userMsg;
				SDKLogUtil.getInstance().LogMissionCompleted(missionCompleteRecord);
				this.MovedToNextLevel = true;
				int curLevel = LevelManager.Instance.CurLevel;
				// The win panel closes into OnWinClearPanelClosed, which tears the level down.
				WinArg wa = new WinArg(curLevel, this.starCount, ScoreManager.Instance.Score, new Action(this.OnWinClearPanelClosed));
				StageManager.getInstance().CurrentStage.UIManager.ShowUI(618, wa, UICollection.EUIParentType.UITop);
				TutorialDataManager.ClearCurTutorial();
			}
			else if (state == Level_State.FAIL)
			{
				// Blocks props and taps before the fail panels appear, and nothing in this path
				// lifts the block.
				PropManager.Instance.IncreaseBlockRequests();
				this.IncreaseBlock();
				this.ShowFail(false);
				TutorialDataManager.ClearCurTutorial();
			}
			else if (state == Level_State.PREPARED)
			{
				// Clears the cake step flag so the next THROW can send the extra steps again, then
				// reveals the board and waits for the cell animation.
				this.FlagHadSendSteps = false;
				this.ShowAllCell();
				TaskManager.Instance.CreateTask(this.WaitCellAnim(), null, true, true);
			}
			else if (state == Level_State.BOSSPREPARE)
			{
				this.ShowAllCell();
				this.ShowBoss();
			}
			else if (state == Level_State.CHECK_REDGIFT)
			{
				// Runs synchronously and moves straight on to Tutorial or THROW through
				// OnCheckRedGiftFinish.
				RedGiftManager.Instance.OnCheckStageCanThrowItemRedGift();
				RedGiftManager.Instance.TryFirstPutRedGiftToItem(this.cells);
				this.OnCheckRedGiftFinish();
			}
			else if (state == Level_State.THROW)
			{
				// j is the cake tower's extra moves, sent once per level start (FlagHadSendSteps is
				// cleared on the way into THROW at the start, not by Continue); with none and no
				// pre-level items queued THROW goes straight to RUNNING.
				int j = -1;
				CakeTowerActData cakeTowerActData = ActData.Get<CakeTowerActData>();
				if (!this.FlagHadSendSteps && cakeTowerActData.IsValid())
				{
					this.FlagHadSendSteps = true;
					j = cakeTowerActData.GetSendExtraStep();
					GameEventManager.Instance.Fire(GameEvent.SHOW_CAKE_STEP_ANIM, j);
				}
				if (this.prepareItemList.Count <= 0 && j <= 0)
				{
					this.SetState(Level_State.RUNNING, false);
				}
				else
				{
					TaskManager.Instance.CreateTask(this.PopulateSelectedPreLevelItems(gameContinue), null, true, true);
				}
			}
			else if (state == Level_State.Tutorial)
			{
				// Chains up to two forced tutorial parts for the current level. Each close, or the
				// absence of a part, clears FlagHadSendSteps and enters THROW. With only a prop
				// tutorial, the close is awaited only when the level is 9 or
				// TutorialDataManager.unlockBossLevel; otherwise THROW starts at once while the
				// panel is still shown.
				TutorialPanel panel = (TutorialPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI(635, null, UICollection.EUIParentType.UITutorial);
				panel.tutorialForcePart.Init(null);
				int curLv = Bag.Inst.GetItemCount(EItemType.Level);
				TutorialEntityBase tutorialForLevel = TutorialDataManager.GetTutorialForLevel(curLv);
				TutorialEntityBase tutorialForLevel2 = TutorialDataManager.GetTutorialForInProp(curLv);
				if (tutorialForLevel != null)
				{
					panel.tutorialForcePart.Init(tutorialForLevel);
					panel.tutorialForcePart.SetClosedCallBack(delegate
					{
						if (tutorialForLevel2 != null)
						{
							panel.tutorialForcePart.Init(tutorialForLevel2);
							panel.tutorialForcePart.SetClosedCallBack(delegate
							{
								this.FlagHadSendSteps = false;
								LevelManager.Instance.SetState(Level_State.THROW);
							}, 1);
						}
						else
						{
							this.FlagHadSendSteps = false;
							LevelManager.Instance.SetState(Level_State.THROW);
						}
					}, 0);
				}
				else if (TutorialDataManager.GetTutorialForInProp(curLv) != null)
				{
					panel.tutorialForcePart.Init(tutorialForLevel2);
					if (curLv == 9 || curLv == TutorialDataManager.unlockBossLevel)
					{
						panel.tutorialForcePart.SetClosedCallBack(delegate
						{
							this.FlagHadSendSteps = false;
							LevelManager.Instance.SetState(Level_State.THROW);
						}, 1);
					}
					else
					{
						this.FlagHadSendSteps = false;
						LevelManager.Instance.SetState(Level_State.THROW);
					}
				}
				else
				{
					this.FlagHadSendSteps = false;
					LevelManager.Instance.SetState(Level_State.THROW);
				}
				// Runs after the THROW transitions above, which may already have moved the state
				// on.
				if (TutorialDataManager.NeedCheckSpecialProp())
				{
					CellEntity.SetCellCanClicked(false);
				}
			}
		}

		/// <summary>
		/// Starts the music, plays the boss entrance on boss levels and continues into
		/// CHECK_REDGIFT.
		/// </summary>
		public void EnterLevel()
		{
			SoundManager.Instance.IncreaseSongCounter();
			SoundManager.Instance.PlaySong();
			this.ShowBossEnter();
			LevelManager.Instance.OnCheckRedGift();
		}

		public void OnCheckRedGift()
		{
			LevelManager.Instance.SetState(Level_State.CHECK_REDGIFT);
		}

		/// <summary>
		/// Only an enter type whose underlying value is 0 with tutorials open goes through the
		/// tutorial state; everything else goes straight to THROW.
		/// </summary>
		public void OnCheckRedGiftFinish()
		{
			if ((int)LevelManager.Instance.LevelEnterType == 0 && TutorialDataManager.IsOpenTutorial)
			{
				LevelManager.Instance.SetState(Level_State.Tutorial);
			}
			else
			{
				LevelManager.Instance.FlagHadSendSteps = false;
				LevelManager.Instance.SetState(Level_State.THROW);
			}
		}

		/// <summary>
		/// Waits 0.8 s scaled by the game speed. Level 1 then enters the level directly; other
		/// levels block taps and show a UI instead.
		/// </summary>
		private IEnumerator WaitCellAnim()
		{
			yield return TaskManager.Instance.GetWaitForSecond(0.8f * GameSpeedManager.Instance.TimeScale);
			int stageLevel = LevelManager.Instance.CurLevel;
			if (stageLevel == 1)
			{
				LevelManager.Instance.EnterLevel();
			}
			else
			{
				this.IncreaseBlock();
				StageManager.getInstance().CurrentStage.UIManager.ShowUI(103, null, UICollection.EUIParentType.UI2);
			}
			yield break;
		}

		/// <summary>
		/// When scrolling, rows below height - ShowHeight - 1 are skipped, so with 15 and 9 rows 0
		/// to 4 stay hidden while row 5, just under the window, is shown.
		/// </summary>
		private void ShowAllCell()
		{
			for (int i = 0; i < this.height; i++)
			{
				if (this.CanScroll() && i < this.height - this.ShowHeight - 1)
				{
					continue;
				}
				for (int j = 0; j < this.width; j++)
				{
					Cell cell = this.RealCells[j][i];
					this.ShowCell(cell);
				}
			}
			LevelEntityManager.Instance.ShowAllPath();
		}

		/// <summary>
		/// Fake items are not shown; a bubble on the cell plays its own animation, whether or not
		/// there is an item.
		/// </summary>
		private void ShowCell(Cell cell)
		{
			if (CellTools.HasItem(cell))
			{
				Item curItem = cell.curItem;
				if (!curItem.IsFakeItem())
				{
					this.ShowItemOrBubble(cell, curItem);
				}
			}
			if (cell.hasBubble)
			{
				CellEntity cellEntity = LevelEntityManager.Instance.GetCellEntity(cell);
				cellEntity.ShowBubbleAnim();
			}
		}

		/// <summary>
		/// Recurses through InnerItem, so a cage and the item inside it are both shown; quick
		/// display is used only on bubble cells whose item supports it.
		/// </summary>
		public void ShowItemOrBubble(Cell cell, Item item)
		{
			ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(item);
			if (cell.hasBubble && item.hasQuickShow())
			{
				itemEntity.ShowQuick();
			}
			else
			{
				itemEntity.ShowInCell();
			}
			Item innerItem = item.InnerItem;
			if (innerItem != null)
			{
				this.ShowItemOrBubble(cell, innerItem);
			}
		}

		/// <summary>
		/// Blocks taps, waits for falls to settle, then pairs target cells with item types. Only
		/// min(cells, types) items are thrown, and the sequence's completion unblocks taps, forces
		/// a match update and enters RUNNING.
		/// </summary>
		private IEnumerator PopulateSelectedPreLevelItems(bool gameContinue)
		{
			LevelManager.Instance.IncreaseBlock();
			yield return TaskManager.Instance.GetWaitForSecond(0.05f * GameSpeedManager.Instance.TimeScale);
			while (FallManager.Instance.AreThereActiveAnimations())
			{
				yield return null;
			}
			yield return TaskManager.Instance.GetWaitForSecond(0.05f * GameSpeedManager.Instance.TimeScale);
			EItemType specialUnlockType = this.unLockItemType;
			if (this.unLockItemType != EItemType.None)
			{
				this.unLockItemType = EItemType.None;
			}
			// Initial capacity only; the list grows as needed.
			List<Cell> formPosLst = new List<Cell>(91);
			List<ItemType> toItemLst = new List<ItemType>();
			if (specialUnlockType != EItemType.None)
			{
				if (specialUnlockType == EItemType.Rocket)
				{
					// The tutorial unlock path uses fixed cell coordinates, so the board must be
					// at least that large, and it discards any queued boosters.
					Cell cell = LevelManager.Instance.cells[0][5];
					formPosLst.Add(cell);
					toItemLst.Add(ItemType.Rocket);
				}
				else if (specialUnlockType == EItemType.Bomb)
				{
					Cell cell2 = LevelManager.Instance.cells[4][7];
					formPosLst.Add(cell2);
					toItemLst.Add(ItemType.Bomb);
				}
				else
				{
					Cell cell3 = LevelManager.Instance.cells[5][2];
					formPosLst.Add(cell3);
					toItemLst.Add(ItemType.MagicBall);
				}
				this.prepareItemList.Clear();
			}
			else
			{
				int count = this.ExistCells.Count;
				for (int i = 0; i < count; i++)
				{
					Cell cell4 = this.ExistCells[i];
					if (cell4.HasItem && cell4.curItem.CanBeReplacedByPreLevelBooster() && !this.cellsNotAvailable.Contains(cell4))
					{
						formPosLst.Add(cell4);
					}
				}
				count = this.prepareItemList.Count;
				for (int j = 0; j < count; j++)
				{
					EItemType eType = this.prepareItemList[j];
					// Step boosters are not thrown; CheckStepFlag records them and they are
					// applied through the step event instead.
					if (!this.CheckStepFlag(eType))
					{
						toItemLst.Add(eType.ToItemType());
					}
				}
				this.prepareItemList.Clear();
				// Random cell order, so boosters land in different places each time.
				UtilTools.Shuffle<Cell>(formPosLst);
			}
			Sequence preItemsSequence = DOTween.Sequence();
			preItemsSequence.OnComplete(delegate
			{
				LevelManager.Instance.DecreaseBlock();
				LevelMatchManager.Instance.NotifyUpdate();
				this.SetState(Level_State.RUNNING, false);
			});
			float endTime = 0f;
			int i2 = 0;
			int num = Mathf.Min(formPosLst.Count, toItemLst.Count);
			while (i2 < num)
			{
				ItemType type = toItemLst[i2];
				Cell cell5 = formPosLst[i2];
				MatchType matchType = cell5.curItem.GetMatchType();
				// A target without a colour gets a random one; the int Random.Range excludes its
				// upper bound, so the values are 1 to 6.
				if (matchType == MatchType.None)
				{
					matchType = (MatchType)UnityEngine.Random.Range(1, 7);
				}
				SpecialItem si = LevelManager.Instance.CreateSpecialItem(type, matchType, cell5, (specialUnlockType != EItemType.Rocket) ? TileId.None : TileId.MagicRocket);
				Item oldItem = cell5.curItem;
				SpecialItemEntity sie = (SpecialItemEntity)LevelEntityManager.Instance.GetItemEntity(si);
				// Starts at 3.5 times size and fully transparent, then scales through 0.7, 1.15
				// and 0.925 to 1 over 0.68 s scaled by game speed while fading in over 0.38 s.
				sie.transform.localScale = Vector3.one * 3.5f;
				sie.render.color = new Color(1f, 1f, 1f, 0f);
				sie.OnThrowStart();
				Sequence itemSequence = DOTween.Sequence();
				TweenSettingsExtensions.Append(itemSequence, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(sie.transform, Vector3.one * 0.7f, 0.38f * GameSpeedManager.Instance.TimeScale), Ease.InCubic));
				TweenSettingsExtensions.Append(itemSequence, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(sie.transform, Vector3.one * 1.15f, 0.1f * GameSpeedManager.Instance.TimeScale), Ease.OutSine));
				TweenSettingsExtensions.Append(itemSequence, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(sie.transform, Vector3.one * 0.925f, 0.1f * GameSpeedManager.Instance.TimeScale), Ease.InOutSine));
				TweenSettingsExtensions.Append(itemSequence, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(sie.transform, Vector3.one, 0.1f * GameSpeedManager.Instance.TimeScale), Ease.InOutSine));
				TweenSettingsExtensions.InsertCallback(itemSequence, 0f, delegate
				{
					sie.render.color = new Color(1f, 1f, 1f, 0f);
				});
				TweenSettingsExtensions.Insert(itemSequence, 0.01f * GameSpeedManager.Instance.TimeScale, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions46.DOColor(sie.render, new Color(1f, 1f, 1f, 1f), 0.38f * GameSpeedManager.Instance.TimeScale), Ease.InOutSine));
				// At 0.38 s the new item replaces the old one in the cell and the old item is
				// destroyed.
				TweenSettingsExtensions.InsertCallback(itemSequence, 0.38f * GameSpeedManager.Instance.TimeScale, delegate
				{
					cell5.SetItem(si);
					if (oldItem != null)
					{
						oldItem.Destory(false);
					}
					si.SetCell(cell5);
					LevelEntityManager.Instance.CheckShadow(si);
					EffectEntity effectEntity = EffectManager.Instance.BindEffect(GameEffectType.COLLECT, si);
					effectEntity.SetSpeed(GameSpeedManager.Instance.CurSpeed);
					effectEntity.PlayInTime(0.5f * GameSpeedManager.Instance.TimeScale);
					SoundManager.Instance.Play(SoundType.Game_Start_ThowUseProp, PlayMode.Single, null);
					sie.OnThrowEnd();
				});
				// Throws are staggered by gaps shrinking from 0.4 s by 0.03 s per item, never
				// below 0.25 s; the second item starts at 0.37 s and the third at 0.71 s.
				float preTime = Mathf.Max(0.25f, 0.4f - 0.03f * (float)i2);
				if (i2 > 0)
				{
					endTime += preTime;
				}
				TweenSettingsExtensions.Insert(preItemsSequence, endTime * GameSpeedManager.Instance.TimeScale, itemSequence);
				i2++;
			}
			// Adds 1.5 s before completion and sends the step event; with several step boosters
			// queued, StepsCount holds the last one found.
			if (this.FlagHasBeforePlaySteps)
			{
				TweenSettingsExtensions.AppendInterval(preItemsSequence, 1.5f * GameSpeedManager.Instance.TimeScale);
				GameEventManager.Instance.Fire(GameEvent.ON_STEPS_NORMAL_SKILL, this.StepsCount);
				this.FlagHasBeforePlaySteps = false;
			}
			yield break;
		}

		/// <summary>
		/// True for the four step boosters, which it also records; any other type returns false and
		/// is thrown as an item.
		/// </summary>
		private bool CheckStepFlag(EItemType itemType)
		{
			bool result = false;
			switch (itemType)
			{
			case EItemType.BeforePlayOneStep:
				this.FlagHasBeforePlaySteps = true;
				this.StepsCount = 1;
				result = true;
				break;
			case EItemType.BeforePlayTwoStep:
				this.FlagHasBeforePlaySteps = true;
				this.StepsCount = 2;
				result = true;
				break;
			case EItemType.BeforePlayThreeStep:
				this.FlagHasBeforePlaySteps = true;
				this.StepsCount = 3;
				result = true;
				break;
			case EItemType.FiveStep:
				this.FlagHasBeforePlaySteps = true;
				this.StepsCount = 5;
				result = true;
				break;
			}
			return result;
		}

		/// <summary>
		/// First existing cell whose item's real type is a goal, or null.
		/// </summary>
		public Item GetGoalItem()
		{
			for (int i = 0; i < this.ExistCells.Count; i++)
			{
				Cell cell = this.ExistCells[i];
				if (cell.HasItem)
				{
					Item item = cell.curItem;
					if (this.IsItemInGoal(item.GetRealItemType()))
					{
						return item;
					}
				}
			}
			return null;
		}

		public bool IsItemInGoal(ItemType itemType)
		{
			for (int i = 0; i < this.goals.Length; i++)
			{
				if ((int)itemType == this.goals[i])
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows the plain lose panel when it was opened from settings, when moves remain, when the
		/// level is below 5, or when bought continues exceed the offer limit. Otherwise it offers
		/// extra five steps.
		/// </summary>
		public void ShowFail(bool isSetting)
		{
			LevelDataManager.Instance.OnFail(false);
			TutorialDataManager.ClearCurTutorial();
			this.SaveTaskData();
			SoundManager.Instance.StopSong(null, false);
			if (isSetting || this.moveLeft > 0 || this.CurLevel < 5 || LevelManager.Instance.curBuyStep > PackagedParam.FIVE_AD_WATCH_MAX_COUNT())
			{
				this.ShowLoseClear(LevelManager.Instance.CurLevel, isSetting);
			}
			else
			{
				ExtraFiveStepsPanel extraFiveStepsPanel = (ExtraFiveStepsPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI(627, null, UICollection.EUIParentType.UI2);
				extraFiveStepsPanel.SetLevel(LevelManager.Instance.CurLevel);
				extraFiveStepsPanel.SetClosedCallback(new Action(this.OnWinClearPanelClosed));
			}
		}

		/// <summary>
		/// Puts the state into TRYAGAIN before showing the panel, which stops the board managers in
		/// Update.
		/// </summary>
		private void ShowLoseClear(int level, bool isSetting)
		{
			this.SetState(Level_State.TRYAGAIN);
			LoseClearPanel loseClearPanel = (LoseClearPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI(619, null, UICollection.EUIParentType.UI2);
			loseClearPanel.Refresh(level, isSetting);
			loseClearPanel.SetCloseCallback(new Action(this.OnWinClearPanelClosed));
		}

		public void SetFlagTutorial(EItemType type)
		{
			this.unLockItemType = type;
		}

		public void ClearSpecialHit()
		{
			this.startSpecialHit = false;
			this.specialLevel = 0;
			this.lastStartTime = 0f;
		}

		/// <summary>
		/// Disco combos count only if some cell holds a matching colour. A new special hit cannot
		/// start within 3 s of the last start, but while one is pending each call can raise its
		/// level. For example, DoubleRocket and then DoubleBomb leave specialLevel at 4.
		/// </summary>
		public void StartSpecialHit(ItemType itemType, MatchType matchType)
		{
			if (itemType == ItemType.DiscoBallAndRocket || itemType == ItemType.DiscoBallAndBomb)
			{
				if (!this.HasSuitMathForDisBall(matchType))
				{
					return;
				}
			}
			if (!this.startSpecialHit)
			{
				if (this.lastStartTime > 0f)
				{
					if (Time.realtimeSinceStartup - this.lastStartTime < 3f)
					{
						return;
					}
				}
				this.lastStartTime = Time.realtimeSinceStartup;
				this.startSpecialHit = true;
			}
			int speicalHitLevel = this.GetSpeicalHitLevel(itemType);
			if (speicalHitLevel > this.specialLevel)
			{
				this.specialLevel = speicalHitLevel;
			}
			string account_id = DBCache.Inst.userMsg;
			string client_level = DBCache.Inst.bag.GetItemCount(EItemType.Level).ToString();
			SDKLogUtil.getInstance().LogPropGenerate(account_id, client_level, ((int)itemType).ToString());
		}

		/// <summary>
		/// Ranks combo types from 1 to 6; every other type ranks 0, which never raises
		/// specialLevel.
		/// </summary>
		private int GetSpeicalHitLevel(ItemType itemType)
		{
			if (itemType == ItemType.DoubleRocket)
			{
				return 1;
			}
			if (itemType == ItemType.RocketAndBomb)
			{
				return 2;
			}
			if (itemType == ItemType.DiscoBallAndRocket)
			{
				return 3;
			}
			if (itemType == ItemType.DoubleBomb)
			{
				return 4;
			}
			if (itemType == ItemType.DiscoBallAndBomb)
			{
				return 5;
			}
			if (itemType == ItemType.DoubleDiscoBall)
			{
				return 6;
			}
			return 0;
		}

		/// <summary>
		/// Waits until falls stop, then fires one event with the highest level reached and clears
		/// it; if the level has ended, the pending hit is dropped.
		/// </summary>
		public void CheckSpeicalHit()
		{
			if (!this.startSpecialHit)
			{
				return;
			}
			if (this.gameEnd)
			{
				this.ClearSpecialHit();
				return;
			}
			if (FallManager.Instance.AreThereActiveAnimations())
			{
				return;
			}
			GameEventManager.Instance.Fire(GameEvent.ON_SPECIAL_HIT_START, this.specialLevel);
			this.ClearSpecialHit();
		}

		/// <summary>
		/// Tips are reset even when the tap is then rejected. Props are used instead of normal taps
		/// when the state was set to PAUSE.
		/// </summary>
		public void OnCellTouched(Cell cell)
		{
			LevelTipManager.Instance.Reset();
			LevelTipManager.Instance.HidenHand();
			LevelMatchManager.Instance.ResetTip();
			if (this.blockUpdate > 0)
			{
				return;
			}
			if (FallManager.Instance.IsItemAnimationRun())
			{
				return;
			}
			if (this.CanBossBlockTouch())
			{
				return;
			}
			if (MoveItemManager.Instance.IsMoving())
			{
				return;
			}
			if (!UfoItemManager.Instance.GetCanTouch())
			{
				return;
			}
			if (this.inUseItem)
			{
				RecorederHelper.Instance.RecordCurGamePlayInfo("use Item");
				this.UseItemTouch(cell);
			}
			else
			{
				this.NormalCellTouch(cell);
			}
		}

		/// <summary>
		/// Only in RUNNING or Tutorial, and only on cells with an item.
		/// </summary>
		public void NormalCellTouch(Cell theCell)
		{
			if (this.levelState != Level_State.RUNNING && this.levelState != Level_State.Tutorial)
			{
				return;
			}
			if (theCell == null || !theCell.HasItem)
			{
				return;
			}
			Item curItem = theCell.curItem;
			// An ExFrame equal to this frame means the item was placed this frame by
			// CreateSubItemInCell, so it shakes instead of acting.
			if (curItem.ExFrame == Time.frameCount || !curItem.Touchable())
			{
				curItem.ShowBiliBiliAnim();
				return;
			}
			CellMatch match = this.GetMatch(theCell);
			if (match == null)
			{
				curItem.ShowBiliBiliAnim();
				return;
			}
			// Special items always spend a move when they have a match; the score is raised only
			// if the item allows it.
			if (curItem.IsMagicItem())
			{
				RecorederHelper.Instance.RecordCurGamePlayInfo(" NormalCellTouch  currentItem.IsMagicItem()");
				this.IncreaseMoveCount();
				if (curItem.CanRaiseGrade())
				{
					ScoreManager.Instance.RaiseScore(match.score);
				}
				GameEventManager.Instance.Fire(GameEvent.ON_CELL_TOUCHED, 0);
				if (match.hasCombo)
				{
					// Combo: builds the combo item, adds each merged item's score, removes bubbles
					// and sends the merged items into the tapped cell before placing the combo
					// item there and exploding it after 0.3 s.
					SpecialItem specialItem = this.CreateComboItem(match, theCell);
					specialItem.PlaySpecialItemCreationAnimation();
					SoundManager.Instance.Play(SoundType.Game_ComboSkill, PlayMode.Single, null);
					if (specialItem == null)
					{
						Logger.Log("Combo item is null");
					}
					List<Cell> list = match.allCells;
					int j = 0;
					int count = list.Count;
					while (j < count)
					{
						Cell theCell2 = list[j];
						Item item = theCell2.curItem;
						if (theCell2.HasItem)
						{
							specialItem.AddScore(item.Score());
						}
						theCell2.RemoveBubble();
						specialItem.DisplayComboHint(false);
						curItem.LevelCell();
						theCell2.RejectsFallInside();
						((SpecialItem)item).MoveToSpecialItem(match.clickedCell);
						j++;
					}
					theCell.SetItem(specialItem);
					specialItem.SetCell(theCell);
					this.StartSpecialHit(match.comboType, match.matchType);
					this.OnCellExplode();
					TaskManager.Instance.CreateTask(specialItem.StartAutoExplode(0.3f), null, true, true);
				}
				else
				{
					// Single special item: marked as touch-fired and exploded directly without a
					// match.
					SpecialItem specialItem2 = (SpecialItem)curItem;
					specialItem2.SetTouchFire(true);
					this.OnCellExplode();
					this.ExplodeCell(theCell, null);
				}
				JellyManager.Instance.Spread();
			}
			else if (match.canExplode)
			{
				RecorederHelper.Instance.RecordCurGamePlayInfo(" NormalCellTouch  currentItem.Is NOT  MagicItem()");
				this.IncreaseMoveCount();
				this.OnCellExplode();
				List<Cell> allCells = match.allCells;
				int k = 0;
				int count2 = allCells.Count;
				while (k < count2)
				{
					this.ExplodeCell(allCells[k], match);
					k++;
				}
				ScoreManager.Instance.RaiseScore(match.score);
				JellyManager.Instance.Spread();
				this.ExplodeEnded();
			}
			else
			{
				curItem.ShowBiliBiliAnim();
			}
			// Combo matches are kept, because CreateComboItem hands them to the combo item through
			// SetCellMatch.
			if (match != null && !match.hasCombo)
			{
				LevelMatchManager.Instance.RecyleCellMatch(match);
			}
		}

		public void OnCellExplode()
		{
			RocketManager.Instance.OnCellExplore();
			MoveItemManager.Instance.OnCellTouched();
			RandomSolidItemManger.Instance.OnCellExplore();
			RatHoleManager.Instance.OnCellExplore();
			this.BossOnMove();
		}

		/// <summary>
		/// Returns false and shakes any bubble when there is no item or the item refuses to
		/// explode. Score is raised here only for explosions outside a match; inside a match it
		/// builds up in cellMatch.score for the caller. The extracted sub item is put back into the
		/// cell at the end.
		/// </summary>
		public bool ExplodeCell(Cell cell, CellMatch cellMatch = null)
		{
			if (cell == null)
			{
				return false;
			}
			if (!cell.HasItem)
			{
				cell.ShakeBubble();
				return false;
			}
			Item curItem = cell.curItem;
			MatchType explodeMatchType = curItem.GetMatchType();
			if (!curItem.TryExplode())
			{
				cell.ShakeBubble();
				return false;
			}
			curItem.ShowCollectBarEffect();
			Item item = curItem.ExtractSubItem();
			LevelEntityManager.Instance.TryHidenShadow(cell);
			this.totalExplodedItemCount++;
			if (cell.hasBubble)
			{
				if (curItem is SolidColorItem || curItem.IsMagicItem())
				{
					cell.RemoveBubble();
				}
				else
				{
					cell.ShakeBubble();
				}
			}
			// A bubble removed in this same frame adds Cell.Bubble_Score.
			bool flag = Time.frameCount == cell.LastBubbleRemoved;
			if (cellMatch == null && curItem.CanRaiseGrade())
			{
				int num = curItem.Score();
				if (flag)
				{
					num += Cell.Bubble_Score;
				}
				ScoreManager.Instance.RaiseScore(num);
			}
			ItemType goalItemType = curItem.GetGoalItemType();
			int itemType = (int)goalItemType;
			// In a match that creates a special item, each cell's item flies to the tapped cell;
			// boss levels collect when they can, otherwise the goal is lowered.
			if (cellMatch != null && cellMatch.hasSpecialItem)
			{
				if (this.IsBossLevel() && this.CanBeCollected(itemType))
				{
					curItem.TryCollect(false);
				}
				else
				{
					this.DecreaseGoal(itemType);
				}
				((SolidColorItem)curItem).MoveToSpecialItem(cellMatch.clickedCell);
			}
			else
			{
				// Tries in order: goal collection, a colour collector, then a direct goal
				// decrement or a no-goal animation, before the item starts exploding.
				if (this.CanBeCollected(itemType) && (curItem.CanCollect() || LevelManager.Instance.IsBossLevel()))
				{
					curItem.TryCollect(true);
				}
				else if (curItem is SolidColorItem && CollectorItemsController.Instance.CanBeCollected(curItem.GetMatchType()))
				{
					curItem.TryCollectToItem(true, false);
				}
				else
				{
					if (this.CanBeCollected(itemType))
					{
						this.OnItemExplorde(itemType);
						this.DecreaseGoal(itemType);
					}
					else if (curItem.PlayNoGoalAni())
					{
						curItem.TryCollect(true);
					}
					curItem.StartEx();
				}
			}
			curItem.LevelCell();
			if (cellMatch == null)
			{
				this.CreateSubItemInCell(item, cell);
				return true;
			}
			if (flag)
			{
				cellMatch.score += Cell.Bubble_Score;
			}
			// Only the tapped cell of such a match receives the new special item, which is also
			// counted in levelTaskItems.
			if (cellMatch.hasSpecialItem && cellMatch.clickedCell == cell)
			{
				SpecialItem specialItem = this.CreateSpecialItem(cellMatch.specialItemType, cellMatch.matchType, cell, TileId.None);
				specialItem.OnTouchCreate();
				this.levelTaskItems[(int)cellMatch.specialItemType]++;
				specialItem.StartAnimations();
				cell.SetItem(specialItem);
				specialItem.SetCell(cell);
				LevelEntityManager.Instance.CheckShadow(specialItem);
				GameEventManager.Instance.Fire(GameEvent.ON_SUCCESSFULLY_CREATE_PROP, 0);
				specialItem.PlaySpecialItemCreationAnimation();
				SoundManager.Instance.Play(SoundType.Game_Special_Create, PlayMode.Single, null);
				GameEventManager.Instance.Fire(GameEvent.ON_COLLECT_ITEM, 4);
				string account_id = DBCache.Inst.userMsg;
				string client_level = DBCache.Inst.bag.GetItemCount(EItemType.Level).ToString();
				SDKLogUtil.getInstance().LogPropGenerate(account_id, client_level, ((int)cellMatch.specialItemType).ToString());
			}
			// The first four neighbours that are outside the match, not frozen by scrolling and
			// affected by the exploded colour explode too; their scores are added to the match
			// only if they left the cell or can score now.
			Cell[] neigbours = cell.neigbours;
			int l = 0;
			int num2 = 4;
			while (l < num2)
			{
				Cell cell2 = neigbours[l];
				if (cell2 != null && !cell2.FixInScroll && cell2.HasItem && cell2.curItem.CanEffectByNeighber(explodeMatchType) && !cellMatch.Contains(cell2))
				{
					Item curItem2 = cell2.curItem;
					curItem2.PreventRaiseScore();
					this.ExplodeCell(cell2, null);
					if (curItem2.curCell == null || (curItem2.HasScore() && curItem2.CanGetScoreNow()))
					{
						cellMatch.score += curItem2.Score();
					}
					curItem2.AllowRaiseGrade();
				}
				l++;
			}
			this.CreateSubItemInCell(item, cell);
			return true;
		}

		/// <summary>
		/// Stamps ExFrame so NormalCellTouch refuses to act on the item in the frame it appears.
		/// </summary>
		public void CreateSubItemInCell(Item item, Cell cell)
		{
			if (item == null)
			{
				return;
			}
			item.LevelCell();
			cell.SetItem(item);
			item.SetCell(cell);
			item.ExFrame = Time.frameCount;
			LevelEntityManager.Instance.CheckShadow(item);
		}

		/// <summary>
		/// Ten equally likely values, five of them horizontal, so either direction has a 50%
		/// chance.
		/// </summary>
		public TileId GetSuitRocketItem()
		{
			int num = UnityEngine.Random.Range(0, 10);
			return (num < 5) ? TileId.RocketHorizantal : TileId.RocketVertical;
		}

		public Item CreateItem(ItemType itemType, TileId tileId, Cell cell)
		{
			ItemData itemData = ItemDataFactory.GetItemData(itemType, tileId, 0);
			Item item = this.CreateItem(itemData, cell, false);
			LevelEntityManager.Instance.FixItemPos(item, cell);
			return item;
		}

		/// <summary>
		/// A rocket gets a random direction unless _tileId overrides it. Magic-ball types use tile
		/// 84 + matchType - 1, so matchType 3 gives 86; with no colour a random tile from 84 to 88
		/// is picked.
		/// </summary>
		public SpecialItem CreateSpecialItem(ItemType itemType, MatchType matchType, Cell cell, TileId _tileId = TileId.None)
		{
			TileId tileId = TileId.None;
			if (itemType == ItemType.Rocket)
			{
				tileId = this.GetSuitRocketItem();
				if (_tileId != TileId.None)
				{
					tileId = _tileId;
				}
			}
			if (itemType == ItemType.MagicBall || itemType == ItemType.DiscoBallAndBomb || itemType == ItemType.DiscoBallAndRocket)
			{
				if (matchType == MatchType.None)
				{
					int num = UnityEngine.Random.Range(0, 5);
					tileId = (TileId)(84 + num);
				}
				else
				{
					tileId = (TileId)(84 + (int)matchType - 1);
				}
			}
			ItemData itemData = ItemDataFactory.GetItemData(itemType, tileId, 0);
			SpecialItem specialItem = (SpecialItem)this.CreateItem(itemData, cell, false);
			LevelEntityManager.Instance.FixItemPos(specialItem, cell);
			return specialItem;
		}

		/// <summary>
		/// Counts the combo in levelTaskItems and attaches the match to the item.
		/// </summary>
		public SpecialItem CreateComboItem(CellMatch match, Cell cell)
		{
			ItemType comboType = match.comboType;
			this.levelTaskItems[(int)comboType]++;
			SpecialItem specialItem = this.CreateSpecialItem(comboType, match.matchType, cell, TileId.None);
			specialItem.SetCellMatch(match);
			return specialItem;
		}

		/// <summary>
		/// Counts the item, creates its entity, and returns a cage holding it when the item has a
		/// frame, so callers may get the cage rather than the item they asked for.
		/// </summary>
		public Item CreateItem(ItemData itemData, Cell cell = null, bool onThrow = false)
		{
			Item item = ItemFactory.CreateItem(itemData);
			if (item == null)
			{
				return null;
			}
			this.OnItemCreate(item);
			LevelEntityManager.Instance.CreateItemEntity(item, cell, onThrow);
			Item item2 = this.CreateInnerItem(item, cell);
			if (item2 != null)
			{
				item = item2;
			}
			return item;
		}

		/// <summary>
		/// The cage goes through CreateItem as well, so it is counted in ItemCounts, and the inner
		/// item's shadow is hidden.
		/// </summary>
		public Item CreateInnerItem(Item item, Cell cell)
		{
			ItemDetail detail = item.GetDetail();
			if (detail == null)
			{
				return null;
			}
			if (detail.HasFrame())
			{
				ItemData itemData = ItemDataFactory.GetItemData(ItemType.Cage, TileId.None, 0);
				Item item2 = this.CreateItem(itemData, cell, false);
				item2.SetInnerItem(item);
				LevelEntityManager.Instance.HidenShadow(item);
				return item2;
			}
			return null;
		}

		/// <summary>
		/// Magic items use combo matching and other items single matching; null when the cell is
		/// empty.
		/// </summary>
		public CellMatch GetMatch(Cell cell)
		{
			if (cell == null || !cell.HasItem)
			{
				return null;
			}
			LevelMatchManager instance = LevelMatchManager.Instance;
			return (!cell.curItem.IsMagicItem()) ? instance.GetSingleMatch(cell) : instance.GetComboMatch(cell);
		}

		/// <summary>
		/// Appends to filter without clearing it and skips curCell itself.
		/// </summary>
		public void GetSuitDisBallCell(MatchType matchType, Cell curCell, List<Cell> filter)
		{
			using (List<Cell>.Enumerator enumerator = this.ExistCells.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Cell current = enumerator.Current;
					if (!(current == curCell))
					{
						if (this.IsCellMatchDisBall(matchType, current))
						{
							filter.Add(current);
						}
					}
				}
			}
		}

		private bool HasSuitMathForDisBall(MatchType matchType)
		{
			using (List<Cell>.Enumerator enumerator = this.ExistCells.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Cell current = enumerator.Current;
					if (this.IsCellMatchDisBall(matchType, current))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A cell qualifies if its item has the colour, can be hit by magic, is not destroyed or
		/// exploded, and the cell is not held for a generator.
		/// </summary>
		private bool IsCellMatchDisBall(MatchType matchType, Cell cell)
		{
			if (cell.HasItem)
			{
				Item curItem = cell.curItem;
				if (curItem.GetMatchType() == matchType && curItem.IsMagicEffectable() && !cell.ReservedForGeneratorItem && !curItem.IsDestoryed() && !curItem.IsExploded())
				{
					return true;
				}
			}
			return false;
		}

		public void StopRefillIfNeeded(int goalType)
		{
			for (int i = 0; i < this.goals.Length; i++)
			{
				int num = this.goals[i];
				if (num == goalType)
				{
					this.StopRefillIfNeeded(goalType, i);
				}
			}
		}

		/// <summary>
		/// Stops generation when the goal count minus the items on the board and in flight drops to
		/// zero or below, for example 10 - (6 + 4) = 0, except for solid item types.
		/// </summary>
		public void StopRefillIfNeeded(int goalType, int index)
		{
			int num = this.ItemCounts[goalType] + this.flyingGoals[goalType];
			if (this.goalCounts[index] - num <= 0 && !EnumTools.isSolidItem((ItemType)goalType))
			{
				LevelDataManager.Instance.StopGenerationForItemType((ItemType)goalType);
			}
		}

		public void UseItemTouch(Cell cell)
		{
			PropManager.Instance.CellTapped(cell);
		}
	}
}
