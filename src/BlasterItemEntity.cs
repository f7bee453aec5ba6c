/*
 * Drives the on-board view of a rocket item: it shows the item's direction, color and collection
 * progress, then plays the launch sequence that makes the item clear its line. Init must run
 * before OnBind, because OnBind, SetDirection, ChangeColor and ShowCollectProgress all use the
 * child references that Init looks up. OnBind resets the visuals from the bound BlasterItem and
 * registers the entity for Update, which scrolls the fill texture every frame. ShowExpore starts a
 * timed coroutine that plays the animator triggers, effects and sound, then calls back into the
 * BlasterItem to explode, let items fall and tear itself down.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    ///  红蜀葵大火箭
    /// </summary>
    public class BlasterItemEntity : ItemEntity
    {
        /// <summary>
        /// Parent of the rocket; SetDirection moves and rotates it as a whole, so every child
        /// follows the chosen direction.
        /// </summary>
        private Transform parentGo;
        private Transform rocketTrans;
        private Animator rocketAnimator;

        /// <summary>
        /// Local positions of the fill at zero and at full progress; ShowCollectProgress
        /// interpolates between them.
        /// </summary>
        private Vector3 startPos = new Vector3(0, -60, 0);
        private Vector3 endPos = new Vector3(0, 00, 0);
        private string idleName = "Dahuojian_Idle";
        private string collectName = "Dahuojian_shouji";
        private string exporeName = "Dahuojian";
        private Image body;
        private RawImage fill;
        private Image fillQuan;
        private GameObject prepareEffect;
        private GameObject exporeEffect;
        private GameObject lightEffect;
        private Vector3 offsetPos;

        /// <summary>
        /// Scratch copy of the fill's uvRect, rewritten and written back each frame in Update.
        /// </summary>
        private Rect fillRect;
        private float rectX = 0;

        public BlasterItemEntity():base()
        {

        }
        public override void Init()
        {
            base.Init();
            // The null check makes the child lookups run only on the first Init; later calls keep
            // the cached references.
            if (rocketTrans == null)
            {
                parentGo = container.Find("parentGo");
                rocketTrans = container.Find("parentGo/Dahuojian");
                rocketAnimator = rocketTrans.GetComponent<Animator>();
                body = rocketTrans.Find("Dahuojian (1)/Image (1)").GetComponent<Image>();
                fill = rocketTrans.Find("Dahuojian (1)/Image (5)/Image (2)").GetComponent<RawImage>();
                fillQuan = rocketTrans.Find("Dahuojian (1)/Image (3)").GetComponent<Image>();
                // With the defaults this is (0, 60, 0), the full travel of the fill from empty to
                // full.
                offsetPos = endPos - startPos;
                prepareEffect = rocketTrans.Find("GameObject").gameObject;
                exporeEffect = rocketTrans.Find("Particle System").gameObject;
                lightEffect = rocketTrans.Find("lightEffect").gameObject;
            }
        }
        public override void OnBind()
        {
            // A direct cast, so binding this entity to an item that is not a BlasterItem throws
            // InvalidCastException.
            BlasterItem realItem = (BlasterItem)this.item;
            this.SetDirection(realItem.RocketDirection);
            this.ChangeColor(realItem.ColorMatchType);
            // Starts every binding with the fill at the empty position, whatever progress the
            // previous binding showed.
            fill.transform.localPosition = startPos;
            prepareEffect.SetActive(false);
            exporeEffect.SetActive(false);
            lightEffect.SetActive(false);
            // Removing before adding lets a repeated OnBind re-register without stacking a second
            // entry in the update list.
            RemoveFromUpdateList();
            AddToUpdateList();
        }
        public void SetDirection(Direction direction)
        {
            // Up leaves the parent unrotated; each other direction pairs a Z rotation with its own
            // position offset. Direction values outside these four leave the transform as it was.
            if (direction == Direction.Up)
            {
                parentGo.localPosition = new Vector3(0, 8, 0);
                parentGo.localEulerAngles = Vector3.zero;
            }
            else if (direction == Direction.Down)
            {
                parentGo.localPosition = new Vector3(0, 75, 0);
                parentGo.localEulerAngles = new Vector3(0, 0, 179);
            }
            else if (direction == Direction.Left)
            {
                parentGo.localPosition = new Vector3(34, 42, 0);
                parentGo.localEulerAngles = new Vector3(0, 0, 90);
            }
            else if (direction == Direction.Right)
            {
                parentGo.localPosition = new Vector3(-34, 40, 0);
                parentGo.localEulerAngles = new Vector3(0, 0, -90);
            }
        }
        public void ChangeColor(MatchType matchType)
        {
            // MatchType values without a case leave all three sprites as they were, so the
            // previous color stays.
            switch (matchType)
            {
                case MatchType.Yellow:
                    UITool.ChangeImage(body, "pao_yellow_1.png");
                    UITool.ChangeImage(fill, "pao_yellow_fill.png");
                    UITool.ChangeImage(fillQuan, "pao_yellow_0.png");
                    break;
                case MatchType.Green:
                    UITool.ChangeImage(body, "pao_green_1.png");
                    UITool.ChangeImage(fill, "pao_green_fill.png");
                    UITool.ChangeImage(fillQuan, "pao_green_0.png");
                    break;
                case MatchType.Red:
                    UITool.ChangeImage(body, "pao_red_1.png");
                    UITool.ChangeImage(fill, "pao_red_fill.png");
                    UITool.ChangeImage(fillQuan, "pao_red_0.png");
                    break;
                case MatchType.Blue:
                    UITool.ChangeImage(body, "pao_blue_1.png");
                    UITool.ChangeImage(fill, "pao_blue_fill.png");
                    UITool.ChangeImage(fillQuan, "pao_blue_0.png");
                    break;
                case MatchType.Purple:
                    UITool.ChangeImage(body, "pao_purple_1.png");
                    UITool.ChangeImage(fill, "pao_purple_fill.png");
                    UITool.ChangeImage(fillQuan, "pao_purple_0.png");
                    break;
            }
        }
        /// <summary>
        /// When playAnim is false only the fill moves and the collect trigger is not fired.
        /// </summary>
        public void ShowCollectProgress(int curCount,int maxCount,bool playAnim)
        {
            if (playAnim)
            {
                rocketAnimator.SetTrigger("shouji");
            }
            // Example: curCount 3 and maxCount 4 give 0.75, so toPos is (0, -60, 0) + 0.75 * (0,
            // 60, 0) = (0, -15, 0). A maxCount of 0 with a positive curCount gives Infinity, which
            // Clamp01 turns into 1.
            var progress = Mathf.Clamp01((float)curCount / (float)maxCount);
            var toPos = startPos + progress * offsetPos;
            var rect = fill.rectTransform;
            // Killing any running tween first stops an older move from fighting the new 0.1 s move
            // when progress changes quickly.
            rect.DOKill();
            var tween = fill.rectTransform.DOLocalMove(toPos, 0.1f);
        }
        /// <summary>
        /// Returns at once; the launch runs over later frames as a TaskManager task.
        /// </summary>
        public void ShowExpore()
        {
            TaskManager.Instance.CreateTask(Expore());
        }
        /// <summary>
        /// Timeline after the call: trigger at 0.34 s, prepare effect at 0.44 s, explosion effect
        /// and sound at 1.09 s, light effect at 1.29 s and the item's explosion at the same moment,
        /// then falls are accepted 0.2 s later.
        /// </summary>
        private IEnumerator Expore()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.34f);
            rocketAnimator.SetTrigger("expore");
            yield return TaskManager.Instance.GetWaitForSecond(0.1f);
            prepareEffect.SetActive(true);
            yield return TaskManager.Instance.GetWaitForSecond(0.65f);
            exporeEffect.SetActive(true);
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_UsingProp_BigRocket_Launch);
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            lightEffect.SetActive(true);
            // If the entity is no longer bound to a BlasterItem, the coroutine ends here and the
            // effects already turned on stay active.
            var realItem = this.item as BlasterItem;
            if (realItem == null)
            {
                yield break;
            }
            // Exploding first and only then, after 0.2 s, accepting falls keeps items from
            // dropping into the line while it is still being cleared.
            realItem.ExporeDirectionItems();
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            realItem.AcceptDirectionItemsFalls();
            // The effect is placed from realItem.curCell before DefaultDestory and ClearCells run.
            var effect = EffectManager.Instance.ShowEffect(realItem.GetExporeEffectType(), realItem.curCell);
            FixEffectDirection(realItem.RocketDirection, effect.transform);
            effect.PlayOnce();
            realItem.DefaultDestory();
            realItem.ClearCells();
            LevelManager.Instance.DecreaseBlock();
            CollectorItemsController.Instance.GetBlasters().UnRegister(realItem);
            RemoveFromUpdateList();
        }
        /// <summary>
        /// Uses the same angles as SetDirection but no position offset, so the spawned effect
        /// points the same way as the rocket.
        /// </summary>
        public void FixEffectDirection(Direction direction, Transform trans)
        {
            if (direction == Direction.Up)
            {
                trans.localEulerAngles = Vector3.zero;
            }
            else if (direction == Direction.Down)
            {
                trans.localEulerAngles = new Vector3(0, 0, 179);
            }
            else if (direction == Direction.Left)
            {
                trans.localEulerAngles = new Vector3(0,0, 90);
            }
            else if (direction == Direction.Right)
            {
                trans.localEulerAngles = new Vector3(0, 0, -90);
            }
        }
        /// <summary>
        /// Scrolls the fill texture sideways at 0.3 UV units per second, so one full loop takes
        /// about 3.3 s.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Before Init has run, fill is null and nothing is scrolled.
            if (fill == null)
            {
                return;
            }
            fillRect = fill.uvRect;
            // Wrapping happens on the frame after x passes 1. Example: x 0.99 plus 0.3 * 0.05
            // becomes 1.005; the next frame resets it to 0 before adding that frame's step.
            if (fillRect.x >= 1)
            {
                fillRect.x = 0;
            }
            fillRect.x += 0.3f * Time.deltaTime;
            if (fill != null)
            {
                fill.uvRect = fillRect;
            }
        }
    }
}
