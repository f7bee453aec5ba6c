/*
 * Wraps a popup whose only behaviour is hiding itself from the UICanvas layer when
 * OnClosedBtnClicked runs. Its init, event registration and show steps have no body.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class LoseHeartPanel : BaseUIPanel
    {
        #region variables

        #endregion

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI((int)UIConst.StagePanelId.LoseHeartPanel, UICollection.EUIParentType.UICanvas);
        }

        #region panel init

        /// <summary>
        /// Called from OnInit together with RegistUIEvent. Neither finds any child objects or binds
        /// any buttons.
        /// </summary>
        protected void InitLayout()
        {

        }

        protected void RegistUIEvent()
        {

        }


        #endregion
        #region panel lysis
        protected override void OnShow(object param = null)
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        #endregion
    }

}
