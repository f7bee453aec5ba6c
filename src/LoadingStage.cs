/*
 * Runs the pre-login loading stage. OnEnterStage resets the shared static progress and starts
 * PreLoginLoad, which loads configuration and preloads assets, reporting progress through
 * SetLoadingProgress. Progress only rises. Once it reaches maxProgress, a short LoadingDown task
 * sets loadingDone, and DoFrameUpdate then moves the game to stage 0.
 */
using System.Collections;
using IxroLia.UIComponent;
using SQLite.Attribute;
using UnityEngine;

namespace IxroLia
{
    public class LoadingStage : SubStage
    {
        public enum LOADING_STATE
        {
            LOADING_STATE_PRELOGIN,
            LOADING_STATE_ENTERBATTLE
        }

        private LoadingStage.LOADING_STATE state = LoadingStage.LOADING_STATE.LOADING_STATE_PRELOGIN;

        public LoadingStage.LOADING_STATE loadingState
        {
            get { return state; }
            set { state = value; }
        }

        public LoadingStage(short stageId) : base(stageId)
        {
        }

        public override void InitProcessList()
        {
        }

        public override void OnLeaveStage()
        {
            // Clearing task lets SetLoadingProgress create a new LoadingDown the next time this
            // stage is entered.
            task = null;
            base.OnLeaveStage();
        }

        public override void OnEnterStage()
        {
            base.OnEnterStage();
            Logger.Log("LoadingStage OnEnterStage......");
            curProgress = 0;
            loadingDone = false;
            task = null;
            LoadingPanel.Instance.OnEnterGame();
            TaskManager.Instance.StartNormalCoroutine(PreLoginLoad());

            Singleton.Instance.AddClientHandler<string>(UIEventDefine.forceUpgradeNoPermission,
                ForceUpdateNoPermission);
        }

        private void ForceUpdateNoPermission(string msg)
        {
            LoadingPanel.Instance.ShowTipPanel(PackagedLanguage.animal_job_text_toString(), () =>
            {
                PluginUser.getInstance().OpenAppSetting();
            });
        }

        public override void DoFrameUpdate(float delta)
        {
            base.DoFrameUpdate(delta);

            // Checked every frame; the switch to stage 0 happens once loadingDone has been set.
            if (loadingDone)
            {
                LoadingPanel.Instance.OnEnterLogin();
                StageManager.getInstance().EnterStage(0);
            }
        }

        public static int curProgress;
        public static int maxProgress = 100;
        public static bool loadingDone = false;
        private static string ioToken;

        public static void SetLoadingProgress(int value, string message = "")
        {
            // Max stops progress from going back: at 60, a report of 20 leaves it at 60 and the
            // slider at 0.6.
            curProgress = Mathf.Max(value, curProgress);
            float sliderValue = (float) curProgress / maxProgress;
            LoadingPanel.Instance.SetTarget(sliderValue);
            if (curProgress >= maxProgress)
            {
                // The null check makes sure only one LoadingDown task is created per entry, even
                // when progress is reported at 100 several times.
                if (task == null)
                {
                    task = TaskManager.Instance.CreateTask(LoadingDown());
                }
            }
        }

        private static AsyncOperation asyncOperation;
        private static CoroutineTask task;

        static IEnumerator LoadingDown()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.01f);
            loadingDone = true;
        }

        public const int Load_Step_Start = 10;
        public const int Load_Step_Data = 20;
        public const int Load_Step_Sound = 30;
        public const int Load_Step_PreAsset_Start = 30;
        public const int Load_Step_UI_Start = 60;
        public const int Load_Step_END = 100;
        /// <summary>
        /// The asset span is 60 - 30 = 30 and the UI span is 100 - 60 = 40.
        /// </summary>
        public const int Load_Step_Asset_Len = Load_Step_UI_Start - Load_Step_PreAsset_Start;
        public const int Load_Step_UI_Len = Load_Step_END - Load_Step_UI_Start;

        private IEnumerator PreLoginLoad()
        {
            SetLoadingProgress(Load_Step_Start);

            ConfFact.LoadAll();

            SetLoadingProgress(Load_Step_UI_Start);

            // Waits for the pre-assets to finish before the UI assets are loaded.
            yield return UIResourceManager.getInstance().LoadPreAssets();
            UIResourceManager.getInstance().LoadUIAssets();


            LevelResourceManager.Instance.PreLoadCommonItem();
            EffectManager.Instance.PreLoadCommonItem();
            SoundManager.Instance.PreLoadSound();
        }
    }
}
