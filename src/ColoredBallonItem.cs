/*
 * A balloon variant that takes its color from its tile id, can't be tapped or hit by magic, and
 * reacts only to neighboring matches of that color. Its burst effect is chosen by the same color.
 */
using UnityEngine;
namespace IxroLia {

    public class ColoredBallonItem:BallonItem {
        private MatchType colorMatchType;
        public ColoredBallonItem() {
           
        }
        protected override void Init(ItemData data) {
            base.Init(data);
            TileId tileId = this.GetTileId();
            // Six tile ids map to the six colors, e.g. ColoredBallon3 gives Blue; any other id
            // gets MatchType.None.
            switch (tileId) {
                case TileId.ColoredBallon1:
                    colorMatchType = MatchType.Yellow;
                    break;
                case TileId.ColoredBallon2:
                    colorMatchType = MatchType.Red;
                    break;
                case TileId.ColoredBallon3:
                    colorMatchType = MatchType.Blue;
                    break;
                case TileId.ColoredBallon4:
                    colorMatchType = MatchType.Green;
                    break;
                case TileId.ColoredBallon5:
                    colorMatchType = MatchType.Purple;
                    break;
                case TileId.ColoredBallon6:
                    colorMatchType = MatchType.Orange;
                    break;
                default:
                    colorMatchType = MatchType.None;
                    break;
            }
        }

        public override bool IsMagicEffectable() {
            return false;
        }

        /// <summary>
        /// Only a match of the balloon's own color counts; a Blue balloon ignores a Red neighbor.
        /// </summary>
        public override bool CanEffectByNeighber(MatchType sourceType) {
            return colorMatchType == sourceType;
        }

        public override bool Touchable() {
            return false;
        }

        protected override void ShowExStartAnimation() {
            // Plays the color-specific burst at the balloon's cell.
            EffectEntity entity = EffectManager.Instance.ShowEffect(GetEffectType(), curCell);
            entity.PlayInTime(1);
        }

        /// <summary>
        /// A color outside the six falls back to the plain BALLON effect.
        /// </summary>
        private GameEffectType GetEffectType() {
            switch (colorMatchType) {
                case MatchType.Yellow: return GameEffectType.BALLON_YELLOW;
                case MatchType.Red: return GameEffectType.BALLON_RED;
                case MatchType.Blue: return GameEffectType.BALLON_BLUE;
                case MatchType.Green: return GameEffectType.BALLON_GREEN;
                case MatchType.Purple: return GameEffectType.BALLON_PURPLE;
                case MatchType.Orange: return GameEffectType.BALLON_ORANGE;
                default:
                    return GameEffectType.BALLON;
            }
        }
    }
}
