/*
 * Wraps an icon object, finding its image and count text by child name. Init must run before
 * SetThrowItemAndCount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GoalIcon
    {
        public GameObject gameObject;
        public Image coinImg;
        public Text conTxt;
        public void Init(GameObject root)
        {
            gameObject = root;
            coinImg = root.transform.Find("image").GetComponent<Image>();
            conTxt = root.transform.Find("count").GetComponent<Text>();
        }

        public void SetThrowItemAndCount(string icon, int count)
        {
            // A count of -1 hides the count text. Any other value, including 0, is shown as a
            // number.
            if (count == -1)
            {
                conTxt.gameObject.SetActive(false);
            }
            else
            {
                conTxt.gameObject.SetActive(true);
                conTxt.text = count.ToString();
            }

            // The image is changed on every call, whatever the count.
            UITool.ChangeImage(coinImg, icon);
        }
    }
}
