/*
 * Shows the server list from URLVerify.serverDic as one SelectServerItem per entry. Clicking an
 * item makes it the remembered server under the LoginedServer preference, resetting local user
 * data when the server changes. It then signals that selection finished and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class SelectServerPanel : BaseUIPanel
    {
        private GameObject itemPrefab;
        private Transform content;
        private Text tips;

        protected override void OnInit()
        {
            content = GetGameObjectByPath("ScrollView/ViewPort/Content").transform;
            itemPrefab = AssetBundleManager.GetInstance().LoadAsset("SelectServerItem.prefab") as GameObject;
            tips = GetUIComponentByPath<Text>("tips");
        }

        protected override void OnShow(object param = null)
        {
            // The tips text shows only when no servers are known, and this check runs on every
            // show.
            tips.gameObject.SetActive(URLVerify.serverDic.Count == 0);
            // Items are built on the first show only; later shows keep the existing rows, so
            // entries added to serverDic afterwards are not listed.
            if (content.childCount > 0)
            {
                return;
            }

            foreach (var pair in URLVerify.serverDic)
            {
                GameObject go = UITool.CreateAndSetParent(itemPrefab, content);

                SelectServerItem item = Make<SelectServerItem>(go);
                URLVerify.ServerOneRecord s = pair.Value;
                item.Refresh(s.name, s.http, s.notice);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }

    public class SelectServerItem : GameUIComponent
    {
        private Image bgImage;
        private Text des;
        private Image selected;

        private string serverHttp;
        private string serverNotice;

        protected override void OnInit()
        {
            base.OnInit();
            bgImage = GetUIComponentByPath<Image>("bg");
            des = GetUIComponentByPath<Text>("des");
            selected = GetUIComponentByPath<Image>("selected");

            EventTriggerListener.BindClicked(bgImage.gameObject, OnItemClicked);
        }

        #region refresh

        public void Refresh(string nameDes, string serverHttp, string serverNotice)
        {
            this.serverHttp = serverHttp;
            this.serverNotice = serverNotice;
            des.text = nameDes;
            string loginned = PlayerPrefs.GetString("LoginedServer");
            // An item is marked only when a server was saved and the saved address equals this
            // item's address.
            selected.enabled = loginned != string.Empty && loginned.Equals(serverHttp);
        }

        #endregion

        #region Callback

        private void OnItemClicked(GameObject go)
        {
            // Choosing a different server than the saved one reinitialises the user in DBManager,
            // saves the new address and clears the cached user; choosing the same server keeps
            // local data.
            if (!PlayerPrefs.GetString("LoginedServer").Equals(serverHttp))
            {
                Debug.LogError("Clear DB for Select Server");
                DBManager.Inst.InitUser();
                PlayerPrefs.SetString("LoginedServer", serverHttp);
                DBCache.Inst.user.Clear();
            }
            LoginStage.SetServerTip(serverNotice);
            Singleton.Instance.TriggerHandler(UIEventDefine.SelectSeverFinished);

            LogicHandler.mUIManager.HideUI((short)UIConst.StagePanelId.SelectServerPanel, UICollection.EUIParentType.UICanvas);
        }

        #endregion


    }
}
