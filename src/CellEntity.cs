/*
 * Drives the on-screen view of one Cell: a clickable background image, nine border images arranged
 * in a 3x3 layout around it, and two bubble transforms with their own animators. The bubbleShowed
 * flag gates ShowBubble, ShowAddBubble and RemoveBubble, so a bubble is shown at most once until
 * removed. A single _seq tween is shared by ShakeBubble and ShowForAnim, and each kills the
 * running one before starting. The static cellCanClicked flag gates clicks on all entities at
 * once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	public class CellEntity: GameEntity
	{
		public Cell curCell;
		public Transform bubble;
		public Transform bubble2;
		public Animator animator;
		public Animator animator2;

		/// <summary>
		/// Number of border slots; FillBorderSpace addresses them as 1 to 9.
		/// </summary>
		private const int Max_Render_Count = 9;
		public Image render;
		public Image[] borders = new Image[Max_Render_Count];
		bool bubbleShowed;
		private static SoundType[] soundbubbles = new SoundType[]{SoundType.Game_Bubble_Explode01, SoundType.Game_Bubble_Explode02, SoundType.Game_Bubble_Explode03};
		/// <summary>
		/// Static, so the start-bubble sound plays once across all entities until something resets
		/// it.
		/// </summary>
		public static bool hasPlaySound;

		public override void OnCreate ()
		{
			SetLayer(GameLayer.CELL);
			// Child lookups happen only while bubble is unset, so an entity reused from a pool
			// skips them.
			if(bubble == null){
				render = transform.Find("Render").GetComponent<Image>();
				for (int i = 0; i < Max_Render_Count; i++)
				{
					borders[i] = transform.Find("Border" + (i+1)).GetComponent<Image>();
				}
				bubble = transform.Find("Bubble");
				animator = bubble.Find("Bubble").GetComponent<Animator>();
				bubble2 = transform.Find("Bubble2");
				animator2 = bubble2.Find("Bubble").GetComponent<Animator>();

				EventTriggerListener.BindClicked(render.gameObject, OnCellClicked);
			}
		}

		/// <summary>
		/// Resets a reused entity: border images are hidden and any bubble is removed without sound
		/// or effect.
		/// </summary>
		public void Init()
		{
			_stored = false;
			LayerManager.Instance.ChangeLayer(transform, GameLayer.CELL);
			InitRender();
			RemoveBubble(false);
		}

		void InitRender()
		{
			for (int i = 0; i < Max_Render_Count; i++)
			{
				borders[i].gameObject.SetActive(false);
			}
		}

		public void SetCell(Cell cell)
		{
			if (curCell != cell)
			{
				curCell = cell;
			}
		}

		/// <summary>
		/// Shared by every CellEntity; when false, OnCellClicked ignores all clicks, including the
		/// tutorial step.
		/// </summary>
		static bool cellCanClicked = true;

		public static void SetCellCanClicked (bool value)
		{
			cellCanClicked = value;
		}

		public void OnCellClicked(GameObject go)
		{
			if(!cellCanClicked){
				return;
			}
			// Cells with FixInScroll set do not report touches, but the tutorial still advances
			// below.
			if (curCell != null && !curCell.FixInScroll)
			{
				LevelManager.Instance.OnCellTouched(curCell);
			}
			if (TutorialDataManager.currentTutorial != null
				&& !(TutorialDataManager.currentTutorial is TutorialOnceUnlockBoss)) {
				if (TutorialPanel.Instance != null) {
					if(TutorialPanel.Instance.tutorialForcePart != null){
						TutorialPanel.Instance.tutorialForcePart.Next(this);
					}	
				}
			}
		}

		/// <summary>
		/// Each cell spans 80 units. When the dimension is even (offset 0), 40 is added to centre
		/// the grid. Example: width 8, PosX -4 to 3 gives x from -280 to 280.
		/// </summary>
		public void InitPos()
		{
			int dirX = 80 * curCell.PosX;
			if (curCell.XOffset == 0)
			{
				dirX += 40;
			}
			int dirY = 80 * curCell.PosY;
			if (curCell.YOffset == 0)
			{
				dirY += 40;
			}
			transform.localPosition = new Vector3(dirX, dirY, 0);
			if (curCell != null && curCell.hasBubble)
			{
				bubble.transform.localPosition = new Vector3(0, -2, 0);
				bubble2.transform.localPosition = new Vector3(0, -2, 0);
				ShowBubble();
			}
			SetBasePos();
			animator.enabled = true;
			transform.localScale = Vector3.one;
		}

		public void ShakeBubble()
		{
			if (_seq != null)
			{
				_seq.Kill(false);
			}
			_seq = DOTween.Sequence();
			Transform rt = bubble.transform;
			Squash(_seq, rt, 0.9f, 0.05f, DG.Tweening.Ease.OutQuad);
			Squash(_seq, rt, 1.06f, 0.08f, DG.Tweening.Ease.OutQuad);
			Squash(_seq, rt, 0.95f, 0.05f, DG.Tweening.Ease.OutQuad);
			Squash(_seq, rt, 1.03f, 0.04f, DG.Tweening.Ease.OutQuad);
			Squash(_seq, rt, 1f, 0.05f, DG.Tweening.Ease.InQuad);
			_seq.OnComplete(() =>
				{
					_seq = null;
				});
		}

		Sequence _seq;
		/// <summary>
		/// 显示Bubble
		/// </summary>
		public void ShowBubble()
		{
			if (bubbleShowed)
			{
				return;
			}
			bubbleShowed = true;
			bubble.gameObject.SetActive(false);
			LayerManager.Instance.ChangeLayer(bubble, GameLayer.BUBBLE);
		}

		public void FixedBubblePos()
		{
			if (bubbleShowed)
			{
				bubble.position = transform.position;
			}
		}

		public void ShowAddBubble()
		{
			if (bubbleShowed)
			{
				return;
			}
			bubbleShowed = true;
			bubble2.gameObject.SetActive(true);
			LayerManager.Instance.ChangeLayer(bubble2, GameLayer.BUBBLE);
			animator2.enabled = false;
			animator2.enabled = true;
		}

		public void ShowThrowedBubble()
		{
			bubble2.gameObject.SetActive(false);
			bubble2.SetParent(transform);
			bubble.gameObject.SetActive(true);
			LayerManager.Instance.ChangeLayer(bubble, GameLayer.BUBBLE);
			animator.enabled = false;
			//注意animator已经播放完时，若disable它将会使它的assets丢失（如image 被还原为空image），这时再enable反而没作用，无论他的speed多大……最终下次是打开这个gameobject或注销重来
			animator.enabled = true;
			// Animator speed 100 plays the bubble animation at a hundred times normal speed.
			animator.speed = 100;
			SoundManager.Instance.PlayAudioAccos(SoundType.Game_Bubble_SpitBubble, PlayMode.UI);
		}

		public void ShowBubbleAnim ()
		{
			Sequence seq = DOTween.Sequence();
			// Random delay of roughly 0.28 to 0.42 seconds, so bubbles across the grid do not
			// appear in unison.
			seq.AppendInterval(0.35f * Random.Range(0.8f, 1.2f));
			seq.AppendCallback(() =>
				{
					bubble.gameObject.SetActive(true);
					animator.speed = Random.Range(0.8f, 1.2f);
					if (!hasPlaySound)
					{
						hasPlaySound = true;
						SoundManager.Instance.PlayAudioAccos(SoundType.Game_Start_BubbleAerate, PlayMode.UI);
					}
				});
		}

		public void ShowForAnim(BubbleAnimation ba)
		{
			if (ba == null)
			{
				return;
			}
			if (_seq != null)
			{
				_seq.Kill(false);
			}
			_seq = DOTween.Sequence();
			_seq.Append(bubble.transform.DOScale(new Vector3(1.2f, 0.9f, 1f), 0.2f)).SetEase(Ease.Linear);
			_seq.Append(bubble.transform.DOScale(new Vector3(1f, 1.2f, 1f), 0.2f)).SetEase(Ease.Linear);
			_seq.Append(bubble.transform.DOScale(Vector3.one, 0.2f)).SetEase(Ease.Linear);
			_seq.OnComplete(() =>
				{
					_seq = null;
				});
		}

		/// <summary>
		/// 移除Bubble
		/// </summary>
		public void RemoveBubble(bool playEffect = true)
		{
			// Reparents the bubble to this entity before hiding it, since ShowBubble may have left
			// it under another layer.
			if(bubbleShowed){
				bubbleShowed = false;

				bubble.SetParent(transform);
				bubble.gameObject.SetActive(false);
				if (playEffect) {
					// Random.Range with int arguments excludes the upper bound, so one of the
					// three sounds is picked.
					SoundManager.Instance.PlayAudioAccos(soundbubbles[Random.Range(0, soundbubbles.Length)], PlayMode.UI);
					EffectEntity entity = EffectManager.Instance.ShowEffect (GameEffectType.BUBBLE, curCell);
					entity.PlayOnce ();
				}
			}
		}

		/// <summary>
		/// Both bubbles are pulled back under this transform so they are pooled with the entity
		/// rather than left behind.
		/// </summary>
		public void OnRecycle ()
		{
			bubbleShowed = false;
			bubble.SetParent(transform);
			bubble2.SetParent(transform);
			gameObject.SetActive (false);
			bubble.gameObject.SetActive (false);
			bubble2.gameObject.SetActive (false);
		}

		public void Squash (Sequence seq, Transform rt, float yScale, float time, DG.Tweening.Ease e = Ease.Linear)
		{
			// X is scaled by the inverse of Y so the shape squashes, e.g. yScale 0.9 gives an X
			// scale of about 1.11.
			seq.Append(rt.DOScale(new Vector3(1f/yScale, yScale), time).SetEase(e));
		}

		/// <summary>
		/// localPos is one-based (1 to 9). A null or empty sprite leaves the slot hidden, as
		/// InitRender left it.
		/// </summary>
		public void FillBorderSpace (int localPos, string sprite)
		{
			if (string.IsNullOrEmpty (sprite)) {
				return;
			}
			Image image = borders [localPos - 1];
			image.gameObject.SetActive (true);
			UITool.ChangeImage (image, sprite);
		}
	}
}
