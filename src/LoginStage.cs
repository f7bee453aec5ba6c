/*
 * Drives the login screen. On entry it caches the persistent loading canvas, registers the login
 * panels and event handlers, and then takes one of two paths. With a network it starts the SDK
 * login; offline with an existing user, it loads local data and enters the game at once. SDK
 * success leads to server selection, which stores the server choice and sends a LoginRequest. The
 * reply comes back to OnLoginCallback, which applies server data once and calls TryEnterGame.
 * TryEnterGame chooses the comic path or stage 3 from the player's level item and records the
 * login time.
 */
using IxroLia;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using IxroLia.UI;

namespace IxroLia
{
    //登录界面
    public class LoginStage : SubStage
    {
        /// <summary>
        /// These statics are filled only on the first OnEnterStage, so the static fade helpers
        /// below need that to have run once.
        /// </summary>
        public static Canvas defaultLayer = null;
        public static CanvasGroup canvasGroup = null;
        public static GameObject s_loginBg;
        public static GameObject bgImage;
        public static Image blackImage;
        private const float Dis_Time = 1.5f;
        /// <summary>
        /// Set by OnLoginCallback so that a second reply, such as one from GM super login after a
        /// normal login, does not load data or enter the game twice; it is cleared on each stage
        /// entry.
        /// </summary>
        public bool hasGetCallBack = false;
        static Vector2 markSize;

        public LoginStage(short stageId) : base(stageId)
        {
            Singleton.Instance.StartUp(); //这个就只是生命Singleton##############如果放在游戏一开始就会触发service.我觉得有风险
        }
        
        /// <summary>
        /// 登陆状态支持的消息
        /// </summary>
        public override void InitProcessList()
        {
            // Adds, after the base list, each request/reply id pair with its protobuf types that
            // this stage registers, including the account login sent by LoginRequest.
            base.InitProcessList();
            Support.RegMsg<PAccount.CTS_Protocol_MSG, PAccount.STC_Protocol_MSG>(P.Id.CtsProtocol, P.Id.StcProtocol);
            Support.RegMsg<PUnion.CTS_OpenUnion_MSG, PUnion.STC_OpenUnion_MSG>(P.Id.CtsOpenUnion, P.Id.StcOpenUnion);
            Support.RegMsg<PAccount.CTS_AccountLogin_MSG, PAccount.STC_AccountLogin_MSG>(P.Id.CtsAccountLogin, P.Id.StcAccountLogin);
            Support.RegMsg<PStage.CTS_StagePhaseAwardGet_MSG, PStage.STC_StagePhaseAwardGet_MSG>(P.Id.CtsStagePhaseAwardGet, P.Id.StcStagePhaseAwardGet);
            Support.RegMsg<PStage.CTS_StageStarAwardOpen_MSG, PStage.STC_StageStarAwardOpen_MSG>(P.Id.CtsStageStarAwardOpen, P.Id.StcStageStarAwardOpen);
            Support.RegMsg<PStage.CTS_StageStarAwardGet_MSG, PStage.STC_StageStarAwardGet_MSG>(P.Id.CtsStageStarAwardGet, P.Id.StcStageStarAwardGet);
            Support.RegMsg<PAccount.CTS_AccountSuperLogin_MSG, PAccount.STC_AccountSuperLogin_MSG>(P.Id.CtsAccountSuperLogin, P.Id.StcAccountSuperLogin);
            Support.RegMsg<PAction.CTS_Action_MSG, PAction.STC_Action_MSG>(P.Id.CtsAction, P.Id.StcAction);
            Support.RegMsg<PHongBao.CTS_HongBao_Enter_Stage_MSG, PHongBao.STC_HongBao_Enter_Stage_MSG>(P.Id.CtsHongBaoEnterStage, P.Id.StcHongBaoEnterStage);
            Support.RegMsg<PHongBao.CTS_HongBao_Get_MSG, PHongBao.STC_HongBao_Get_MSG>(P.Id.CtsHongBaoGet, P.Id.StcHongBaoGet);
            Support.RegMsg<PHongBao.CTS_HongBao_Get_YuE_MSG, PHongBao.STC_HongBao_Get_YuE_MSG>(P.Id.CtsHongBaoGetYuE, P.Id.StcHongBaoGetYuE);
            Support.RegMsg<POthers.CTS_LOOK_AD_MSG, POthers.STC_LOOK_AD_MSG>(P.Id.CtsLookAd, P.Id.StcLookAd);
            Support.RegMsg<PItem.CTS_Get_All_Bag_MSG, PItem.STC_Get_All_Bag_MSG>(P.Id.CtsGetAllBag, P.Id.StcGetAllBag);
        }

