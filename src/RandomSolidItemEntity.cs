/*
 * View for the random-colour item. It picks sprite names from the item's current tile id and the
 * item or hint type, and animates colour changes with one reusable DOTween sequence. The first
 * ApplyColor after binding sets the normal sprite directly. Later calls run ShowTween, which
 * copies the old sprite to Render2, makes the main image transparent, sets the new sprite and
 * fades it in. The sequence hides the ChangeColor effect when it starts and shows it when the 0.2
 * s fade completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia {
    public class RandomSolidItemEntity : SolidColorItemEntity {
        private bool m_NeedAni = false;
        private Image m_Render2;

        /// <summary>
        /// White with alpha 0, so the fade starts invisible and DOFade raises only the alpha, up to
        /// 1.
        /// </summary>
        private static Color m_TweenStartColor = new Color32(0xFF, 0xFF, 0xFF, 0x00);

        private Sequence m_Sequence;

        private GameObject m_Effect;

        public override void Init() {
            base.Init();
            if (this.m_Render2 == null) {
                this.m_Render2 = animBase.Find("Render2").GetComponent<Image>();

                // Built once, with auto-kill off and paused, so it can be restarted for every
                // colour change instead of being rebuilt.
                m_Sequence = DOTween.Sequence().SetAutoKill(false).Pause();
                m_Sequence.AppendCallback(() => {
                    m_Effect.SetActive(false);
                });
                m_Sequence.Insert(0, render.DOFade(1f, 0.2f).OnStepComplete(() => {
                    m_Effect.SetActive(true);
                }));
                // Assigned after the callbacks are built; they read the field only when they run,
                // so it is set by then.
                this.m_Effect = animBase.Find("ChangeColor").gameObject;
            }
        }

        /// <summary>
        /// Clears m_NeedAni first so the bind-time colour is applied without a tween, then clears
        /// the glow, the effect, the render tweens and the shadow.
        /// </summary>
        public override void OnBind() {
            this.m_NeedAni = false;
            this.ApplyColor();
            this.glowRender.enabled = false;
            this.m_Effect.SetActive(false);
            this.render.transform.DOKill();
            this.ResetTrans();
            this.HidenRectShadow();
            this.TryShowWaterEffect();
        }

        public void ApplyColor() {
            // The first call after OnBind sets the sprite directly and arms the tween for every
            // later call.
            if (!this.m_NeedAni) {
                UITool.ChangeImage(render, this.GetNoramlImg());
                this.m_NeedAni = true;
            } else {
                this.ShowTween();
            }
        }

        private void ShowTween() {
            // Pausing stops any fade still running before the sprites are swapped; Restart(true)
            // then replays the sequence from the start.
            this.m_Sequence.Pause();
            this.m_Render2.sprite = this.render.sprite;
            this.render.color = m_TweenStartColor;
            // The new sprite follows the item's own special type; for example, a Bomb gets the _3
            // sprite of its new colour.
            var type = item.GetItemType();
            if (type == ItemType.Rocket) {
                UITool.ChangeImage(this.render, this.GetRocketImg());
            } else if (type == ItemType.Bomb) {
                UITool.ChangeImage(this.render, this.GetBombImg());
            } else if (type == ItemType.MagicBall) {
                UITool.ChangeImage(this.render, this.GetDiscoImg());
            } else {
                UITool.ChangeImage(this.render, this.GetNoramlImg());
            }
            this.m_Sequence.Restart(true);
        }

        public override void ApplyHint(ItemType itemType) {
            this.ApplyByTileId(itemType);
        }

        /// <summary>
        /// Hints use the same sprite families, chosen by the hint type instead of the item's type.
        /// </summary>
        private void ApplyByTileId(ItemType itemType) {
            if (itemType == ItemType.Rocket) {
                UITool.ChangeImage(this.render, this.GetRocketImg());
            } else if (itemType == ItemType.Bomb) {
                UITool.ChangeImage(this.render, this.GetBombImg());
            } else if (itemType == ItemType.MagicBall) {
                UITool.ChangeImage(this.render, this.GetDiscoImg());
            } else {
                UITool.ChangeImage(this.render, this.GetNoramlImg());
            }
        }

        /// <summary>
        /// Each colour getter maps SolidColor1 to SolidColor6 to a colour-named sprite; an unknown
        /// tile gives an empty name here, and null from GetNoramlImg.
        /// </summary>
        private string GetDiscoImg() {
            switch (this.RandomTileId) {
                case TileId.SolidColor1:
                    return "yellow_colour_2.png";
                case TileId.SolidColor2:
                    return "red_colour_2.png";
                case TileId.SolidColor3:
                    return "blue_colour_2.png";
                case TileId.SolidColor4:
                    return "green_colour_2.png";
                case TileId.SolidColor5:
                    return "purple_colour_2.png";
                case TileId.SolidColor6:
                    return "orange_colour_2.png";
                default:
                    return "";
            }
        }

        private string GetBombImg() {
            switch (this.RandomTileId) {
                case TileId.SolidColor1:
                    return "yellow_colour_3.png";
                case TileId.SolidColor2:
                    return "red_colour_3.png";
                case TileId.SolidColor3:
                    return "blue_colour_3.png";
                case TileId.SolidColor4:
                    return "green_colour_3.png";
                case TileId.SolidColor5:
                    return "purple_colour_3.png";
                case TileId.SolidColor6:
                    return "orange_colour_3.png";
                default:
                    return "";
            }
        }

        private string GetRocketImg() {
            switch (this.RandomTileId) {
                case TileId.SolidColor1:
                    return "yellow_colour_1.png";
                case TileId.SolidColor2:
                    return "red_colour_1.png";
                case TileId.SolidColor3:
                    return "blue_colour_1.png";
                case TileId.SolidColor4:
                    return "green_colour_1.png";
                case TileId.SolidColor5:
                    return "purple_colour_1.png";
                case TileId.SolidColor6:
                    return "orange_colour_1.png";
                default:
                    return "";
            }
        }

        public string GetNoramlImg() {
            switch (this.RandomTileId) {
                case TileId.SolidColor1:
                    return "yellow_colour";
                case TileId.SolidColor2:
                    return "red_colour";
                case TileId.SolidColor3:
                    return "blue_colour";
                case TileId.SolidColor4:
                    return "green_colour";
                case TileId.SolidColor5:
                    return "purple_colour";
                case TileId.SolidColor6:
                    return "orange_colour";
                default:
                    return null;
            }
        }

        /// <summary>
        /// 随机物品的格子ID
        /// </summary>
        private TileId RandomTileId {
            get {
                // The item must be a RandomSolidItem; for any other item the cast gives null and
                // reading RandomTileId throws.
                RandomSolidItem it = this.item as RandomSolidItem;
                return it.RandomTileId;
            }
        }
    }
}
