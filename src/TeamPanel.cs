/*
 * Hosts one of two team panel layouts, chosen once in OnInit by GuildManager.IsOpen(). The open
 * prefab is wrapped as TeamPanel_Open, the not-open prefab as TeamPanel_NoOpen. Exactly one of
 * openPart and noOpenPart is set. The public methods and the show, hide and destroy hooks are
 * forwarded to openPart only, and do nothing while the not-open layout is in use.
 */
using PUnion;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public class TeamPanel : BaseUIPanel
    {
        public const int NORMAL_OPEN = 1;
        public const int GUIDE_OPEN = 2;


        const string PREFAB_NO_OPEN = "TeamPanel_NoOpen.prefab";
        const string PREFAB_OPEN = "TeamPanel_Open.prefab";

        public TeamPanel_NoOpen noOpenPart;
        public TeamPanel_Open openPart;


        protected override void OnInit()
        {
            base.OnInit();
            InitPanel();
        }

        private void InitPanel()
        {
            var isOpen = GuildManager.IsOpen();
            var srcPrefab = AssetBundleManager.GetInstance().LoadAsset((isOpen ? PREFAB_OPEN : PREFAB_NO_OPEN), typeof(GameObject)) as GameObject;
            // Instantiated under mRoot with instantiateInWorldSpace false, so the prefab keeps its
            // local position relative to the panel root.
            var go = UnityEngine.Object.Instantiate(srcPrefab, mRoot.transform, false);
            if (isOpen)
            {
                openPart = Make<TeamPanel_Open>(go);
            }
            else
            {
                noOpenPart = Make<TeamPanel_NoOpen>(go);
            }
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnShow(object param = null)
        {
            // The not-open layout needs no show handling; otherwise param is passed on unchanged.
            if (noOpenPart != null)
                return;
            openPart.OnShow(param);

        }

        public void ShowNoNetPanel()
        {
            if (openPart != null)
                openPart.ShowNoNetPanel();
        }

        public void SetWaitingActive(bool value)
        {
            if (openPart != null)
                openPart.SetWaitingActive(value);
        }

        public void HideAllPanel()
        {
            if (openPart != null)
                openPart.HideAllPanel();
        }

        public void ShowJoinPanel()
        {
            if (openPart != null)
                openPart.ShowJoinPanel();
        }

        public void ShowNoJoinPanel()
        {
            if (openPart != null)
                openPart.ShowNoJoinPanel();
        }



        /// <summary>
        /// The base hide runs before the part's hide, matching the order used in OnDestroy.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            if (openPart != null)
                openPart.OnHide();
        }

        protected sealed override void OnDestroy()
        {
            base.OnDestroy();
            if (openPart != null)
                openPart.OnDestroy();
        }
    }
}
