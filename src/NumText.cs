/*
 * Draws an integer as a row of child Image digits. SetValue shows one image per digit, starting
 * with the most significant place and using the sprite named imgPre plus the digit, then hides the
 * rest.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    //与文字图片 大小一致
    public class NumText
    {
        public GameObject gameObject;
        private RectTransform rectTransform;

        private Image[] txs;

        public NumText(GameObject go)
        {
            gameObject = go;
            rectTransform = (RectTransform)go.transform;
            // Inactive children are included so that digits hidden by an earlier SetValue can be
            // reused.
            txs = go.GetComponentsInChildren<Image>(true);
        }

        public void SetValue(int value, string imgPre)
        {
            int i = 0;
            int maxLen = txs.Length;
            int curLen = UtilTools.GetNumLen(value);
            int num;
            for (int len = 0; len < txs.Length; len++, i++)
            {
                // Images beyond the digit count are hidden; if the number has more digits than
                // images, only the first txs.Length places are drawn.
                if (len < curLen)
                {
                    num = UtilTools.GetNumberInPos(value, curLen - len - 1);
                    UITool.ChangeImage(txs[len], imgPre + num);
                    txs[len].gameObject.SetActive(true);
                }
                else
                {
                    txs[len].gameObject.SetActive(false);
                }
            }
        }
    }
}
