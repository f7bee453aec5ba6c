/*
 * Drives a rocket special item: on explosion two head objects fly in opposite directions along the
 * rocket's row (isHRocket) or column, and each cell they reach is exploded, with its score added
 * to ScoreGained. ExplodeCells calls InitHeads first, which caches the grid size, start cell and
 * screen bounds. HExplode or VExplode then builds one DOTween sequence whose moves and explode
 * callbacks are timed cell by cell through StepRocketH or StepRocketV. While the heads fly, the
 * whole line rejects falls; the accept callback pays the score, reopens the line and clears
 * WaitLastRocketExit, which ends the coroutine. All tween times are multiplied by
 * GameSpeedManager's TimeScale.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using DG.Tweening;

namespace IxroLia
{
	public class RocketItem : SpecialItem
	{
		/// <summary>
		/// Seconds per 80-unit cell of head travel; StartDuration and the off-grid legs use the
		/// same speed of 80 units per ExplodeTime.
		/// </summary>
		public const float ExplodeTime = 0.07f;
		/// <summary>
		/// Step n moves a head to (n - 0.75) cells from its starting local position, so step 1 ends
		/// 20 units out and step 2 ends 100 units out.
		/// </summary>
		public const float Offset = 0.75f;
		
		private Transform Head1;
		private Transform Head2;
		public 	Transform RocketTrans;
		
		private EffectEntity 	effect1;
		private EffectEntity 	effect2;
		
		/// <summary>
		/// Normally It's Screen's width,Change it when the Stage has Two Screens
		/// </summary>
		public float ScreenDown;
		/// <summary>
		/// Normally It's Screen's width,Change it when the Stage has Two Screens
		/// </summary>
		public float ScreenLeft;
		/// <summary>
		/// Normally It's Screen's width,Change it when the Stage has Two Screens
		/// </summary>
		public float ScreenRight;
		/// <summary>
		///  Normally It's Screen's width,Change it when the Stage has Two Screens
		/// </summary>
		public float ScreenUp;
		
		/// <summary>
		/// Length of the first step, set in HExplode or VExplode from Head2's starting local
		/// offset: an offset of 40 gives 40 * 0.07 / 80 = 0.035 s.
		/// </summary>
		protected float StartDuration;
		
		//Position of Bomb in where rocket laucher bomb
		protected int Sx;
		/// <summary>
		/// Row index from LevelManager.GetCellFixedY, used for every cells[x][Sy] lookup, while Sx
		/// is the cell's X.
		/// </summary>
		protected int Sy;
		/// <summary>
		/// Grid size captured in InitHeads; ExplodeLater ignores coordinates outside it.
		/// </summary>
		protected int Width;
		protected int Height;
		
		private bool 			_isPositionsUpdated;
		
		/// <summary>
		/// Selects HExplode, where heads move on x along the row, or VExplode, where they move on y
		/// along the column; Rotate flips it.
		/// </summary>
		public bool isHRocket = true;
		
		//当REORDER之后，RocketAndBomb进行展开时，第一次进行的Rotate会被阻塞
		bool blockFirstRotate = false;

		/// <summary>
		/// Starts at this rocket's own Score() in InitHeads, grows in each ExplodeLater callback
		/// and is paid out once by the accept callback.
		/// </summary>
		private int ScoreGained;
		
		/// <summary>
		/// Latest unscaled time at which a head starts its final leg toward the screen edge; the
		/// accept and destroy callbacks and the trail lifetimes are placed after it.
		/// </summary>
		protected float 	ExitTime;
		
		/// <summary>
		/// Composide speical Item. Wait Last Rocket Exit the Screen before
		/// Add score or Allow Block Fall
		/// </summary>
		protected bool WaitLastRocketExit = true;
		/// <summary>
		/// Reported by ShouldBlockFalls; true from Init until AllowBlockFalls clears it.
		/// </summary>
		protected bool RejectFallsInside = true;
		
		public RocketItem() : base()
		{
		}

		/// <summary>
		/// Resets the bounds and flags and registers the rocket with RocketManager; ExplodeCells
		/// removes it again.
		/// </summary>
		protected override void Init (ItemData data)
		{
			base.Init (data);
			ScreenDown = 0;
			ScreenLeft = 0;
			ScreenRight = 0;
			ScreenUp = 0;
			
			StartDuration = 0f;
			
			WaitLastRocketExit = true;
			RejectFallsInside = true;
			
			RocketManager.Instance.AddRocket(this);
		}
		
		protected override void BeforeDestory ()
		{
			base.BeforeDestory ();
			
			Head1 = null;
			Head2 = null;
			
			cells = null;
			
			effect1 = null;
			effect2 = null;
			
			_rEntity = null;
		}
		
		/// <summary>
		/// Grid column arrays indexed [x][y], taken from LevelManager in InitHeads.
		/// </summary>
		private Cell[][] cells;
		
		/// <summary>
		/// Runs InitHeads before anything reads Width, Height, Sx, Sy or the bounds, and returns
		/// the row or column coroutine without running it here.
		/// </summary>
		protected override IEnumerator ExplodeCells ()
		{
			InitHeads();
			
			//层级调整到爆炸阶段
			rEntity.SetLayer(GameLayer.EFFECT2);
			
			RocketManager.Instance.RemoveRocket(this);
			
			rEntity.OnExplode();
			
			if (isHRocket)
				return HExplode();
			else
				return VExplode();
		}
		
		
		private RocketItemEntity _rEntity;
		/// <summary>
		/// Looks the entity up on first use and caches it; BeforeDestory clears the cache, so a
		/// later read looks it up again.
		/// </summary>
		private RocketItemEntity rEntity
		{
			get
			{
				if(_rEntity == null)
				{
					 _rEntity = LevelEntityManager.Instance.GetItemEntity(this) as RocketItemEntity;
				}
				return _rEntity;
			}
		}
		
		/// <summary>
		/// Must run before HExplode or VExplode. Bounds are in the rocket's local space at 80 units
		/// per cell and shift with the cell's PosX: PosX 0 gives ScreenLeft -535 and ScreenRight
		/// 535, while PosX 1 gives -615 and 455.
		/// </summary>
		public void InitHeads()
		{
			this.ScoreGained = Score();
			
			RocketTrans = rEntity.transform;
			Head1 = rEntity.Head1;
			Head2 = rEntity.Head2;
			
			LevelManager lManager = LevelManager.Instance;
			Width = lManager.GetWdith();
			Height = lManager.GetFixedHeight();
			
			Sy = lManager.GetCellFixedY(curCell);
			Sx = curCell.X;
			
			float offset = 125;
			
			ScreenLeft = -375 - 80 * (2 + curCell.PosX);
			ScreenRight=  375 + 80 * (2 - curCell.PosX);
			// ScreenUp adds 40 plus the 125 offset beyond the cell-relative top; ScreenDown gets
			// neither.
			ScreenUp = ScreenPosManager.Instance.GetFixedScreenUP() + 80 * (2 - lManager.GetCellFixedPosY(curCell)) + 40 + offset;
			ScreenDown = ScreenPosManager.Instance.GetFixedScreenDown() - 80 * (2 + lManager.GetCellFixedPosY(curCell));
			
			cells = lManager.cells;

		}
		
		/// <summary>
		/// Every cell of row Sy rejects falls from here until AcceptFallsInCurrentRow reopens them.
		/// </summary>
		private IEnumerator HExplode()
		{		
			for (int i = 0; i < Width; i++)
				cells[i][Sy].RejectsFallInside();
			
			//点击生成火箭的时候形变
			if(isTouchFire)
			{
				Sequence t_Seq = DOTween.Sequence();
				Transform t_Head = rEntity.render.transform;
				float baseTimeScale = GameSpeedManager.Instance.TimeScale;
				t_Seq.Append(t_Head.DOScale(new Vector3(0.6f,1.1f,1f),0.15f * baseTimeScale));
				t_Seq.Append(t_Head.DOScale(new Vector3(1f,1f,1f),0.075f * baseTimeScale));
				// Waits out both scale tweens, 0.15 + 0.075 = 0.225 s scaled, before the heads
				// appear.
				yield return TaskManager.Instance.GetWaitForSecond(0.225f * baseTimeScale);
			}
				
			Head1.gameObject.SetActive(true);
			Head2.gameObject.SetActive(true);
			
			HideMainObj();
			
			SoundManager.Instance.Play(SoundType.Game_Rocket_Explde,PlayMode.Sound);
			
			// Uses Head2's x offset from the rocket centre as the first leg's distance, at 80
			// units per ExplodeTime.
			StartDuration = Head2.transform.localPosition.x * ExplodeTime / 80f;
			
			effect1 = EffectManager.Instance.BindEffectTo(GameEffectType.ROCKET_TRAIL, Head1);
			effect2 = EffectManager.Instance.BindEffectTo(GameEffectType.ROCKET_TRAIL, Head2);

			Sequence rocketSeq = DOTween.Sequence();
			// The origin cell explodes at time 0 of the sequence.
			rocketSeq.AppendCallback(ExplodeLater(Sx, Sy));

			bool rowCompleted = false;
			int step = 1;
			// rowCompleted is computed before the step calls, so the final pass still steps the
			// heads. With Width 9 and Sx 4, passes 1 to 5 run; in pass 5, x1 is -1 and x2 is 9,
			// and both heads step past the edge.
			while (!rowCompleted)
			{
				int x2 = Sx + step, x1 = Sx - step;

				rowCompleted = x1 < 0 && x2 >= Width;

				if(x1 >= -1)
					StepRocketH(Head1, step, -1, rocketSeq);
				if(x2 <= Width)
					StepRocketH(Head2, step, 1, rocketSeq);

				step++;
			}

			// Both callbacks depend on ExitTime, which only gets its value from StepRocketH during
			// the loop above.
			rocketSeq.InsertCallback(ExitTime * GameSpeedManager.Instance.TimeScale + 0.01f * GameSpeedManager.Instance.TimeScale, AcceptFallsInCurrentRow);
			rocketSeq.InsertCallback(ExitTime * GameSpeedManager.Instance.TimeScale + 0.8f * GameSpeedManager.Instance.TimeScale, DefaultDestory);

			effect1.PlayInTime(ExitTime * GameSpeedManager.Instance.TimeScale + 0.8f * GameSpeedManager.Instance.TimeScale);
			effect2.PlayInTime(ExitTime * GameSpeedManager.Instance.TimeScale + 0.8f * GameSpeedManager.Instance.TimeScale);

			// Keeps the coroutine alive until AcceptFallsInCurrentRow clears the flag.
			while (WaitLastRocketExit)
				yield return null;
		}
		
		//时间控制
		private void StepRocketH(Transform rocket, int step, int direction, Sequence seq)
		{
			// Step 1 runs from 0 to StartDuration, and step n >= 2 starts at StartDuration + (n -
			// 2) * 0.07; with StartDuration 0.035, step 3 runs from 0.105 to 0.175, and the cell
			// it reaches explodes at its end. Target positions come from the head's local position
			// while the sequence is built, before any tween moves it.
			int xStep = Sx + step * direction;
			bool xCellValid = xStep >= 0 && xStep < Width;
			int xEdge = xStep + direction;//进入边界的时候也需要检查
			
			//每格时间
			float duration = step == 1 ? StartDuration : ExplodeTime;
			//初始时间
			float startTime = step == 1 ? 0f : (ExplodeTime * (step - 2) + StartDuration);
			//初始位置
			float xPosition = rocket.localPosition.x + ((float)step - Offset) * direction * 80f;
			//移动
			seq.Insert(startTime*GameSpeedManager.Instance.TimeScale, rocket.DOLocalMoveX(xPosition, duration*GameSpeedManager.Instance.TimeScale, false)
				.SetEase(Ease.Linear));
			
			//方块产生效果
			if (xCellValid)
			{
				seq.InsertCallback((startTime+duration)*GameSpeedManager.Instance.TimeScale, ExplodeLater(xStep, Sy));
			}
			if (xEdge >= Width)
			{
				// From the last column the head goes on to ScreenRight at the same speed; 200
				// units left take 200 / 80 * 0.07 = 0.175 s.
				float durationLeft = (ScreenRight - xPosition) / 80f * ExplodeTime;
				
				float moveToEndTime = startTime + duration;

				// Keeps the latest time at which any head starts its off-grid leg.
				ExitTime = Mathf.Max(moveToEndTime, ExitTime);
				
				seq.Insert(moveToEndTime*GameSpeedManager.Instance.TimeScale, rocket.DOLocalMoveX(ScreenRight, durationLeft * GameSpeedManager.Instance.TimeScale, false)
					.SetEase(Ease.Linear));
			}
			else if(xEdge <0)
			{
				// The distance to ScreenLeft is negated so the duration is positive for a leftward
				// move.
				float durationLeft = -(ScreenLeft - xPosition) / 80f * ExplodeTime;
				
				float moveToEndTime = startTime + duration;

				ExitTime = Mathf.Max(moveToEndTime, ExitTime);
				
				seq.Insert(moveToEndTime*GameSpeedManager.Instance.TimeScale, rocket.DOLocalMoveX(ScreenLeft, durationLeft * GameSpeedManager.Instance.TimeScale, false)
					.SetEase(Ease.Linear));
			}
		}
		
		//时间控制
		private void StepRocketV(Transform rocket, int step, int direction, Sequence seq)
		{ 
			// Same timing as StepRocketH on the y axis, with ScreenUp and ScreenDown as the
			// off-grid targets.
			int yStep = Sy + step * direction;
			bool yCellValid = yStep >= 0 && yStep < Height;
			int yEdge = yStep + direction;//进入边界的时候也需要检查

			
			//每格时间
			float duration = step == 1 ? StartDuration : ExplodeTime;
			//初始时间
			float startTime = step == 1 ? 0f : (ExplodeTime * (step - 2) + StartDuration);
			//初始位置
			float yPosition = rocket.localPosition.y + ((float)step - Offset) * direction * 80f;
			//移动
			seq.Insert(startTime*GameSpeedManager.Instance.TimeScale, rocket.DOLocalMoveY(yPosition, duration*GameSpeedManager.Instance.TimeScale, false)
				.SetEase(Ease.Linear));
			
			//方块产生效果
			if (yCellValid)
			{
				seq.InsertCallback((startTime+duration)*GameSpeedManager.Instance.TimeScale, ExplodeLater(Sx, yStep));
			}
			
			//进入上下边界
			if (yEdge >= Height)
			{
				float durationLeft = (ScreenUp - yPosition) / 80f * ExplodeTime;
				
				float moveToEndTime = startTime + duration;

				ExitTime = Mathf.Max(moveToEndTime, ExitTime);
				
				seq.Insert(moveToEndTime*GameSpeedManager.Instance.TimeScale, rocket.DOLocalMoveY(ScreenUp, durationLeft * GameSpeedManager.Instance.TimeScale, false)
					.SetEase(Ease.Linear));
					
			}
			else if(yEdge < 0)
			{
				float durationLeft = -(ScreenDown - yPosition) / 80f * ExplodeTime;
				
				float moveToEndTime = startTime + duration;

				ExitTime = Mathf.Max(moveToEndTime, ExitTime);
				
				seq.Insert(moveToEndTime*GameSpeedManager.Instance.TimeScale, rocket.DOLocalMoveY(ScreenDown, durationLeft * GameSpeedManager.Instance.TimeScale, false)
					.SetEase(Ease.Linear));
					
			}
		}

		/// <summary>
		/// Runs just after ExitTime: pays out ScoreGained, reopens row Sy to falls and releases
		/// HExplode's wait loop.
		/// </summary>
		void AcceptFallsInCurrentRow()
		{
			ScoreManager.Instance.RaiseScore(ScoreGained);
			for (int i = 0;i<Width;i++)
			{
				cells[i][Sy].AcceptsFallInside();
			}
			
			WaitLastRocketExit = false;
			
			LevelCell();
		}

		/// <summary>
		/// Shows only the chosen heads and binds a fresh trail to each shown one; PlayInTime
		/// touches only effects that are non-null.
		/// </summary>
		public void SetMode(bool showHead1, bool showHead2)
		{
			Head1.gameObject.SetActive(showHead1);
			Head2.gameObject.SetActive(showHead2);

			if (showHead1)
			{
				effect1 = EffectManager.Instance.BindEffectTo(GameEffectType.ROCKET_TRAIL, Head1);
			}

			if (showHead2)
			{
				effect2 = EffectManager.Instance.BindEffectTo(GameEffectType.ROCKET_TRAIL, Head2);
			}
		}
		
		public void PlayInTime (float time)
		{
			if (effect1 != null)
				effect1.PlayInTime(time);
			if (effect2 != null)
				effect2.PlayInTime(time);
		}
		
		/// <summary>
		/// Waits 0.8 s scaled, then calls Destory(false).
		/// </summary>
		public IEnumerator DelayDie()
		{
			yield return TaskManager.Instance.GetWaitForSecond(0.8f * GameSpeedManager.Instance.TimeScale);
			
			Destory(false);
		}
		
		/// <summary>
		/// Defers one cell's explosion until the sequence reaches it; coordinates outside the grid
		/// are ignored.
		/// </summary>
		protected TweenCallback ExplodeLater(int x, int y)
		{
			return () =>
			{
				LevelManager lManager = LevelManager.Instance;
				
				if (x < 0 || x >= Width || y < 0 || y >= Height)
					return;
				
				Cell cell = cells[x][y];
				
				Item item = cell.curItem;
				int itemScore = 0;
				if (item != null)
				{
					itemScore = item.Score();
				}
				
				// The item is read before ExplodeCell, so the special-item score uses the item
				// that was in the cell; a cell that is not exploded adds the item's score only if
				// its current item can be scored now.
				if (ExplodeCell(cell))
				{
					ScoreGained += GetScoreForSpecialItem(item,cell);
				}
				else if (cell.HasItem && cell.curItem.HasScore())
				{
					if(cell.curItem.CanGetScoreNow())
						ScoreGained += item.Score();
				}
			};
		}
		
		/// <summary>
		/// Column version of HExplode: column Sx rejects falls, Head2 moves toward +y and Head1
		/// toward -y.
		/// </summary>
		private IEnumerator VExplode()
		{
			for (int i = 0; i < Height; i ++)
				cells[Sx][i].RejectsFallInside();
			
			//点击生成火箭的时候形变
			if(isTouchFire)
			{
				Sequence t_Seq = DOTween.Sequence();
				Transform t_Head = rEntity.render.transform;
				float baseTimeScale = GameSpeedManager.Instance.TimeScale;
				t_Seq.Append(t_Head.DOScale(new Vector3(1.26f,0.67f,1f),0.15f * baseTimeScale));
				t_Seq.Append(t_Head.DOScale(new Vector3(1f,1f,1f),0.075f * baseTimeScale));
				yield return TaskManager.Instance.GetWaitForSecond(0.225f * baseTimeScale);
			}
			
			Head1.gameObject.SetActive(true);
			Head2.gameObject.SetActive(true);

			HideMainObj();
		
			SoundManager.Instance.Play(SoundType.Game_Rocket_Explde,PlayMode.Sound);
			 
			StartDuration = Head2.transform.localPosition.y * ExplodeTime / 80f;

			effect1 = EffectManager.Instance.BindEffectTo(GameEffectType.ROCKET_TRAIL, Head1);
			effect2 = EffectManager.Instance.BindEffectTo(GameEffectType.ROCKET_TRAIL, Head2);

			Sequence rocketSeq = DOTween.Sequence();
			rocketSeq.AppendCallback(ExplodeLater(Sx, Sy));

			bool columnCompleted = false;
			int step = 1;
			while (!columnCompleted)
			{
				int y2 = Sy + step, y1 = Sy - step;
				
				// Completion needs y2 > Height, and each head steps only while its index stays
				// within -1 to Height, so a pass beyond that adds nothing for that head.
				columnCompleted = y2 > Height && y1 < 0;
				
				if(y2 <= Height)
					StepRocketV(Head2, step, 1, rocketSeq);
				if(y1 >= -1)
					StepRocketV(Head1, step, -1, rocketSeq);

				step++;
			}		

			rocketSeq.InsertCallback(ExitTime * GameSpeedManager.Instance.TimeScale + 0.01f * GameSpeedManager.Instance.TimeScale, AcceptFallsInCurrentColoumn);
			rocketSeq.InsertCallback(ExitTime * GameSpeedManager.Instance.TimeScale + 0.8f * GameSpeedManager.Instance.TimeScale, DefaultDestory);

			effect1.PlayInTime(ExitTime * GameSpeedManager.Instance.TimeScale + 0.8f * GameSpeedManager.Instance.TimeScale);
			effect2.PlayInTime(ExitTime  * GameSpeedManager.Instance.TimeScale+ 0.8f * GameSpeedManager.Instance.TimeScale);
			
			while (WaitLastRocketExit)
				yield return null;
		}
		
		/// <summary>
		/// Column counterpart of AcceptFallsInCurrentRow; if cells is already null, the reopening
		/// is skipped.
		/// </summary>
		void AcceptFallsInCurrentColoumn()
		{
			ScoreManager.Instance.RaiseScore(ScoreGained);
			for (int i = 0; i < Height; i++)
			{
				if(cells != null)
				cells[Sx][i].AcceptsFallInside();
			}
			
			WaitLastRocketExit = false;
			
			LevelCell();
		}	

		
		
		/// <summary>
		/// Composide speical Item. Wait Last Rocket Exit the Screen before
		/// Add score or Allow Block Fall
		/// </summary>
		public override bool ShouldBlockFalls ()
		{
			return RejectFallsInside;
		}
		
		protected override bool ShouldRejectFallInside()
		{
			return false;
		}

		/// <summary>
		/// Only path that sets RejectFallsInside to false after Init.
		/// </summary>
		public void AllowBlockFalls()
		{
			RejectFallsInside = false;
		}
		
		public override bool CanCastShadow ()
		{
			return true;
		}
		
		/// <summary>
		/// Rotate the m rocket.
		/// </summary>
		public void Rotate()
		{
			// A block set by OnTouchCreate swallows exactly one Rotate call; later calls rotate
			// normally.
			if(blockFirstRotate)
			{
				blockFirstRotate = false;
				return;
			}
			
			// Flips the axis that ExplodeCells will use, and hides the heads while the entity
			// plays its rotation.
			isHRocket = !isHRocket;
			if(rEntity != null)
			{
				rEntity.SetHeads(false);
				rEntity.StartRotate();
			}
		}
		
		public override void OnTouchCreate ()
		{
			//为什么一颗魔术火箭生成的时候就不会旋转呢
			//因为它在赋值isHRocket之后在处理自动旋转
			//如果一开始就开启=-=会反向处理=-=
			blockFirstRotate = true;
		}
		
		/// <summary>
		/// Hides the body's render object once the heads have been shown.
		/// </summary>
		public void HideMainObj()
		{
			rEntity.render.gameObject.SetActive(false);
		}
	}
}