        public override void OnLeaveStage()
        {
            base.OnLeaveStage();
            if (s_loginBg != null)
            {
            }
        }

        /// <summary>
        /// 调整加载图的存在
        /// </summary>
        public static void RaiseLoadImage()
        {
            // Makes the loading image fully opaque and moves its canvas to the UITop sorting layer
            // so it covers the screen while the next stage loads.
            canvasGroup.alpha = 1;
            defaultLayer.sortingLayerID = SortingLayer.NameToID("UITop");
        }

        /// <summary>
        /// Fades the loading canvas to transparent over fadeTime seconds. Only when the tween
        /// completes does it return to the Default layer, hide the logo image and restore alpha to
        /// 1, so the next RaiseLoadImage starts from a visible state.
        /// </summary>
        public static void DecriseLoadImage(float fadeTime)
        {
			var final = canvasGroup.DOFade(0f, fadeTime);
			final.OnComplete(() => { defaultLayer.sortingLayerID = SortingLayer.NameToID("Default");bgImage.gameObject.SetActive(false);canvasGroup.alpha=1;});
        }

        public static void DecriseImageNow()
        {
            // Fades only to 0.85 alpha over 0.6 seconds before the same reset, so the image is
            // hidden while still mostly opaque rather than after a full fade.
            Tweener final = canvasGroup.DOFade(0.85f, 0.6f);
            final.OnComplete(() => { defaultLayer.sortingLayerID = SortingLayer.NameToID("Default"); bgImage.gameObject.SetActive(false); canvasGroup.alpha = 1; });
        }
        
        public static void ResetMark()
        {
            // Same three resets as the fade completion, applied at once with no tween.
            defaultLayer.sortingLayerID = SortingLayer.NameToID("Default");
            bgImage.gameObject.SetActive(false);
            canvasGroup.alpha = 1;
        }

        void fun_onrefresh(int a)
        {
            
        }

