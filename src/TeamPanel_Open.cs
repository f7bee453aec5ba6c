/*
 * Open-state view of the guild panel. It holds four child views (no-network, waiting, joined,
 * not-joined), and TeamPanelNetMsgHelper switches among them through the Show methods. On init it
 * resolves the children by path, binds the close and reconnect buttons, hands its LogicHandler to
 * the helper as TeamPanel and subscribes the helper's network events; OnDestroy removes those
 * events. The reconnect button, and hiding the panel without guild data, both restart the
 * open-union request.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class TeamPanel_Open : IxroLia.UIComponent.GameUIComponent
    {
        private Image closeBtn;

        //无网
        public GameObject noNetGo;
        public Button btnReconn;

        //等待
        public GameObject waittingGo;
        public GameWaittingPanel waittingPanel;
        //加入
        public GameObject joinGo;
        public JoinPanel joinPanel;
        //未加入
        public GameObject noJoinGo;
        public NoJoinPanel noJoinPanel;
         
        #region 初始化
       
        protected override void OnInit()
        {
            base.OnInit();

            GetComps();
            BindEvent();
            InitNetHelper();
            CheckCanCloseTutorial();
        }
        
        private void GetComps()
        {
            closeBtn = GetUIComponentByPath<Image>("closeBtn");
            noNetGo = GetGameObjectByPath("middle/noNet");
            btnReconn = GetUIComponentByPath<Button>("middle/noNet/Image");
            waittingGo = GetGameObjectByPath("middle/waitting");
            // The spinner enters its waiting state as soon as it is created.
            waittingPanel = Make<GameWaittingPanel>(waittingGo);
            waittingPanel.EnterWaitting();
            joinGo = GetGameObjectByPath("middle/join");
            joinPanel = Make<JoinPanel>("middle/join");
            noJoinGo = GetGameObjectByPath("middle/noJoin");
            noJoinPanel = Make<NoJoinPanel>("middle/noJoin");
        }

        private void BindEvent()
        {
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseBtnClicked);
            EventTriggerListener.BindClicked(btnReconn.gameObject, OnReconnClicked);
        }

        private void InitNetHelper()
        {
            TeamPanelNetMsgHelper.Instance.TeamPanel = this.LogicHandler as TeamPanel;
            TeamPanelNetMsgHelper.Instance.RegisteNetEvents();
        }

        /// <summary>
        /// The panel cannot be closed while the one-time guild-join tutorial is still due.
        /// </summary>
        private void CheckCanCloseTutorial()
        {
            this.LogicHandler.CanClose = !NeedTutorialGuildJoin();
        }

        /// <summary>
        /// When needNoJoinPanel is true, the no-join view must also be active; by default the view
        /// state is ignored.
        /// </summary>
        private bool NeedTutorialGuildJoin(bool needNoJoinPanel = false)
        {
            bool bNoJoin = true;
            if (needNoJoinPanel)
            {
                bNoJoin = noJoinGo.activeSelf;
            }
            return bNoJoin && 
                   TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Guild_Join);
        }
        
        /// <summary>
        /// Without network this shows only the no-network view. Otherwise an int param picks the
        /// join mode: 2 means join and receive, 1 means only join, and null or a non-int gives 1.
        /// Any other int leaves the join type unchanged. A due join tutorial with the no-join view
        /// active forces mode 1 and starts the tutorial; if not, the panel is allowed to close.
        /// </summary>
        public void OnShow(object param)
        {
            if (!NetworkState.IsNetReachable())
            {
                ShowNoNetPanel();
            }
            else
            {
                //1为 只有加入 2为且有加入且接收
                int receiveSkill = 1;
                if (param != null && param is int)
                {
                    receiveSkill = (int) param;
                }
                if (NeedTutorialGuildJoin(true))
                {
                    receiveSkill = 1;
                    TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Guild_Join);
                    TutorialDataManager.currentTutorial.Next();
                }
                else
                {
                    this.LogicHandler.CanClose = true;
                }

                switch (receiveSkill)
                {
                    case 2:
                        noJoinPanel.TeamPart.SetJoinType(NoJoinTeamPart.EJoinType.JoinAndReceive);
                        break;
                    case 1:
                        noJoinPanel.TeamPart.SetJoinType(NoJoinTeamPart.EJoinType.OnlyJoin);
                        break;
                }
                
                joinPanel.ResetAllScrollPos();
                noJoinPanel.ResetAllScrollPos();
                noJoinPanel.DefaultShowTeamPart();
            }
        }
        #endregion

        #region 显示

        /// <summary>
        /// Refreshes the joined view's content before switching to it, and hides the other three
        /// views.
        /// </summary>
        public void ShowJoinPanel()
        {
            joinPanel.RefreshPanel();
            UITool.SetGoActive(false, noNetGo, noJoinGo, waittingGo);
            UITool.SetGoActive(true, joinGo);
        }
        
        /// <summary>
        /// Also sends false to the guild-help red-dot event before showing the no-join view.
        /// </summary>
        public void ShowNoJoinPanel()
        {
            Singleton.Instance.TriggerHandler<bool>(UIEventDefine.GuildHelpRed, false);
            noJoinPanel.RefreshPanel();
            UITool.SetGoActive(false, noNetGo, joinGo, waittingGo);
            UITool.SetGoActive(true, noJoinGo);
        }
        
        public void ShowNoNetPanel()
        {
            UITool.SetGoActive(true, noNetGo);
            UITool.SetGoActive(false, joinGo, noJoinGo, waittingGo);
        }
        
        public void SetWaitingActive(bool value)
        {
            UITool.SetGoActive(value, waittingGo);
        }

        /// <summary>
        /// The waiting view is left alone; Send2OpenUnion shows it separately.
        /// </summary>
        public void HideAllPanel()
        {
            UITool.SetGoActive(false, noNetGo, joinGo, noJoinGo);
        }
        #endregion

        #region 点击事件
        
        public void OnCloseBtnClicked(GameObject go)
        {
            LogicHandler.mUIManager.HideUI(643, UICollection.EUIParentType.UICanvas);
        }

        private void OnReconnClicked(GameObject go)
        {
            TeamPanelNetMsgHelper.Instance.Send2OpenUnion();
        }
        #endregion

        #region 设置

        public void SetActive(bool value)
        {
            UITool.SetGoActive(value, gameObject);
        }
        #endregion
        
        #region 关闭界面
        /// <summary>
        /// If no guild data was loaded, the open-union request is sent again without the spinner.
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            if (!GuildManager.Instance.HasGuildData)
            {
                TeamPanelNetMsgHelper.Instance.Send2OpenUnion(false);
            }
        }

        #endregion

        #region 销毁

        public void OnDestroy()
        {
            joinPanel.RemoveEvent();
            noJoinPanel.RemoveEvent();
            TeamPanelNetMsgHelper.Instance.RemoveEvents();
        }
        #endregion
    }
}
