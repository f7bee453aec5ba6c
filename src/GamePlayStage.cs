/*
 * Runs the gameplay stage's loading pipeline as a frame-driven state machine, from timer setup
 * through UI, level data, scene build, resources, effects and entity creation to the start of
 * play. Assigning gameState records the new value as pending, and the next DoFrameUpdate call runs
 * that state's handler through OnEnterGameState. Each handler moves to the next state either
 * directly or from an asynchronous completion callback. The panel reference captured when the UI
 * is created is reused by the later build, resource and start steps. Entering the stage registers
 * panels, messages and SDK handlers, then sets INIT; leaving it clears the panel references and
 * resets the state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public class GamePlayStage : SubStage
    {
        public GamePlayStage(short stageId) : base(stageId) { }

        /// <summary>
        /// Members are listed in pipeline order; each handler below sets the member after its own.
        /// NONE means no state, and as a pending value it means nothing is queued.
        /// </summary>
        public enum GAMEPlAY_STATE
        {
            NONE = -1,

            INIT = 0,
            LOADUI,
            CREATEUI,
            LOADSCENE,
            BUILDSCENE,
            LOADRES,
            LOADEFFECT,
            CREATESCENE,
            START,
        }

        /// <summary>
        /// Current pipeline state; handlers read it through OnEnterGameState when DoFrameUpdate
        /// finds a pending change.
        /// </summary>
        private GAMEPlAY_STATE state = GAMEPlAY_STATE.NONE;
        /// <summary>
        /// Pending marker: anything other than NONE tells the next DoFrameUpdate to run the handler
        /// for state.
        /// </summary>
        private GAMEPlAY_STATE state_to_Set = GAMEPlAY_STATE.NONE;

        private GamePlayPanel gamePlayPanel;
        private GameLoadingPanel loadingPanel;
        /// <summary>
        /// Static, so the server time stamped when play starts stays readable from anywhere, across
        /// stage instances.
        /// </summary>
        public static long missionStartTime;
        public GAMEPlAY_STATE gameState
        {
            get { return state; }
            // Assigning the value the state already holds is ignored, so a handler cannot be
            // queued twice for the same state.
            set
            {
                if (state != value)
                {
                    state_to_Set = value;
                    state = value;
                }
            }
        }

        /// <summary>
        /// Dispatches one state to its handler; NONE and any unlisted value fall through without
        /// doing anything.
        /// </summary>
        public void OnEnterGameState(GAMEPlAY_STATE state)
        {
            switch (state)
            {
                case GAMEPlAY_STATE.INIT:
                    Init();
                    break;
                case GAMEPlAY_STATE.LOADUI:
                    LoadUI();
                    break;
                case GAMEPlAY_STATE.CREATEUI:
                    InitUI();
                    break;
                case GAMEPlAY_STATE.LOADSCENE:
                    LoadLevel();
                    break;
                case GAMEPlAY_STATE.BUILDSCENE:
                    BuildScene();
                    break;
                case GAMEPlAY_STATE.LOADRES:
                    LoadRes();
                    break;
                case GAMEPlAY_STATE.LOADEFFECT:
                    LoadEffect();
                    break;
                case GAMEPlAY_STATE.CREATESCENE:
                    CreateScene();
                    break;
                case GAMEPlAY_STATE.START:
                    StartGame();
                    break;
                default:
                    break;
            }
        }

        public override void InitProcessList()
        {
        }

        public override void OnLeaveStage()
        {
            base.OnLeaveStage();
            gamePlayPanel = null;
            loadingPanel = null;

            // Set directly, not through gameState, so no handler is queued; returning to NONE also
            // makes the INIT assignment on the next entry count as a change.
            state = GAMEPlAY_STATE.NONE;
            (SingletonBase<NetSender>.Instance).CheckLog = true;
        }

        /// <summary>
        /// Disables the NetSender log check for as long as the stage is active; OnLeaveStage turns
        /// it back on.
        /// </summary>
        public override void OnEnterStage()
        {
            base.OnEnterStage();
            (SingletonBase<NetSender>.Instance).CheckLog = false;

            // Panels are registered before gameState becomes INIT, so every panel id that ShowUI
            // and PreLoadPanel use in later states is registered by the time those states run.
            UIManager.RegisterUIPanel<GamePlayPanel>("GamePlayPanel", (int)UIConst.StagePanelId.GamePlayPanel);
            UIManager.RegisterUIPanel<JiangLiYuPanel>("JiangLiYuPanel", (int)UIConst.StagePanelId.JiangLiYuPanel);
            uiManager.RegisterUIPanel<TutorialPanel>("TutorialPanel", (int)UIConst.StagePanelId.TutorialPanel, false);
            uiManager.RegisterUIPanel<WinClearPanel>("WinClearPanel", (int)UIConst.StagePanelId.WinClearPanel, false);
            uiManager.RegisterUIPanel<LoseClearPanel>("LoseClearPanel", (int)UIConst.StagePanelId.LoseClearPanel, false);
            uiManager.RegisterUIPanel<ExtraFiveStepsPanel>("ExtraFiveStepsPanel", (int)UIConst.StagePanelId.ExtraFiveStepsPanel, false);
            uiManager.RegisterUIPanel<CarBGPanel>("CarBGPanel", (int)UIConst.StagePanelId.CarBGPanel);
            uiManager.RegisterUIPanel<BossAppearPanel>("BossAppearPanel", (int)UIConst.StagePanelId.BossAppearPanel);
            uiManager.RegisterUIPanel<WinLogoPanel>("WinLogoPanel", (int)UIConst.StagePanelId.WinLogoPanel);
            uiManager.RegisterUIPanel<GMAddCoinsPanel>("GMAddCoinsPanel", (int)UIConst.StagePanelId.GMAddCoinsPanel);
            uiManager.RegisterUIPanel<EffectInfoPanel>("EffectInfoPanel", (int)UIConst.StagePanelId.EffectInfoPanel);
            uiManager.RegisterUIPanel<TipPanel>("TipPanel", (int)UIConst.StagePanelId.TipPanel);
            uiManager.RegisterUIPanel<BuyGoodPanel>("BuyGoodPanel", (int)UIConst.StagePanelId.BuyGoodPanel);
            uiManager.RegisterUIPanel<SwitchBagVersionPanel>("SwitchBagVersionPanel", (int)UIConst.StagePanelId.SwitchBagVersionPanel);
            uiManager.RegisterUIPanel<MarqueePanel>("MarqueePanel", (int)UIConst.StagePanelId.MarqueePanel);
            uiManager.RegisterUIPanel<BoxTipPanel>("BoxTipPanel", (int)UIConst.StagePanelId.BoxTipPanel);
            uiManager.RegisterUIPanel<BodyStrengthPanel>("BodyStrengthPanel", (int)UIConst.StagePanelId.BodyStrengthPanel);
            uiManager.RegisterUIPanel<ChineseValentineGetRewardPanel>("ChineseValentineGetRewardPanel", (int)UIConst.StagePanelId.ChineseValentineGetRewardPanel);
            UIManager.RegisterUIPanel<BadNetPanel>("BadNetPanel", (int)UIConst.StagePanelId.BadNetPanel, false);
            uiManager.RegisterUIPanel<ShareRoleInfoPanel>("ShareRoleInfoPanel", (int)UIConst.StagePanelId.ShareRoleInfoPanel);
            uiManager.RegisterUIPanel<ShareWinPanel>("ShareWinPanel", (int)UIConst.StagePanelId.ShareWinPanel);
            uiManager.RegisterUIPanel<FirstThreeStarPanel>("FirstThreeStarPanel", (int)UIConst.StagePanelId.FirstThreeStarPanel);
            uiManager.RegisterUIPanel<OpenRewardPanel>("OpenRewardPanel", (int)UIConst.StagePanelId.OpenRewardPanel);
            uiManager.RegisterUIPanel<ChuXuHongBaoPanel>("ChuXuHongBaoPanel", (int)UIConst.StagePanelId.ChuXuHongBaoPanel);
            uiManager.RegisterUIPanel<CashOutPanel>("CashOutPanel", (int)UIConst.StagePanelId.CashOutPanel);
            // Each call pairs an outgoing message type and its id with the matching reply type and
            // id.
            Support.RegMsg<POthers.CTS_Shared_MSG, POthers.STC_Shared_MSG>(P.Id.CtsShared, P.Id.StcShared);
            Support.RegMsg<PHongBao.CTS_HongBao_Get_MSG, PHongBao.STC_HongBao_Get_MSG>(P.Id.CtsHongBaoGet, P.Id.StcHongBaoGet);
            Support.RegMsg<PHongBao.CTS_HongBao_Get_YuE_MSG, PHongBao.STC_HongBao_Get_YuE_MSG>(P.Id.CtsHongBaoGetYuE, P.Id.StcHongBaoGetYuE);
            Support.RegMsg<POthers.CTS_LOOK_AD_MSG, POthers.STC_LOOK_AD_MSG>(P.Id.CtsLookAd, P.Id.StcLookAd);
            Support.RegMsg<PQuest.CTS_ZJQuestData_MSG, PQuest.STC_ZJQuestData_MSG>(P.Id.CtsZjquestData, P.Id.StcZjquestData);
            //--sdk
            Singleton.Instance.AddClientHandler<String>(UIEventDefine.SDKLoginSuccess, SDKUtil.OnSDKLoginSuccess);
            Singleton.Instance.AddClientHandler<String>(UIEventDefine.SDKLoginFail, SDKUtil.OnSDKLoginFail);


            // Only queues INIT; the pipeline starts running on the next DoFrameUpdate.
            gameState = GAMEPlAY_STATE.INIT;

            // ResetMark on LoginStage runs only when ShowLoadingPanel returns false, that is, when
            // the Level item count is 1 or less.
            if(!ShowLoadingPanel())
            {
                LoginStage.ResetMark();
            }
        }
        /// <summary>
        /// Loads the win logo and win clear panels, plus the Chinese Valentine reward panel only
        /// for that entry type, ahead of time so they are ready when the level ends.
        /// </summary>
        void PreLoadWinClearPanelAsset()
        {
            uiManager.PreLoadPanel((int)UIConst.StagePanelId.WinLogoPanel, UICollection.EUIParentType.UI2);
            uiManager.PreLoadPanel((int)UIConst.StagePanelId.WinClearPanel, UICollection.EUIParentType.UICanvas);


            if (LevelManager.Instance.LevelEnterType == LevelEnterType.ChineseValentine)
            {
                uiManager.PreLoadPanel((int)UIConst.StagePanelId.ChineseValentineGetRewardPanel, UICollection.EUIParentType.UITop);
            }
            //预热补间动画字符图片
            for (int i=0;i<10;++ i)
            {
                // The concatenation produces the ten names icon_txt_0.png through icon_txt_9.png.
                AssetBundleManager.GetInstance().LoadAsset("icon_txt_" + i + ".png", null, false);
            }
        }

        /// <summary>
        /// Runs at most one queued state handler per call, so a chain of synchronous states such as
        /// INIT to LOADUI to CREATEUI advances one state per frame.
        /// </summary>
        public override void DoFrameUpdate(float delta)
        {
            base.DoFrameUpdate(delta);

            if (state_to_Set != GAMEPlAY_STATE.NONE)
            {
                // The marker is cleared before the handler runs; a handler that assigns the next
                // state leaves its own pending value in place for the next frame.
                state_to_Set = GAMEPlAY_STATE.NONE;
                OnEnterGameState(state);
            }

            // Runs on every frame in every state, including while loading is still in progress.
            LevelManager.Instance.Update();
        }

        #region init scene

        private void Init()
        {
            TimeManager.Init();
            gameState = GAMEPlAY_STATE.LOADUI;
        }

        /// <summary>
        /// Does no work of its own and only passes through to CREATEUI on the following frame.
        /// </summary>
        private void LoadUI()
        {
            gameState = GAMEPlAY_STATE.CREATEUI;
        }

        /// <summary>
        /// Keeps the GamePlayPanel reference that BuildScene, LoadRes and StartGameByStep use
        /// later, so CREATEUI must run before those states.
        /// </summary>
        private void InitUI()
        {
            gamePlayPanel = (GamePlayPanel)uiManager.ShowUI((int)UIConst.StagePanelId.GamePlayPanel);
            uiManager.ShowUI((int)UIConst.StagePanelId.JiangLiYuPanel);
            gameState = GAMEPlAY_STATE.LOADSCENE;
        }

        /// <summary>
        /// When the level needs loading, the state stays at LOADSCENE until OnLevelLoaded runs.
        /// Otherwise BUILDSCENE is queued at once.
        /// </summary>
        private void LoadLevel()
        {
            var level = LevelManager.Instance;
            if (level.NeedLoadLevel())
            {
                SceneData.Instance.Init(level.CurLevel);
                AssetBundleManager.GetInstance().LoadAssetAsyncByName(SceneData.Instance.levelTxt, OnLevelLoaded);
            }
            else
            {
                gameState = GAMEPlAY_STATE.BUILDSCENE;
            }
        }

        /// <summary>
        /// Completion callback for the asynchronous level asset load: it parses the asset into
        /// SceneData, then moves to BUILDSCENE.
        /// </summary>
        private void OnLevelLoaded(AssetBundleData data)
        {
            SceneData.Instance.LoadLevelByAsset(data);
            gameState = GAMEPlAY_STATE.BUILDSCENE;
        }

        /// <summary>
        /// The data, level and score managers are initialized before SceneBuilder.Build, so the
        /// build starts from freshly reset state.
        /// </summary>
        private void BuildScene()
        {
            LevelDataManager.Instance.Init();
            LevelManager.Instance.Init();
            ScoreManager.Instance.Init();

            SceneBuilder.Instance.Build(OnBuildEnd);
            // Runs as soon as Build returns, whether or not OnBuildEnd has already fired.
            gamePlayPanel.InitCharacter();
        }

        /// <summary>
        /// Fall and match managers are initialized only after the scene build finishes, and only
        /// then is LOADRES queued.
        /// </summary>
        private void OnBuildEnd()
        {
            FallManager.Instance.Init();
            LevelMatchManager.Instance.Init();
            gameState = GAMEPlAY_STATE.LOADRES;
        }

        private void LoadRes()
        {
            Logger.Log("===================GamePlayStage loadRes");
            // Attaches layers under the panel's game container, which exists only after InitUI.
            LayerManager.Instance.Init(gamePlayPanel.gameContainer.transform);
            LevelResourceManager.Instance.LoadAndCacheRes(OnLoadResEnd);
        }

        private void OnLoadResEnd()
        {
            LevelEntityManager.Instance.Init();
            gameState = GAMEPlAY_STATE.LOADEFFECT;
        }

        private void LoadEffect()
        {
            EffectManager.Instance.LoadAndCacheEffect(OnLoadEffectEnd);
        }

        /// <summary>
        /// The entity manager is initialized again here, after the effects load. Unused assets are
        /// then released and the garbage collector runs before CREATESCENE builds the entities.
        /// </summary>
        private void OnLoadEffectEnd()
        {
            LevelEntityManager.Instance.Init();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            gameState = GAMEPlAY_STATE.CREATESCENE;
        }

        /// <summary>
        /// Runs synchronously and queues START straight away through OnCreateSceneEnd.
        /// </summary>
        private void CreateScene()
        {
            LevelEntityManager.Instance.CreateAllEntitys();
            TaskManager.Instance.SetUp();//这个位置确定加载关卡结束
            OnCreateSceneEnd();
        }

        private void OnCreateSceneEnd()
        {
            gameState = GAMEPlAY_STATE.START;
        }

        /// <summary>
        /// Stops the current song and hands the rest of startup to a coroutine, so the work is
        /// spread over several frames.
        /// </summary>
        private void StartGame()
        {
            SoundManager.Instance.StopSong();
            TaskManager.Instance.StartNormalCoroutine(StartGameByStep());
        }


        /// <summary>
        /// yield return null waits one frame, and each GetWaitForSecond(0.05f) adds a short delay
        /// between steps. Background and entity moves come first, then prop positions, panel
        /// preloading, the panel fade-in and the guide event, and last the loading-out event, the
        /// life use and logging.
        /// </summary>
        private IEnumerator StartGameByStep()
        {
            gamePlayPanel.ChangeBG();
            LevelManager.Instance.MoveAllEnitiy();
            yield return null;

            ScreenPosManager.Instance.InitPropPos(gamePlayPanel.gameDownPanel);
            yield return null;


            PreLoadWinClearPanelAsset();
            yield return TaskManager.Instance.GetWaitForSecond(0.05f);

            gamePlayPanel.ShowSlowly();
            yield return TaskManager.Instance.GetWaitForSecond(0.05f);

            GameEventManager.Instance.Fire(GameEvent.GuideNext, 0);
            yield return TaskManager.Instance.GetWaitForSecond(0.05f);

            Singleton.Instance.TriggerConstHandler(UIEventDefine.GamePlayLoadingOut);
            LifeHelper.Instance.UseLife();
            // Server time, stored statically as the mission start stamp.
            missionStartTime = TimeUtil.GetServerTime();
            //--sdk
            int lifeCount = Bag.Inst.GetItemCount(EItemType.Life) + PackagedParam.LifeLevelCost();
            // The reported count is the Life item count plus LifeLevelCost(), read after UseLife;
            // for example, 4 lives with a cost of 1 is reported as "5".
            SDKLogUtil.getInstance().LogMissionBegin(LevelManager.Instance.CurLevel.ToString(), lifeCount.ToString(), "Begin",
                LevelManager.Instance.LevelEnterType.ToString(), SDKUtil.cliVersion, DBCache.Inst.userMsg);
            yield return null;

            MarqueePanel marqueePanel = uiManager.ShowUI((int)UIConst.StagePanelId.MarqueePanel,null,UICollection.EUIParentType.UICanvas) as MarqueePanel;
        }
        #endregion

        /// <summary>
        /// Only compares the Level item count and shows nothing by itself: a count of 1 returns
        /// false, and a count of 2 returns true.
        /// </summary>
        private bool ShowLoadingPanel()
        {
            if(Bag.Inst.GetItemCount(EItemType.Level) > 1)
            {
                return true;
            }
            return false;

        }
    }
}
