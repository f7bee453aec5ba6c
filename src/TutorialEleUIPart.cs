/*
 * Shows the new element for the current level. Refresh sets the icon, name and description through
 * TutorialDataManager's level-keyed language lookups. On the first successful pass it also loads
 * the element prefab named in ConfLevelShow and instantiates it under this object.
 * flagHadLoadedPrefab keeps the model from being created twice, and because it stays false after a
 * failed load, a later Refresh tries again.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialEleUIPart : GameUIComponent
    {
        public Image eleIcon;
        public Text eleName;
        public Text eleDes;
        /// <summary>
        /// Set only after the model has been instantiated under this object.
        /// </summary>
        private bool flagHadLoadedPrefab;

        public  TutorialEleUIPart()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            eleIcon = GetUIComponentByPath<Image>("nameBg/icon");
            eleName = GetUIComponentByPath<Text>("nameBg/name");
            eleDes = GetUIComponentByPath<Text>("eleDes");
        }

        public void Refresh()
        {
            UITool.ChangeImage(eleIcon, TutorialDataManager.GetEleIconName());
            eleName.text = TutorialDataManager.GetEleName();
            eleDes.text = TutorialDataManager.GetEleDes();
            if (!flagHadLoadedPrefab)
            {
                // Texts are already set before this lookup, so a missing ConfLevelShow row still
                // leaves the name and description filled.
                ConfLevelShow csf = ConfLevelShow.Get(Bag.Inst.GetItemCount(EItemType.Level));
                if (csf == null)
                {
                    Logger.LogError("LevelShow没有配置该关卡");
                    return;
                }
                else
                {
                    // The asset name is the config's newElement value plus ".prefab".
                    string resName = string.Format("{0}.prefab", csf.newElement);
                    GameObject eleGo = AssetBundleManager.GetInstance().LoadAsset(resName, typeof(GameObject)) as GameObject;
                    if (eleGo == null)
                    {
                        Logger.LogError("美术还没上传该关模型，上传后即可");
                        return;
                    }
                    GameObject go = UITool.CreateAndSetParent(eleGo, gameObject.transform);
                    // The model sits 80 units below this object's origin at 1.3 times its scale.
                    go.transform.localPosition = new Vector3(0,-80, 0);
                    go.transform.localScale = Vector3.one*1.3f;
                    flagHadLoadedPrefab = true;
                }

            }
        }

        public override void OnHide()
        {
            base.OnHide();
        }
    }
}
