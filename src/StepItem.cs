/*
 * Displays one reward slot. It picks the slot's sprite from the item type and shows a count label
 * only for quantities of two or more.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class StepItem : GameUIComponent
    {
        private Image m_ItemImg;
        private Text m_Count;


        protected override void OnInit()
        {
            base.OnInit();

            m_ItemImg = gameObject.transform.GetComponent<Image>();
            m_Count = GetUIComponentByPath<Text>("count");


        }

        public void UpdateItem(EItemType it, int count)
        {
            // Only these six types change the sprite. Any other type keeps whatever image the slot
            // showed before.
            switch (it)
            {
                    case EItemType.Hammer:
                        UITool.ChangeImage(m_ItemImg, "P_chuizi");
                        break;
                   case EItemType.Anvil:
                        UITool.ChangeImage(m_ItemImg, "p_chengtuo");
                        break;
                    case EItemType.BoxingGlove:
                        UITool.ChangeImage(m_ItemImg, "P_shose");
                        break;
                    case EItemType.Rocket:
                        UITool.ChangeImage(m_ItemImg, "P_rocket");
                        break;
	                case EItemType.Bomb:
		                UITool.ChangeImage(m_ItemImg, "P_zhadan");
		                break;
	                case EItemType.DiscoBall:
		                UITool.ChangeImage(m_ItemImg, "p_ball");
		                break;		                
            }

            // A count of 1, or 0 or less, hides the label, so a single item shows as the icon
            // alone. A count of 3 shows "3".
            if (count < 2)
            {
                this.m_Count.gameObject.SetActive(false);
            }
            else
            {
                this.m_Count.gameObject.SetActive(true);
                m_Count.text = count.ToString();
            }
        }
    }
}
