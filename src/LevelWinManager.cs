/*
 * Drives the end-of-level win sequence as a singleton with a state value: 0 before it starts, 1
 * while the extra-moves effect shows, 2 while leftover moves become rockets, and 3 when finished.
 * ShowWin saves and announces the win, then a coroutine waits for blockers and falling items to
 * settle. It either shows the extra-moves effect or finishes at once. StartMovesLeft flies one
 * effect per leftover move to a random replaceable cell, where it becomes a rocket. WaitAndExplode
 * then detonates every magic item, scores the remaining moves and calls ContinueWinAfterMovesLeft.
 * SkipAnimations cuts states 1 and 2 short by awarding an estimated score.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
	public class LevelWinManager {
		static LevelWinManager _lvManager;
		// state == 1
		Sequence _remainingMovesSequence;
		/// <summary>
		/// Moves left when rocket conversion began; SkipAnimations subtracts the rockets already
		/// scored from it.
		/// </summary>
		int MovesLeftBeforeWin = 0;

        /// <summary>
        /// Count of outstanding win blockers; WaitForFallingItems does not move on while it is
        /// above zero.
        /// </summary>
        int _blockWinRequest = 0;
		int state = 0;
		int _completeCount = 0; //目标计数器 完成目标的数量

		Coroutine _explodeCoroutine = null;
		/// <summary>
		/// Rockets whose pop animation finished and paid out Score_Step.
		/// </summary>
		int _givenRocketScoreCount = 0;

		private LevelWinManager() { }

		public static LevelWinManager Instance {
			get {
				if (_lvManager == null) {
					_lvManager = new LevelWinManager();
				}
				return _lvManager;
			}
		}

		/// <summary>
		/// Candidate cells for rockets, refilled and shuffled by
		/// FindCandidateCellsForCreationRotors.
		/// </summary>
		List<Cell> celllist = new List<Cell>(85);
		/// <summary>
		/// 展示胜利
		/// </summary>
		public void ShowWin() {
			LevelManager lm = LevelManager.Instance;
			lm.SaveTaskData();
			LevelMatchManager matchManager = LevelMatchManager.Instance;
			//在游戏中，留下会自动爆炸
			matchManager.DisableHints();
			matchManager.StopSpecialItemMarks();
			// Leftover moves are copied before the conversion starts lowering them.
			LevelManager.cacheMoveLeft = LevelManager.Instance.moveLeft;
			//如果是挑战模式，开始动画之前就认为通关成功，不管多余步数轰炸动画能否播放成功，已最后保存状态为准
			LevelDataManager.Instance.OnWin();
			GameEventManager.Instance.Fire(GameEvent.BoardState, (int)Level_State.WIN);
			// The rest runs over later frames, so ShowWin returns before the board has settled.
			TaskManager.Instance.StartNormalCoroutine(WaitForFallingItems());
		}
		/// <summary>
		/// 重新初始化
		/// </summary>
		public void Init() {
			// Resets the counters and the candidate list; the sequence, the coroutine handle and
			// state keep their values.
			_blockWinRequest = 0;
			MovesLeftBeforeWin = 0;
			_givenRocketScoreCount = 0;
			_completeCount = 0;
			celllist.Clear();
		}
		/// <summary>
		/// 防止屏幕上掉落中就轰炸它，组织过早的开始轰炸额外步数
		/// </summary>
		public void IncreaseBlockWin() {
			_blockWinRequest++;
		}
		/// <summary>
		/// 解除限制
		/// </summary>
		public void DecreaseBlockWin() {
			_blockWinRequest--;
			// An unmatched decrement leaves the counter at zero rather than negative.
			if (_blockWinRequest < 0) {
				_blockWinRequest = 0;
			}
		}

		/// <summary>
		/// 如果没有下落继续等待，等待屏幕内所有的元素不在下落才进行下一步
		/// </summary>
		/// <returns></returns>
		public IEnumerator WaitForFallingItems() {
			// Waits one frame first, so blockers raised in the same frame as ShowWin are counted.
			yield return null;
			LevelManager lm = LevelManager.Instance;
			while (_blockWinRequest > 0) {
				// Each wait loop ends the whole coroutine if the level is cancelled.
				if (lm.Cancelled) {
					yield break;
				}

				yield return null;
			}

			while (FallManager.Instance.AreThereActiveAnimations()) {
				if (lm.Cancelled) {
					yield break;
				}

				yield return null;
			}

			yield return TaskManager.Instance.GetWaitForSecond(0.5f);

			if (lm.Cancelled) {
				yield break;
			}

			int[] ic = lm.ItemCounts;
			//如果有剩余步数则进行转换
			if (lm.moveLeft > 0 || ic[9] > 0 || ic[11] > 0 || ic[10] > 0) {
				GameEventManager.Instance.Fire(GameEvent.FreezePlayer, (int)FreezeResult.Add);
				StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.AddMovesEffect, null, UICollection.EUIParentType.UITop);
				// State 1 lets SkipAnimations award the moves left directly.
				state = 1;
			} else { //否则直接进入下一步
				ContinueWinAfterMovesLeft();
			}
			yield break;
		}
		/// <summary>
		/// 开始一系列操作将多余步数转换为得分
		/// </summary>
		public void StartMovesLeft() {
			int moveLeft = LevelManager.Instance.moveLeft;
			// With no moves left, WaitAndExplode still runs with zero, so existing magic items
			// explode.
			if (moveLeft > 0) {
				MovesLeftBeforeWin = moveLeft;
				FindCandidateCellsForCreationRotors();
				// Only as many rockets as there are candidate cells: 12 moves with 7 candidates
				// give 7 rockets, and the other moves are scored later in WaitAndExplode.
				int count = Mathf.Min(moveLeft, celllist.Count);
				_remainingMovesSequence = DOTween.Sequence();
				_completeCount = 0;
				Vector3 midPosition = ScreenPosManager.Instance.movePos.localPosition;
				Vector3 startPos = ScreenPosManager.Instance.movePos.position;
				for (int i = 0; i < count; i++) {
					Cell targetCell = celllist[i];
					Vector3 targetPos = LevelEntityManager.Instance.GetCellPos(targetCell);
					float distance = Vector3.Distance(targetPos, midPosition);
					EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.MOVECOUNT, null);
					effect.transform.position = startPos;
					// Flight time scales with distance from the move counter: 160 units give 0.075
					// × 160 / 80 = 0.15 s.
					float duration = 0.075f * distance / 80f;
					// Each flight is inserted 0.2 s after the previous one, so the third starts at
					// 0.4 s; starting a flight costs a move, and landing turns the cell into a
					// rocket.
					_remainingMovesSequence.Insert(0.2f * i, effect.transform.DOLocalMove(targetPos, duration).SetEase(Ease.OutSine).OnStart(StartToThrow).OnComplete(RayReached(targetCell, effect)));
					effect.Play();
				}

				// The handle is kept so SkipAnimations can stop the coroutine.
				_explodeCoroutine = TaskManager.Instance.StartNormalCoroutine(WaitAndExplode(count));
			} else {
				_explodeCoroutine = TaskManager.Instance.StartNormalCoroutine(WaitAndExplode(0));
			}

			state = 2;
		}

		void StartToThrow() {
			SoundManager.Instance.Play(SoundType.Game_WinRockStart_Explode, PlayMode.LruSingle);
			LevelManager.Instance.IncreaseMoveCount();
		}

		IEnumerator WaitAndExplode(int transformationCount) {
			// Each landing raises _completeCount in RayReached, so this waits until every rocket
			// is placed.
			while (_completeCount < transformationCount) {
				yield return null;
			}

			yield return TaskManager.Instance.GetWaitForSecond(1.0f);

			int explodeCounter = 0;
			bool bottomPanelVisible = true;
			for (int i = 0; i < LevelManager.Instance.ExistCells.Count; i++) {
				// Magic items are exploded one at a time, waiting on each explosion before the
				// next, and each is barred from combos first.
				if (LevelManager.Instance.ExistCells[i].HasItem && LevelManager.Instance.ExistCells[i].curItem.IsMagicItem()) {
					SpecialItem si = (SpecialItem)LevelManager.Instance.ExistCells[i].curItem;
					si.canNotJoinToCombo = true;
					if (si.GetItemType() == ItemType.Rocket) {
						((RocketItem)si).AllowBlockFalls();
					}

					explodeCounter++;
					yield return si.StartAutoExplode(0f);
				}
			}

			// Moves not turned into rockets are scored one per pass with Score_Step until moveLeft
			// reaches zero.
			while (LevelManager.Instance.moveLeft > 0) {
				LevelManager.Instance.IncreaseMoveCount();
				//关卡奖励分
				ScoreManager.Instance.RaiseSudden(ItemScoreHelper.Score_Step);
				yield return 0.3f;
			}

			// Waits for falls caused by the explosions before finishing.
			while (FallManager.Instance.AreThereActiveAnimations()) {
				yield return null;
			}

			ContinueWinAfterMovesLeft();
		}

		TweenCallback RayReached(Cell cell, EffectEntity ray) {
			// _completeCount is raised before any tween, so WaitAndExplode sees the landing while
			// the swap animation is still running.
			return () => {
				_completeCount++;
				RocketItem item = LevelManager.Instance.CreateSpecialItem(ItemType.Rocket, MatchType.None, cell, TileId.None) as RocketItem;
				item.canNotJoinToCombo = true;
				item.SetCell(cell);
				Cell belowCell = cell.BelowCell;
				// Candidates were chosen for holding an item, so this is the usual path: the
				// rocket takes the cell at once while the captured old item shrinks to half size
				// over 0.1 s and is then destroyed.
				if (cell.HasItem) {
					Item oldItem = cell.curItem;
					ItemEntity ie = LevelEntityManager.Instance.GetItemEntity(oldItem);
					ie.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.1f).OnComplete(() => {
						oldItem.Destory(false);
						EffectEntity ef = EffectManager.Instance.ShowEffect(GameEffectType.COLLECT, cell);
						ef.PlayInTime(0.5f);
						LevelEntityManager.Instance.CheckShadow(item);
						Sequence seq = DOTween.Sequence();
						seq.AppendCallback(() => {
							SoundManager.Instance.Play(SoundType.Game_WinRockEnd_Explode, PlayMode.LruSingle);
						});
						ItemEntity entity = LevelEntityManager.Instance.GetItemEntity(item);
						// Pop animation: scale to 1.2 over 0.15 s and back to 1.0 over 0.08 s,
						// then score Score_Step once and count it for SkipAnimations.
						seq.Append(entity.transform.DOScale(1.2f, 0.15f).SetEase(Ease.OutQuad));
						seq.Append(entity.transform.DOScale(1.0f, 0.08f).SetEase(Ease.OutQuad));
						seq.OnComplete(() => {
							_givenRocketScoreCount++;
							ScoreManager.Instance.RaiseScore(ItemScoreHelper.Score_Step);
						});
					});
					cell.SetItem(item);
				}
				ray.ClearBind();
			};
		}

		void FindCandidateCellsForCreationRotors() {
			// Only cells holding an item that CanBeReplacedByPreLevelBooster accepts qualify;
			// shuffling makes the first count of them a random choice.
			celllist.Clear();
			List<Cell> existCells = LevelManager.Instance.ExistCells;
			foreach (Cell ecell in existCells) {
				if (ecell.HasItem && ecell.curItem.CanBeReplacedByPreLevelBooster()) {
					celllist.Add(ecell);
				}
			}

			UtilTools.Shuffle(celllist);
		}

		public void SkipAnimations() {
			// In state 0 or 3, only the UserInteraction event fires.
			switch (state) {
				case 1:
					StageManager.getInstance().CurrentStage.UIManager.HideUI((int)UIConst.StagePanelId.AddMovesEffect, UICollection.EUIParentType.UICanvas);
					// Skipping before conversion awards Score_Step_Skip for every move left.
					ScoreManager.Instance.RaiseSudden(LevelManager.Instance.moveLeft * ItemScoreHelper.Score_Step_Skip);
					LevelManager.Instance.SetState(Level_State.WIN);
					break;
				case 2:
					// Example: 5 moves at the start with 2 rockets already scored gives 3 ×
					// Score_Step_Skip.
					int countEstimated = MovesLeftBeforeWin - _givenRocketScoreCount;
					_remainingMovesSequence.Kill();
					if (_explodeCoroutine != null) {
						TaskManager.Instance.StopCoroutine(_explodeCoroutine);
					}

					ScoreManager.Instance.RaiseSudden(countEstimated * ItemScoreHelper.Score_Step_Skip);
					LevelManager.Instance.SetState(Level_State.WIN);
					break;
				default:
					break;
			}

			GameEventManager.Instance.Fire(GameEvent.UserInteraction, 0);
		}

		/// <summary>
		/// 此时已经轰炸玩之前的游戏剩余步数已经尽量被转换为得分，这里还需要处理一些游戏通关结束事件，包括：
		///		1、播放音乐
		///		2、收集特效 + 显示关卡奖励
		///		3、检测其他活动
		///	关于通关主函数在LevelManager中的Process中
		/// </summary>
		public void ContinueWinAfterMovesLeft() {
			SoundManager.Instance.PlayAcco(SoundType.Game_Win_EndCongratulate, false);
			// State 3 makes any later SkipAnimations call award nothing.
			state = 3;
			LevelManager.Instance.SetState(Level_State.WIN);
		}
	}
}
