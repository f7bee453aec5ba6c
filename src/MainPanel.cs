/*
 * Builds the main home screen on init: it creates the top bar, home and bottom sub-panels and the
 * map intro animation controller, then hands the top-bar icon positions to the collect animation
 * manager. It registers slide handlers on Singleton events, plus a delayed life-message listener.
 * OnDestroy removes each of these registrations. A set of UI elements is kept in four parallel
 * lists so that one event can tween all of them out to their end positions or back to their start
 * positions. Clicks stay blocked by an overlay image until the map animation flow reports
 * completion.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
namespace IxroLia
{
    public class MainPanel : BaseUIPanel
    {
        public TopBasicPanel topBasicPanel;
        public HomePanel homePanel;
        public MainBottomPanel mainBottomPanel;
        Transform coinPos;
        public Transform lifePos;
        Transform diamonPos;
        Transform collectParent;
        Transform collectDiamonParent;

        public GameObject tutorialParent;
        public GameObject panelCompSlideColid;
        GameObject taskGo;
        LimitedTaskShow taskShow;

        public MainPanelCollectMgr mainPanelAnimMgr;
        public MainPanelAnimController CurrentNewMapAnimationController;

        /// <summary>
        /// slideTransfrom, startPos, endPos and tweener are parallel lists. Index i in each refers
        /// to the same element, and addSlideRectTransfrom keeps them in step by appending to all
        /// four at once.
        /// </summary>
        public List<RectTransform> slideTransfrom;
        public List<Vector3> startPos;
        public List<Vector3> endPos;
        public List<Tweener> tweener;
        /// <summary>
        /// Static, so the static EnableClicked setter can reach it. It holds the blockImage found
        /// by the most recent OnInit.
        /// </summary>
        private static Image blockClickedImage;

        public MainPanel() : base() { }
        const float EMAIL_REFRESH_TIME = 60f;
        CoroutineTask emailTask = null;
        /// <summary>
        /// Setting true hides the blocking overlay and setting false shows it, so the overlay
        /// swallows clicks while input is disabled.
        /// </summary>
        public static bool EnableClicked
        {
            set
            {
                // Before any panel has run OnInit there is no overlay, and the setter quietly does
                // nothing.
                if (blockClickedImage == null) return;

                blockClickedImage.enabled = !value;
            }
        }
        protected sealed override void OnShow(object param)
        {
            // Each time the panel is shown, the story map is displayed and a mail list request is
            // sent.
            base.OnShow(param);
            StoryManager.Instance.ShowMap();
            EmailUtil.DoMailListRequest(2);
        }

        protected sealed override void OnInit()
        {
            base.OnInit();
            
            // The overlay lookup and the sub-panel creation must come before the slide
            // registration below, which reads topBasicPanel.topHeartGroupGo and mainBottomPanel.
            blockClickedImage = GetUIComponentByPath<Image>("blockImage");
            homePanel = Make<HomePanel>("HomePanel");
            topBasicPanel = Make<TopBasicPanel>("TopBasicPanel");
            mainBottomPanel = Make<MainBottomPanel>("buttomPanel");
            
            // These icon transforms are the fly-to targets handed to MainPanelCollectMgr.Init
            // further down.
            coinPos = GetUIComponentByPath<Transform>("TopBasicPanel/coin/Icon");
            lifePos = GetUIComponentByPath<Transform>("TopBasicPanel/heart/Icon");
            diamonPos = GetUIComponentByPath<Transform>("TopBasicPanel/diamond/Icon");
            collectParent = GetUIComponentByPath<Transform>("CollectParent/CoinParent");
            collectDiamonParent = GetUIComponentByPath<Transform>("CollectParent/DiamonParent");
            taskGo = GetGameObjectByPath("TaskPrompt");
            taskShow = Make<LimitedTaskShow>("TaskPrompt/Container/Task/Task");
            slideTransfrom = new List<RectTransform>();
            startPos = new List<Vector3>();
            endPos = new List<Vector3>();
            tweener = new List<Tweener>();
            // Registration order fixes the indices: 0 is the top heart group, 1 the bottom panel,
            // 2 to 4 the activity button groups and 5 the level button. TopDiamondIn and TopCoinIn
            // rely on indices 0 and 1. For example, the heart group slides from y 0 to y 110 on
            // SlideOut.
            addSlideRectTransfrom(topBasicPanel.topHeartGroupGo.GetComponent<RectTransform>(),
            new Vector3(-120.4f, 0, 0), new Vector3(-120.4f, 110, 0));

            addSlideRectTransfrom(mainBottomPanel.gameObject.GetComponent<RectTransform>(),
                new Vector3(-2, 95f, 0), new Vector3(-2, -130f, 0));

            addSlideRectTransfrom(GetUIComponentByPath<RectTransform>("HomePanel/activityBtns"),new Vector3(75f, -603, 0), new Vector3(-100f, -603, 0));
            addSlideRectTransfrom(GetUIComponentByPath<RectTransform>("HomePanel/activityBtns2"),new Vector3(-75f, -603, 0), new Vector3(120, -603, 0));
            addSlideRectTransfrom(GetUIComponentByPath<RectTransform>("HomePanel/activityBtns3"), new Vector3(-31f, 278, 0), new Vector3(120f, 278f, 0f));
            addSlideRectTransfrom(GetUIComponentByPath<RectTransform>("HomePanel/LevelButton"), new Vector3(269f, 90, 0), new Vector3(269f, -155, 0));

            var viewGameObject = GetSelf();
            {
                // new map
                CurrentNewMapAnimationController = viewGameObject.GetComponent<MainPanelAnimController>();
                // An existing controller is reused as is, and the defaults below are applied only
                // when the component has to be added.
                if (CurrentNewMapAnimationController == null)
                {
                    CurrentNewMapAnimationController = viewGameObject.AddComponent<MainPanelAnimController>();
                    CurrentNewMapAnimationController.ShouldDisplayPreLevelDialog = true;
                    CurrentNewMapAnimationController.MapTutorialReference = null;
                }
            }
            {
                // collect animations
                mainPanelAnimMgr = viewGameObject.GetComponent<MainPanelCollectMgr>();
                // Init runs only when the component is newly added, so a manager already on the
                // object keeps the targets and prefabs it was given before.
                if (mainPanelAnimMgr == null)
                {
                    mainPanelAnimMgr = viewGameObject.AddComponent<MainPanelCollectMgr>();
                    mainPanelAnimMgr.Init(coinPos, lifePos,diamonPos,collectParent,collectDiamonParent, topBasicPanel);
                }
            }

            // add safeAreaPanel to fix iphone X
            viewGameObject.AddComponent<SafeAreaPanel>();

            //教程
            tutorialParent = GetGameObjectByPath("TutorialLayer");

            SoundManager.Instance.PlaySong();

            // This needs CurrentNewMapAnimationController, so it has to come after the component
            // lookup above.
            AfterMapAssetLoaded();
            // The life-message listener is registered through a delayed task rather than directly
            // here.
            TaskManager.Instance.CreateTask(RegisterLifeMsg());
            // Each AddClientHandler here has a matching RemoveClientHandler in OnDestroy with the
            // same delegate, so the two lists must be changed together.
            Singleton.Instance.AddClientHandler(UIEventDefine.SlideOut, slideUIOut);
            Singleton.Instance.AddClientHandler(UIEventDefine.SlideInto, slideUIInto);
            Singleton.Instance.AddClientHandler(UIEventDefine.TopDiamondIn, TopDiamondIn);
            Singleton.Instance.AddClientHandler(UIEventDefine.TopCoinIn, TopCoinIn);
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshLevel, RefreshLevel);
            Singleton.Instance.AddClientHandler<int>(UIEventDefine.HartRedPoint, OnRefreshRedPoind);
        }
        /// <summary>
        /// MainPanelAnimController.GetMapAnimations reads this flag and clears it to skip the
        /// animation flow once.
        /// </summary>
        static public bool IsFirstTime = false;

        /// <summary>
        /// Each recognised id triggers a different refresh request, and any other id is ignored.
        /// </summary>
        private void OnRefreshRedPoind(int ctsId)
        {
            if (ctsId == 1428)
            {
                EmailUtil.DoMailListRequest(2); 
            }
            else if (ctsId == 1626)
            {//每日任务
                DBGameTaskMgr.Inst.ReadySendRequest();
                MsgSender.Instance.Send(DBGameTaskMgr.Inst.GetNormalTaskData(), false);
            }
            else if (ctsId == 1642)
            {//每日免费
                ProtocolRequest request = ADAddItemManager.Instance.RequestADItemInfo();
                MsgSender.Instance.Send(request, false);
            }
        }

        private void RefreshLevel()
        {
            if (homePanel != null)
            {
                homePanel.RefreshLevel();
            }
        }
        /// <summary>
        /// Snaps index 0, the top heart group, straight to its start position with no tween. An
        /// earlier tween on it may still be running.
        /// </summary>
        private void TopDiamondIn()
        {
            slideTransfrom[0].anchoredPosition = startPos[0];
        }
        /// <summary>
        /// Snaps index 1, the bottom panel, to its start position in the same instant way.
        /// </summary>
        private void TopCoinIn()
        {
            slideTransfrom[1].anchoredPosition = startPos[1];
        }

        private IEnumerator RegisterLifeMsg()
        {
            // The listener is registered 0.3 seconds after init rather than immediately.
            yield return TaskManager.Instance.GetWaitForSecond(0.3f);
            /* 注册协议 */
            SocialSession.GetInst().RegisterListener(P.Id.StcUserLiveAdd, OnUserLiveAdd);
        }

        /// <summary>
        /// Appends one element to all four parallel lists. The tweener slot starts as null and is
        /// filled the first time the element slides.
        /// </summary>
        public void addSlideRectTransfrom(RectTransform rectTransfrom, Vector3 start, Vector3 end)
        {
            int size = slideTransfrom.Count;
            slideTransfrom.Add(rectTransfrom);
            startPos.Add(start);
            endPos.Add(end);
            Tweener myTweener = null;
            tweener.Add(myTweener);
        }
        public void slideUIOut()
        {
            for (int i = 0; i < slideTransfrom.Count; i++)
            {
                // Each element tweens to its end position over 0.2 seconds with linear easing.
                // SetUpdate(true) makes the tween ignore Time.timeScale, so it still moves while
                // the game is paused. The new tween replaces the stored reference.
                tweener[i] = slideTransfrom[i].DOAnchorPos(endPos[i], 0.2f);
                tweener[i].SetUpdate(true);
                tweener[i].SetEase(Ease.Linear);
            }
        }
        public void slideUIInto()
        {
            for (int i = 0; i < slideTransfrom.Count; i++)
            {
                // Mirrors slideUIOut and brings each element back to its start position with the
                // same timing.
                tweener[i] = slideTransfrom[i].DOAnchorPos(startPos[i], 0.2f);
                tweener[i].SetUpdate(true);
                tweener[i].SetEase(Ease.Linear);
            }
        }

        void AfterMapAssetLoaded()
        {
            // Start animation for new map
            CurrentNewMapAnimationController.ShouldWaitForMapManager = false;
            CurrentNewMapAnimationController.StartAnimationFlow();
            // The callback is assigned after the flow starts. This still works because
            // StartAnimationFlow waits 0.5 seconds in a coroutine before running any animation.
            CurrentNewMapAnimationController.OnAnimationCompleted = OnMapAnimationsCompleted;
        }


        public void OnMapAnimationsCompleted()
        {
            // Once the map animations finish, the click-blocking overlay is removed.
            EnableClicked = true;
        }

        protected override void OnDestroy()
        {
            // Unloads the story map shown in OnShow, then tears down the sub-panels and
            // unregisters every handler added during init.
            StoryManager.Instance.UnLoadMap();
            base.OnDestroy();
            topBasicPanel.RemoveEvent();
            mainBottomPanel.RemoveEvent();
            homePanel.Dispose();
            if (emailTask != null)
            {
                TaskManager.Instance.StopTask(emailTask, true);
            }
            SocialSession.GetInst().RemoveListener(P.Id.StcUserLiveAdd, OnUserLiveAdd);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.SlideOut, slideUIOut);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.SlideInto, slideUIInto);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.TopDiamondIn, TopDiamondIn);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.TopCoinIn, TopCoinIn);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshLevel, RefreshLevel);
            Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.HartRedPoint, OnRefreshRedPoind);
        }

        /// <summary>
        /// Casts the "msg" entry to the life-add message and stores its help info. It then resets
        /// the email life-read flag and fires LifeRefreshRed so listeners can update their red dot.
        /// </summary>
        private void OnUserLiveAdd(KeyValues<string, object> kv)
        {
            PUnion.STC_UserLive_Add_MSG add_msg = kv["msg"] as PUnion.STC_UserLive_Add_MSG;
            LifeHelper.Instance.SaveLive2DB(add_msg.HelpInfo);

            EmailPanel.ReSetFlagReadLife();
            Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed);
        }


    }
}
