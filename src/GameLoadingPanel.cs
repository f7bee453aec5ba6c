/*
 * Plain singleton that owns the level loading transition. Init builds the panel from a prefab once
 * and registers two loading-out handlers. Show opens the panel and, after half a second, enters
 * either the gameplay stage or the hall stage. The panel stays up until the matching loading-out
 * event arrives; that handler plays the Out animation, finishes the hand-off and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using IxroLia;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 关卡加载界面
    /// </summary>
    public class GameLoadingPanel
    {
        private GameObject _panel;
        
        /// <summary>
        /// Guards Init so the prefab is instantiated and the handlers are registered only once.
        /// </summary>
        private bool _inited = false;
        public bool isShow = false;

        private static readonly string m_OutStr = "Out";

        private Animator m_Ani;

        private static GameLoadingPanel _loading;

        /// <summary>
        /// 单件
        /// </summary>
        public static GameLoadingPanel Instance
        {
            get
            {
                if (_loading == null)
                {
                    _loading = new GameLoadingPanel();
                }
                return _loading;
            }
        }
        

        private GameLoadingPanel() { }
        
        public void Init(Transform parent)
        {
            // Later calls are ignored, so the parent passed on the first call is the one kept.
            if (_inited)
            {
                return;
            }
            _inited = true;


            #region 初始化界面
            GameObject prefab = (GameObject)AssetBundleManager.GetInstance().LoadAsset("GameLoadingPanel.prefab", null);

            _panel = GameObject.Instantiate(prefab);
            _panel.transform.SetParent(parent);
            GameTools.Init(_panel.transform);

            OnInit(); 

            // The panel starts hidden; only Show makes it visible.
            Hiden(); 
            #endregion  
        }

        void OnInit()
        {
            InitLayout(); 

            Singleton.Instance.AddConstClientHandler(UIEventDefine.GamePlayLoadingOut, OnGamePlayLoadingOut);
            Singleton.Instance.AddConstClientHandler(UIEventDefine.Leave2StageLoadingOut, OnLeave2StageLoadingOut); 
        }

        void InitLayout()
        {
            m_Ani = _panel.transform.Find("Cloud_Zhuanchang").GetComponent<Animator>(); 
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="_stage">1 进入关卡，2 返回大厅</param>
        public void Show(int _stage)
        {
            #region 显示界面
            isShow = true; 
            _panel.SetActive(true);

            // Any stage other than 1 or 2 shows the panel with nothing scheduled, so it stays up
            // until an out event hides it.
            switch (_stage)
            {
                case 1:
                    TaskManager.Instance.CreateTask(EnterGame());
                    break;
                case 2:
                    TaskManager.Instance.CreateTask(EnterMainHall());
                    break; 
                default:
                    break;
            }
            #endregion
        }

        IEnumerator EnterMainHall()
        {
            // The stage switch waits 0.5 s after the panel is activated.
            yield return TaskManager.Instance.GetWaitForSecond(0.5f); 
            
            StoryManager.Instance.PreLoad();
            
            

            // The boss is hidden before the hall stage is entered.
            LevelManager.Instance.HidenBoss(); 
            StageManager.getInstance().EnterStage(StageManager.LEVEL2_STAGE);
        }

        void OnLeave2StageLoadingOut()
        {
            TaskManager.Instance.CreateTask(OnDelayShowStage()); 
        }

        IEnumerator OnDelayShowStage()
        {
            // Triggers the Out animation, then waits 0.5 s before showing the marquee and hiding
            // the panel.
            m_Ani.SetTrigger(m_OutStr);
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            MarqueePanel marqueePanel = (MarqueePanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.MarqueePanel);
            Hiden(); 
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        private void Hiden()
        {
            // Clears isShow together with deactivating the panel, so the flag stays in step with
            // its visibility.
            isShow = false; 
            _panel.SetActive(false);
        }

        IEnumerator EnterGame()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            StageManager.getInstance().EnterStage(StageManager.GAMEPLAY);
        }

        void OnGamePlayLoadingOut()
        {
            TaskManager.Instance.CreateTask(OnGameStart()); 
        }

        IEnumerator OnGameStart()
        {
            // Out is triggered first. The level becomes PREPARED 0.4 s later and the panel hides
            // 0.1 s after that, 0.5 s in all.
            m_Ani.SetTrigger(m_OutStr);
            yield return TaskManager.Instance.GetWaitForSecond(0.4f);
            LevelManager.Instance.SetState(Level_State.PREPARED);
            yield return TaskManager.Instance.GetWaitForSecond(0.1f);

            Hiden(); 
        }
    }
}
