/*
 * View for an ordinary colored tile. It resolves its child images, shadow, animator and optional
 * red-gift marker, and swaps the sprite by color and hint type. On bind it resets its visuals and,
 * in FallMode.Up, plays one randomized idle animation through a single Update pass. During a move
 * to a special item the glow image follows the render every frame until removal. Clipping gives
 * the render its own material copy, and ResetClip restores the shared base material and destroys
 * the copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace IxroLia {
    public class SolidColorItemEntity : ItemEntity {

        public Image render;
        public Image glowRender;
        private GameObject rectShadow;
        protected Transform animBase;
        protected Animator animator;
        private GameObject redGift;
        private bool needPlayAnim = false;
        /// <summary>
        /// Holds the hashes of three animator states; TryPlayAnim picks one of them at random.
        /// </summary>
        private int[] anims = new int[] { Animator.StringToHash("AnimBase"), Animator.StringToHash("AnimBase01"), Animator.StringToHash("AnimBase02") };

        private bool isSpecialMove;

        /// <summary>
        /// This flag is true while render uses a private material copy made by SetClip;
        /// baseMaterial keeps the material it replaced.
        /// </summary>
        private bool cliped = false;
        public int Clip_Type = Shader.PropertyToID("_ClipType");
        public int Clip_Value = Shader.PropertyToID("_ClipValue");

        private Material baseMaterial;

	    public SolidColorItemEntity(){
	    }

	    public override void Init() {
            base.Init();

            isSpecialMove = false;

            // Child lookups run only on the first Init, and later Inits reuse the cached
            // references. The Red child is optional, so SetRed does nothing without it.
            if (render == null) {
                animBase = container.Find("AnimBase");
                render = animBase.Find("Render").GetComponent<Image>();
                glowRender = animBase.Find("Glow").GetComponent<Image>();
			    renderSize = render.rectTransform.sizeDelta;

                rectShadow = animBase.Find("Shadow").gameObject;
                animator = animBase.GetComponent<Animator>();

                Transform redTransform = animBase.Find("Red");
                if (redTransform != null) {
                    redGift = redTransform.gameObject;
                }
            }
            this.ResetTrans();
	    }

        public override void OnBind() {
            ApplyHint(item.GetItemType());
            this.glowRender.enabled = false;
            // DOKill(false) stops render tweens without jumping them to their end values before
            // the transform is reset.
            render.transform.DOKill(false);
            ResetTrans();
            HidenRectShadow();
            TryShowWaterEffect();

            SolidColorItem solidItem = (SolidColorItem)item;
            // A rebound entity always starts with no red gift shown.
            solidItem.SetRedGift(false);
        }

        public void TryShowWaterEffect() {
            GameTools.Init(this.animBase);
            if (SceneData.Instance.fallMode == FallMode.Up) {
                animator.enabled = true;
                this.needPlayAnim = true;
                // Joining the update list defers the animation start to the next Update, which
                // plays it once and leaves the list.
                AddToUpdateList();
            } else {
                animator.enabled = false;
            }
        }

        public void TryEndWaterEffect() {
            if (SceneData.Instance.fallMode == FallMode.Up) {
                animator.enabled = false;
            }
        }


        private void TryPlayAnim() {
            // Speed is random in 0.25 to 0.75, the state index in 0 to 2 (the int upper bound is
            // exclusive), and the normalized start time in 0 to 1.
            animator.speed = UnityEngine.Random.Range(0.25f, 0.75f);
            animator.Play(anims[UnityEngine.Random.Range(0, 3)], 0, UnityEngine.Random.Range(0.0f, 1.0f));
        }

        public override void ApplyHint(ItemType itemType) {
            ApplyHintByTileId(itemType, item.GetTileId());
        }

        public void ResetHintByMonster() {
            ApplyHintByTileId(item.GetItemType(), item.GetTileId());
        }

        /// <summary>
        /// The tile id chooses the color and the item type chooses the variant: Rocket gives _1,
        /// MagicBall gives _2, Bomb gives _3, and any other type gives the plain image. SolidColor2
        /// shown as Bomb gives "red_3.png".
        /// </summary>
        protected void ApplyHintByTileId (ItemType itemType, TileId tileId) {
            if (itemType == ItemType.Rocket) {
                UITool.ChangeImage(render, GetRocketImg(tileId));
            } else if (itemType == ItemType.Bomb) {
                UITool.ChangeImage(render, GetBombImg(tileId));
            } else if (itemType == ItemType.MagicBall) {
                UITool.ChangeImage(render, GetDiscoImg(tileId));
            } else {
                UITool.ChangeImage(render, GetImg(tileId));
            }
        }

	    protected string GetImg(TileId tileId){
		    switch (tileId) {
		    case TileId.SolidColor1:
			    return "yellow.png";
		    case TileId.SolidColor2:
			    return "red.png";
		    case TileId.SolidColor3:
			    return "blue.png";
		    case TileId.SolidColor4:
			    return "green.png";
		    case TileId.SolidColor5:
			    return "purple.png";
		    case TileId.SolidColor6:
			    return "orange.png";
		    default:
			    // Only the plain lookup logs unknown tile ids; the variant lookups return without
			    // logging.
			    Debug.LogError("get unknown solid: "+tileId);
			    return "";
		    }
	    }

        private string GetRocketImg (TileId tileId) {
            switch (tileId) {
                case TileId.SolidColor1:
                    return "yellow_1.png";
                case TileId.SolidColor2:
                    return "red_1.png";
                case TileId.SolidColor3:
                    return "blue_1.png";
                case TileId.SolidColor4:
                    return "green_1.png";
                case TileId.SolidColor5:
                    return "purple_1.png";
                case TileId.SolidColor6:
                    return "orange_1.png";
                default:
                    return "";
            }
        }

        private string GetBombImg (TileId tileId) {
            switch (tileId) {
                case TileId.SolidColor1:
                    return "yellow_3.png";
                case TileId.SolidColor2:
                    return "red_3.png";
                case TileId.SolidColor3:
                    return "blue_3.png";
                case TileId.SolidColor4:
                    return "green_3.png";
                case TileId.SolidColor5:
                    return "purple_3.png";
                case TileId.SolidColor6:
                    return "orange_3.png";
                default:
                    return "";
            }
        }

        private string GetDiscoImg (TileId tileId) {
            switch (tileId) {
                case TileId.SolidColor1:
                    return "yellow_2.png";
                case TileId.SolidColor2:
                    return "red_2.png";
                case TileId.SolidColor3:
                    return "blue_2.png";
                case TileId.SolidColor4:
                    return "green_2.png";
                case TileId.SolidColor5:
                    return "purple_2.png";
                case TileId.SolidColor6:
                    return "orange_2.png";
                default:
                    return "";
            }
        }

        public override void OnMoveToSpecial() {
            // The glow is shown and tracked in Update while isSpecialMove is set.
            this.glowRender.enabled = true;
            this.isSpecialMove = true;
            AddToUpdateList();
            if (TutorialPanel.Instance != null) {
                // The entity's state is stored only while a tutorial panel exists.
                this.StoreState(false);
            }
            LayerManager.Instance.ChangeLayer(glowRender.transform, GameLayer.ITEM2);
        }

	    public override void Update () {
            if (this.needPlayAnim) {
                TryPlayAnim();
                this.needPlayAnim = false;
                RemoveFromUpdateList();
            }
            if (isSpecialMove) {
                // Copies the world position each frame so the glow follows the render.
                glowRender.transform.position = render.transform.position;
            }
        }

        public override void OnRemove () {
            this.HidenRectShadow();
            if (isSpecialMove) {
                isSpecialMove = false;
                // The glow is returned to the container with its local transform kept, and the
                // entity leaves the update list.
                glowRender.transform.SetParent(this.container, false);
                RemoveFromUpdateList();
            }
            base.OnRemove();
        }

		public override Sprite GetSprite(){
			return render.sprite;
		}

		public override void ShowRectShadow() {
			if (rectShadow != null) {
				rectShadow.SetActive (true);
			}
		}

		public override void HidenRectShadow() {
			if (rectShadow != null) {
				rectShadow.SetActive (false);
			}
		}

        public override GameObject GetRectShadow () {
            return rectShadow;
        }

        public override void SetClip(int clipType, float clipValue) {
            // The first call copies the current material so that clip properties change only this
            // render. Later calls reuse that copy.
            if (cliped == false) {
                if (this.baseMaterial == null) {
                    this.baseMaterial = render.material;
                }
                Material curMat = new Material(this.baseMaterial);
                render.material = curMat;
                cliped = true;
            }
            Material mat = render.material;
            // The int clip type is written as a float shader property.
            mat.SetFloat (Clip_Type, clipType);
            mat.SetFloat (Clip_Value, clipValue);
        }

        public void SetRed(bool show) {
            if (redGift != null) {
                redGift.SetActive(show);
            }
        }

        public override void ResetClip() {
            if (cliped == false) {
                return;
            }
            cliped = false;
            Material clipMat = render.material;
            render.material = baseMaterial;
            // The per-entity copy is destroyed after the base material is put back, so the copy
            // does not outlive its use.
            UnityEngine.Object.Destroy(clipMat);
        }
	}
}
