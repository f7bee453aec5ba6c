/*
 * Shows a stone wall block's remaining layer count as a number label, starting at 5 to match the
 * block's initial layer count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class StoneWallItemEntity : ItemEntity
    {

        public Text m_Layer;

        public override void Init()
        {
            base.Init();
            m_Layer = container.Find("Number").GetComponent<Text>();

        }
        public override void OnBind()
        {
            m_Layer.text = "5";
        }
        public void SetLayer(int layer)
        {
            m_Layer.text = layer.ToString();
        }

        public void SetImage()
        {
        }
    }
}
