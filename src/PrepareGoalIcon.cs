/*
 * Wraps one goal slot. Init caches its root, image and count text, and SetImgAndCount shows the
 * goal's picture and count, hiding the count on boss levels.
 */
using UnityEngine;
using IxroLia.UIComponent;
using IxroLia;
using UnityEngine.UI;

namespace IxroLia
{
    public class PrepareGoalIcon : GameUIComponent
    {
        public GameObject gameObject;
        public Image coinImg;
        public Text conTxt;

        public void Init(GameObject root)
        {
            this.gameObject = root;
            coinImg = root.transform.Find("image").GetComponent<Image>();
            conTxt = root.transform.Find("count/num").GetComponent<Text>();
        }

        public void SetImgAndCount(ItemType goal, int goalCount)
        {
            UITool.ChangeImage(this.coinImg, EnumTools.GetUIGoalImg(goal));
            conTxt.text = goalCount.ToString();
            conTxt.gameObject.SetActive(!LevelManager.Instance.IsBossLevel());
        }
    }
}
