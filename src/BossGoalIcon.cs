/*
 * Wraps one boss goal slot, finding its image and count children under the given root.
 */
using UnityEngine.UI;
using UnityEngine;

namespace IxroLia
{
    public class BossGoalIcon
    {
        public GameObject gameObject;
        public Image coinImg;
        public Text count;

        public BossGoalIcon()
        {
        }

        public void Init(GameObject root)
        {
            gameObject = root;
            coinImg = root.transform.Find("image").GetComponent<Image>();
            count = root.transform.Find("count").GetComponent<Text>();
        }

        /// <summary>
        /// A num of -1 hides the count; any other value sets the text but does not show a count
        /// that was hidden earlier.
        /// </summary>
        public void SetImg(ItemType goal, int num)
        {
            UITool.ChangeImage(coinImg, goal.GetUIGoalImg());
            if (num == -1)
            {
                count.gameObject.SetActive(false);
            }
            else
            {
                count.text = num.ToString();
            }
        }
    }
}
