/*
 * Lazily created registry of the game's stages, keyed by short id. registerStage builds and stores
 * a stage once per id. EnterStage calls OnLeaveStage on the current stage, switches, and then
 * calls OnEnterStage on the new one. DoFrameUpdate publishes the frame delta to GameTimmer and
 * forwards it to the current stage. It also turns the Escape key into a gameplay event or, on the
 * level stage, into a dialog close or an exit prompt.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace IxroLia
{
    public class StageManager
    {
        private static StageManager instance;
        private Dictionary<short, SubStage> stageDic = new Dictionary<short, SubStage>();
        private SubStage currentStage;

        public const short LOGIN_STAGE = 0;
        public const short LOADING_STAGE = 1;
        public const short LOBBY_STAGE = 2;
        public const short LEVEL2_STAGE = 3;
        public const short GAMEPLAY = 4;

        public static SubStage GameLoadingStage = new SubStage(100);

        public SubStage CurrentStage { get { return currentStage; } }

        private bool destoryedLog = false;

        public static StageManager getInstance()
        {
            if (instance == null)
            {
                instance = new StageManager();
            }
            return instance;
        }


        /// <summary>
        /// Registering an id a second time does nothing. LOBBY_STAGE has no stage and is not stored,
        /// so EnterStage logs it as not found.
        /// </summary>
        public void registerStage(short stageId)
        {
            if (!stageDic.ContainsKey(stageId))
            {
                SubStage stage = null;
                switch (stageId)
                {
                    case StageManager.LOGIN_STAGE:
                        stage = new LoginStage(stageId);
                        break;
                    case StageManager.LOADING_STAGE:
                        stage = new LoadingStage(stageId);
                        break;
                    case StageManager.LOBBY_STAGE:
                        return;
                    case StageManager.LEVEL2_STAGE:
                        stage = new Level2Stage(stageId);
                        break;
                    case StageManager.GAMEPLAY:
                        stage = new GamePlayStage(stageId);
                        break;
                    default:
                        // Any id other than the five constants throws.
                        throw new Exception("Stage not defined");

                }
                stageDic.Add(stageId, stage);
            }
        }

        public SubStage GetStage(short stageId)
        {
            if (stageDic.ContainsKey(stageId))
            {
                return stageDic[stageId];
            }
            return null;
        }

        public void EnterStage(short stageId)
        {
            // An unknown id only logs an error, and the current stage stays active.
            if (stageDic.ContainsKey(stageId))
            {
                if (currentStage != null)
                {
                    currentStage.OnLeaveStage();
                }

                currentStage = stageDic[stageId];
                currentStage.OnEnterStage();
            }
            else
            {
                StringBuilder builder = new StringBuilder("[Enter Stage error][stageId：");
                builder.Append(stageId).Append("not found!!]");
                Logger.LogError(builder.ToString());
            }
        }

        public SubStage GetCurrentStage()
        {
            return currentStage;
        }


        public void DoFrameUpdate(float delta)
        {
            // Set before the stage update, so the stage reads this frame's delta.
            GameTimmer.deltaTime = delta;

            if (this.currentStage != null)
            {
                this.currentStage.DoFrameUpdate(delta);
            }

            // Escape is read after the stage update in the same frame, and an open tutorial
            // swallows it. GetCurrentStage must be set by then.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (TutorialDataManager.IsOpenTutorial && TutorialDataManager.currentTutorial != null)
                {
                    return;
                }

                if (GetCurrentStage().stageId == GAMEPLAY)
                {
                    GameEventManager.Instance.Fire(EventConst.ClickEscapeWhenGameplay, 0);
                }
                else if (GetCurrentStage().stageId == LEVEL2_STAGE)
                {
                    if (this.NotResponseEsc()) return;
                    this.OnEscapeClicked();
                }

            }
        }

        private void OnEscapeClicked()
        {
            if (UIConst.IsWaiting) return;
            // The top dialog closes first; only when none was closed does UI 633 open.
            if (!this.CurrentStage.UIManager.CloseTopDialog())
            {
                this.CurrentStage.UIManager.ShowUI(633, null, UICollection.EUIParentType.MainUI);
                Logger.LogError("确认！！！");
            }
        }

        /// <summary>
        /// 不相应Esc通知
        /// 【主场景中禁用】正在进行转盘抽奖，不显示退出弹框
        /// </summary>
        /// <returns></returns>
        private bool NotResponseEsc()
        {
            // Escape is ignored while the bag holds 1 to 4 items of EItemType.Level; a count of 0,
            // or 5 and more, lets it through.
            int itemCount = Bag.Inst.GetItemCount(EItemType.Level);
            if (itemCount == 1 || itemCount == 2 || itemCount == 3 || itemCount == 4)
                return true;
            return false;
        }

    }
}