        public System.Action<int> onRefresh;
        public override void OnEnterStage()
        {
            base.OnEnterStage();

            // Cleared so that the first login reply after each entry is processed.
            hasGetCallBack = false;
            // The canvas lookup by name runs once per process. DontDestroyOnLoad keeps the found
            // object across scene loads, so later entries reuse the static references.
            if (s_loginBg == null)
            {
                s_loginBg = GameObject.Find("defaultLayer").gameObject;
                defaultLayer = s_loginBg.GetComponent<Canvas>();
                canvasGroup = s_loginBg.GetComponent<CanvasGroup>();
                // The CanvasGroup is added when missing because every fade helper works through
                // its alpha.
                if (canvasGroup == null)
                {
                    canvasGroup = s_loginBg.AddComponent<CanvasGroup>();
                }
                bgImage = s_loginBg.transform.Find("LoadingLogoImage").gameObject;
                blackImage = bgImage.transform.Find("markImg/Bg").GetComponent<Image>(); 
                GameObject.DontDestroyOnLoad(s_loginBg);
            }
            // The logo image may have been hidden by a fade on an earlier leave, so it is shown
            // again on each entry.
            bgImage.SetActive(true);


            uiManager.RegisterUIPanel<FirstLoginPanel>("FirstLoginPanel", (int)UIConst.StagePanelId.FirstLoginPanel, true);
            uiManager.RegisterUIPanel<NetTipPanel>("NetTipPanel", (int)UIConst.StagePanelId.NetTipPanel, true);
            uiManager.RegisterUIPanel<SelectServerPanel>("SelectServerPanel", (int)UIConst.StagePanelId.SelectServerPanel, true);
            uiManager.RegisterUIPanel<GMSuperLoginPanel>("GMSuperLoginPanel", (int)UIConst.StagePanelId.GMSuperLoginPanel, true);
             
            // These handlers link the login flow: SDK success leads to SelectServer, a finished
            // server pick goes straight to PrepareLogin, and a GM super login reply reuses
            // OnLoginCallback.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SDKLoginSuccess, OnSDKLoginSuccess);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SDKLoginFail, OnSDKLoginFail);
            Singleton.Instance.AddClientHandler(UIEventDefine.SelectSeverFinished, PrepareLogin);
            Singleton.Instance.AddClientHandler<PAccount.STC_AccountLogin_MSG, BackReason>(UIEventDefine.OnGMSuperLogin, OnGMSuperLoginCallBack);

            Debug.Log("----------------------------------------------------------loginstage start");
            onRefresh += fun_onrefresh;
            Debug.Log("----------------------------------------------------------loginstage end");
            
            GameLoadingPanel.Instance.Init(s_loginBg.transform.parent);
            // InitUser runs before isFirstLogoin, which reads the user cached in DBCache.
            DBManager.Inst.InitUser();
            // With a network, first-time players see the first login panel and returning players
            // register feedback by user id. Both then start the SDK login, whose result comes back
            // through the SDK events registered above.
            if (NetworkState.IsNetReachable())
            {
                if (isFirstLogoin())
                {
                    Debug.Log("go first login~~~~~");
                    uiManager.ShowUI((int)UIConst.StagePanelId.FirstLoginPanel);
                }
                else
                {
                    PluginUser.getInstance().regsitcFeedBack(DBCache.Inst.user.UserId);
                    SDKUtil.StartUMengAndTalkingData();
                }
                Debug.Log("=login===========SDKUtil.SDKLogin()");
                SDKUtil.SDKLogin();
            }
            else
            {
                // With no network, a first-time player only gets a no-network tip and stays here.
                // A returning player loads the local database, starts logging and HeartPing, and
                // enters the game with no server login.
                if (isFirstLogoin())
                {
                    Debug.Log("go first login notNet~~~~~");
                    uiManager.ShowUI((int)UIConst.StagePanelId.NetTipPanel, PackagedErrorCode.LOGIN_NO_NET_toString());
                    
                }
                else
                {
                    Debug.Log("go notfirst login  notNet~~~~~");
                    DBManager.Inst.InitDBAll(false);
                    SDKLogUtil.getInstance().LogLogin();
                    SDKUtil.StartUMengAndTalkingData();
                    SingletonBase<HeartPing>.Instance.Start();
                    TryEnterGame();
                    PluginUser.getInstance().regsitcFeedBack(DBCache.Inst.user.UserId);
                }
            }
        }
        /// <summary>
        /// Sets level 1, shows the comic loading panel, and lets the EnterGame coroutine enter
        /// stage 4 after a 0.45 second wait.
        /// </summary>
        void LoadComicUI()
        {
            LevelManager.Instance.SetCurLevel(1, LevelEnterType.Normal);
            GameLoadingPanel.Instance.Show((int)IxroLia.UI.LoadingPanelType.COMIC);
            TaskManager.Instance.CreateTask(EnterGame());
        }
        IEnumerator EnterGame()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.45f);
            StageManager.getInstance().EnterStage(4);
            RedGiftManager.Instance.OnRequestEnterStage();
        }
        void InitComicUI()
        {
            // Registers and shows the comic panel and gives it the black background image found on
            // the first entry.
            ComicPanel comicPanel = uiManager.RegisterUIPanel<ComicPanel>("ComicPanel", (int)UIConst.StagePanelId.ComicPanel, true);
            comicPanel = uiManager.ShowUI((int)UIConst.StagePanelId.ComicPanel) as ComicPanel;
            comicPanel.SetBg(blackImage);
        }
        void OnComicUILoaded(AssetBundleData data)
        {
            UIResourceManager.getInstance().AddUIPrefab(data.Name, data.GetAsset<GameObject>());
            InitComicUI();
        }
        /// <summary>
        /// 进所游戏
        /// </summary>
        void TryEnterGame()
        {
            // Managers are set up first, then RaiseLoadImage covers the screen before the stage
            // switch is requested.
            ABModeManager.SetModeByUserId(DBCache.Inst.user.UserId);
            SoundManager.Instance.Init();
            StoryManager.Instance.LoadMapNow();//加载剧情地图

            RaiseLoadImage();

            // A player whose Level item count is at most LEVEL_COMIC, including exactly equal,
            // takes the comic path. Anyone past it enters stage 3 while the cover fades to 0.85.
            int levelData = Bag.Inst.GetItemCount(EItemType.Level);
            if (levelData <= (int)LevelId.LEVEL_COMIC)
            {
                LoadComicUI();
            }
            else
            {
             
                StageManager.getInstance().EnterStage(3);
                DecriseImageNow();
            }

            // Runs on both paths, after the stage switch has been requested.
            TryRecordLastLoginTime();
        }
      
        /// <summary>
        /// 检查是否是第一次登陆
        /// </summary>
        /// <returns></returns>
        bool isFirstLogoin()
        {
            DBUser user = DBCache.Inst.user;
            // A first login means the cached user does not pass IsUserValid.
            return !user.IsUserValid();
        }
 
        /// <summary>
        /// 选择服务器（若未进入正式服，显示选服界面，否则，直接进入default服务器）
        /// </summary>
        void SelectServer()
        {
            // With more than one server the player picks from a panel, and login waits for the
            // SelectSeverFinished event. With exactly one, its notice becomes the tip, its http
            // address is saved under "LoginedServer", and login starts at once. With none, login
            // starts without storing anything.
            System.Collections.Generic.Dictionary<string, URLVerify.ServerOneRecord> select_dict = URLVerify.serverDic;
            int count = select_dict.Count;
            if (count>1)
            {
                uiManager.ShowUI((int)UIConst.StagePanelId.SelectServerPanel);
                return;
            }
            if (count == 1)
            {
                URLVerify.ServerOneRecord server;
                // A dictionary has no index, so the first entry from its enumerator is taken as
                // the single server.
                var et = select_dict.GetEnumerator();
                et.MoveNext();
                server = et.Current.Value;
                SetServerTip(server.notice);
                PlayerPrefs.SetString("LoginedServer", server.http);
                PlayerPrefs.Save();
            }
                     
            PrepareLogin();
        }

        static string _server_tip = string.Empty;
        /// <summary>
        /// A null or empty notice is replaced by the bad-server message, so the stored tip is never
        /// empty after this call.
        /// </summary>
        public static void SetServerTip(string serverTip)
        {
            _server_tip = serverTip;
            if (string.IsNullOrEmpty(_server_tip))
            {
                _server_tip = PackagedErrorCode.LOGIN_BAD_SERVER_toString(); 
            }
        }
        public static string GetServerTip()
        {
            // Even a stored notice is replaced by the bad-server message while the network is
            // unreachable, and that replacement stays for later calls.
            if (string.IsNullOrEmpty(_server_tip) || !NetworkState.IsNetReachable())
            {
                _server_tip = PackagedErrorCode.LOGIN_BAD_SERVER_toString(); 
            }
            return _server_tip; 
        }

        void PrepareLogin()
        {
            SendLoginMsg();
        }

        void GMSuperLogin()
        {
            uiManager.ShowUI((int)UIConst.StagePanelId.GMSuperLoginPanel);
        }
        void OnGMSuperLoginCallBack(PAccount.STC_AccountLogin_MSG msg, BackReason backReason)
        {
            OnLoginCallback(msg, backReason);
        }
        void SendLoginMsg()
        {
            Debug.Log("LoginData & Start");
            SDKLogUtil.getInstance().LogLogin();
            SDKUtil.StartUMengAndTalkingData();
            // NetHelper supplies the request bound to OnLoginCallback; the reply reaches that
            // method through LoginResponse.
            LoginRequest reqLogin = NetHelper.GetLoginRequest(OnLoginCallback);
            Debug.Log("LoginData & Send");
            MsgSender.Instance.Send(reqLogin, true);
        }
        
        //登陆回调
        public void OnLoginCallback(PAccount.STC_AccountLogin_MSG msg, BackReason backReason)
        {

            // A failure stops here for a first-time player, who is shown the server tip, and for
            // ERROR2 and ERROR4. Any other failure of a returning player falls through and enters
            // the game with whatever reply LoginResponse passed, which may be its placeholder.
            if (backReason != BackReason.OnSuccess && backReason != BackReason.SwitchAccount)
            {
                string logMessage = string.Format("login response error,errorCode = {0}", backReason);
                Debug.Log(logMessage);

                if (isFirstLogoin())
                {
                    uiManager.ShowUI((int)UIConst.StagePanelId.NetTipPanel, GetServerTip());
                    return;
                }
                else if (backReason == BackReason.ERROR2) //包过期,不处理了
                {
                    return;
                }
                else if (backReason == BackReason.ERROR4)//需要重启游戏，不处理了
                {
                    return;
                }
            }

            // Only the first reply for each stage entry goes past this point; later ones are
            // dropped.
            if (hasGetCallBack)
            {
                return;
            }
            hasGetCallBack = true;

            DBCache.Inst.NoticeStrongUpdate = msg.NewNotice;
            DBManager.Inst.InitDBAll(false);
            if (!string.IsNullOrEmpty(msg.Name))
            {
                Bag.Inst.SetItemData(EItemType.UserName, msg.Name, true, true);
            }
            // Server time is reset from the reply timestamp, which is 0 in a placeholder reply.
            TimeUtil.ResetServerTime(msg.Timestamp);

            CityUtil.GetLocalCity();

            // Server data is applied only for real logins; the failure fall-through skips it but
            // still loads local data and enters the game.
            if (backReason == BackReason.OnSuccess || backReason == BackReason.SwitchAccount)
            {
                Support.AppyServerData(msg, backReason);
            }
            TryEnterGame();

            SDKLogUtil.getInstance().LogLoginSuccess();
        }


        void TryRecordLastLoginTime()
        {
            // FirstLoginTime is overwritten at the end with the current time, so on the next call
            // it holds the time of the previous login.
            long lastlogintime = Bag.Inst.GetLongItemData(EItemType.FirstLoginTime);
            long currtime = TimeUtil.GetSyncEndServerTime();

            if (lastlogintime > 0)
            {
                long passedTime = currtime - lastlogintime;
                if (passedTime > 0)
                {
                    // The elapsed time becomes a day count by taking the Day of the converted date
                    // minus one; OnLossBack runs once that count reaches
                    // PackagedParam.LOSSING_BACK_DAY.
                    int lossDay = TimeUtil.GetUTCDateTime(passedTime).Day - 1;
                    if (lossDay >= PackagedParam.LOSSING_BACK_DAY())
                    {
                        LevelDataManager.Instance.OnLossBack();
                    }
                }
            }

            // Saved after the check so that the next login measures from this one.
            Bag.Inst.SetItemData(EItemType.FirstLoginTime, currtime, false, true);
        }

        public void OnSDKLoginSuccess(string msg)
        {
            // Triggers IsClickStartGame with false here, and with true in OnSDKLoginFail.
            Singleton.Instance.TriggerHandler<bool>(UIEventDefine.IsClickStartGame, false);
            SDKUtil.OnSDKLoginSuccess(msg);
            SelectServer();
        }

        public void OnSDKLoginFail(string msg)
        {
            // After an SDK failure the first login panel is shown again so the player can start
            // the SDK login once more.
            SimpleTipPanel.Show(PackagedErrorCode.SDK_LOGIN_FAIL_toString());
            uiManager.ShowUI((int)UIConst.StagePanelId.FirstLoginPanel);
            Singleton.Instance.TriggerHandler<bool>(UIEventDefine.IsClickStartGame, true);
            SDKUtil.OnSDKLoginFail(msg);
        }


        private static float s_step = 0;
    }

}
