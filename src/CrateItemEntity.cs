/*
 * Displays a crate by setting its Render image to the sprite for the CrateItem's current layer
 * count, refreshing when bound and whenever the item calls Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 木箱形象
    /// </summary>
    public class CrateItemEntity : ItemEntity
    {
        public Image m_Render;

        public override void Init()
        {
            base.Init();
            if (m_Render == null)
            {
                // Searched for only when not assigned in the inspector; it expects a child named
                // Render that carries an Image.
                m_Render = container.Find("Render").GetComponent<Image>();
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            GameTools.Init(transform);
            this.Refresh();
        }

        public override Sprite GetSprite()
        {
            Sprite tex = AssetBundleManager.GetInstance().LoadAsset("box_1.png", typeof(Sprite)) as Sprite;
            return tex;
        }

        public void Refresh()
        {
            // item must be a CrateItem, or the cast throws.
            SetImgByLayer(((CrateItem)item).layerCount);
        }

        private void SetImgByLayer(int count)
        {
            string spName = "box";
            // Counts 1 to 4 give box_1 to box_4, so layerCount 3 shows box_3; any other count
            // leaves the bare name box.
            switch (count)
            {
                case 1:
                    spName += "_1";
                    break;
                case 2:
                    spName += "_2";
                    break;
                case 3:
                    spName += "_3";
                    break;
                case 4:
                    spName += "_4";
                    break;
            }

            UITool.ChangeImage(m_Render, spName);
        }
    }
}
