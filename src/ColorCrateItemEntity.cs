/*
 * Shows a colored crate as one Image whose sprite is chosen from the crate's color and remaining
 * layers, e.g. Blue with 2 layers loads "box_blue_2".
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ColorCrateItemEntity : ItemEntity
    {
        public Image m_Render;

        public override void Init()
        {
            base.Init();

            // Uses the inspector reference when it is set, otherwise the child named Render under
            // the container.
            if (m_Render == null) {
                m_Render = container.Find("Render").GetComponent<Image>();
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            // Refreshes on bind so the sprite matches the item's current color and layer count.
            Refresh();
        }

        public void Refresh ()
        {
            SetImgByLayer(((ColorCrateItem)item).layerCount, ((ColorCrateItem)item).matchType);
        }

        private void SetImgByLayer(int count,MatchType match)
        {
            string name;
            switch (match)
            {
                case MatchType.Blue:
                    name = "box_blue";
                    break;
                case MatchType.Green:
                    name = "box_green";
                    break;
                case MatchType.Orange:
                    name = "box_orange";
                    break;
                case MatchType.Purple:
                    name = "box_purple";
                    break;
                case MatchType.Red:
                    name = "box_red";
                    break;
                case MatchType.Yellow:
                    name = "box_yellow";
                    break;
                // Unknown colors log and use a placeholder base name.
                default:
                    name = "null";
                    Debug.Log("MatchType is error");
                    break;
            }

            // Counts outside 1 to 4 add no suffix, so only the color name is loaded.
            switch (count)
            {
                case 1: name += "_1"; break;
                case 2: name += "_2"; break;
                case 3: name += "_3"; break;
                case 4: name += "_4"; break;
            }

            UITool.ChangeImage(m_Render, name);
        }

    }
}
