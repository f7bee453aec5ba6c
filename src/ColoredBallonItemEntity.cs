/*
 * Shows a colored balloon by swapping one Image's sprite to a file chosen from the item's tile id,
 * and reports that Image's sprite as its own.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace IxroLia {

    public class ColoredBallonItemEntity : BallonItemEntity {
        public Image aniImg;

        public override void Init()
        {
            base.Init();
            // Falls back to the image at the nested Qiqiu path when none is set in the inspector.
            if (aniImg == null)
                aniImg = container.Find("Qiqiu/Qiqiu_B/qiqiu").GetComponent<Image>();
        }

        public override void OnBind()
        {
            UITool.ChangeImage(aniImg,GetImg(((ColoredBallonItem)(this.item)).GetTileId()));
        }

        public override Sprite GetSprite() {
            // Returns whatever sprite the swap in OnBind put on the image.
            return aniImg.sprite;
        }

        private string GetImg(TileId tileId ) {
            switch (tileId) {
                case TileId.ColoredBallon1: return "balloon_3.png";
                case TileId.ColoredBallon2: return "balloon_1.png";
                case TileId.ColoredBallon3: return "balloon_5.png";
                case TileId.ColoredBallon4: return "balloon_4.png";
                case TileId.ColoredBallon5: return "balloon_6.png";
                case TileId.ColoredBallon6: return "balloon_2.png";
                default:
                    // Unknown tiles log an error and give no file name.
                    Debug.LogError("get unknown Ballon: " + tileId);
                    return "";
            }
        }
    }
}
