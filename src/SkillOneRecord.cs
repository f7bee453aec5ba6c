/*
 * Wraps one row under root: the constructor finds the name and value texts and an optional icon,
 * and Show, Hide and SetIcon toggle them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 展示技能增加，支持对应的 Icon
    /// </summary>
    public class SkillOneRecord
    {
        private Transform root;

        private Text txtName;
        private Text txtValue;

        private GameObject goIcon;

        public SkillOneRecord(Transform root)
        {
            this.root = root;
            this.txtName = root.Find("txtName").GetComponent<Text>();
            this.txtValue = root.Find("Bg/txtValue").GetComponent<Text>();
            Transform iconTrans = root.Find("Bg/txtValue/imgIcon");
            if (iconTrans != null)
            {
                goIcon = iconTrans.gameObject;
            }
        }

        public void Hide ()
        {
              root.gameObject.SetActive(false);
        }

        public void Show(string name, string value)
        {
            // A null name keeps the previous name text; the row is made visible only after both
            // texts are set.
            if (name != null)
            {
                txtName.text = name;
            }
            txtValue.text = value;
            root.gameObject.SetActive(true);
        }

        public void SetIcon (bool value)
        {
            // Rows without Bg/txtValue/imgIcon ignore SetIcon.
            if (goIcon == null)
            {
                return;
            }
            goIcon.SetActive(value);
        }
    }
}
