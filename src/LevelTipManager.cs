/*
 * Counts idle time during play, and after five seconds with no falling items, active animations or
 * running tutorial, sets showTip and notifies the match manager. It also moves a hand pointer
 * toward a cell, and Reset restarts the wait.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
	public class LevelTipManager
	{
		private LevelTipManager()
		{
		}

		public static LevelTipManager Instance
		{
			get
			{
				if (LevelTipManager._lvManager == null)
				{
					LevelTipManager._lvManager = new LevelTipManager();
				}
				return LevelTipManager._lvManager;
			}
		}

		/// <summary>
		/// Stores the hand object and the Animator found on its child at hand/GameObject.
		/// </summary>
		public void InitHand(Transform _hand)
		{
			if (_hand != null)
			{
				this.hand = _hand.gameObject;
				this.animator = _hand.Find("hand/GameObject").GetComponent<Animator>();
			}
		}

		public void Clear()
		{
			this.Reset();
			this.HidenHand();
			if (this.hand != null)
			{
				this.hand = null;
				this.animator = null;
			}
		}

		public void Init()
		{
			this.Reset();
		}

		public void HidenHand()
		{
			if (this.hand == null)
			{
				return;
			}
			this.hand.SetActive(false);
			this.hand.transform.localPosition = Vector3.zero;
		}

		public void MoveHand(Cell cell)
		{
			if (this.hand == null)
			{
				return;
			}
			// Toggling the object and the Animator off and on restarts the hand animation before
			// the move.
			this.hand.SetActive(false);
			this.hand.SetActive(true);
			this.animator.enabled = false;
			this.animator.enabled = true;
			CellEntity cellEntity = LevelEntityManager.Instance.GetCellEntity(cell);
			Sequence sequence = DOTween.Sequence();
			// Tweens the hand to the cell entity's local position over 0.5 seconds.
			sequence.Append(this.hand.transform.DOLocalMove(cellEntity.transform.localPosition, 0.5f, false));
		}

		/// <summary>
		/// The timer advances only while the board is idle. Once showTip is set it stops, so
		/// NotifyUpdate is called once until Reset clears the flag.
		/// </summary>
		public void Update()
		{
			if (FallManager.Instance.AreThereActiveAnimations() || FallManager.Instance.AreThereFallingItems() || TutorialDataManager.currentTutorial != null)
			{
				return;
			}
			if (this.showTip)
			{
				return;
			}
			this.tipTime += Time.deltaTime;
			if (this.tipTime >= 5f)
			{
				this.showTip = true;
				LevelMatchManager.Instance.NotifyUpdate();
			}
		}

		public void Reset()
		{
			this.tipTime = 0f;
			this.showTip = false;
		}

		private static int animState = Animator.StringToHash("Base Layer.figureGo");

		private static LevelTipManager _lvManager;

		private GameObject hand;

		private Animator animator;

		private const float Max_Tip_Time = 5f;

		private float tipTime;

		public bool showTip;
	}
}
