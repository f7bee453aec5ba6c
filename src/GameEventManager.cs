/*
 * Defines the int-argument gameplay events and the bus that carries them. Several names are
 * aliases that share a value with another member. Because registering and firing key on the value,
 * an alias and its member reach the same handler list. The bus is created lazily, holds one
 * handler list per event and ignores duplicate handlers. Fire calls a copy of the list, and the
 * generic Fire converts its argument to int first.
 */
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// Every gameplay handler takes a single int, whatever the event.
    /// </summary>
    public delegate void GameEventHandler(int param);

    /// <summary>
    /// Gameplay events carried by GameEventManager with one int argument. Numbering starts at 100
    /// so the raw value 48 (cast in MarqueeData/MarqueePanel) stays an event of its own.
    /// </summary>
    public enum GameEvent
    {
        /// <summary>
        /// The following members count up by one in declaration order: ACTIVEBOSS is 101, ADHIDE
        /// 102, and so on.
        /// </summary>
        ApplicationPause = 100,
        ACTIVEBOSS, ADHIDE, ADSHOW, AD_REWARD_STATE_CHANGED, BoardState, BossAppear,
        BossHurt, CAR_COIN_ANIM_START, CHANGE_NORMAL_PANEL_LAYER, EXFIVESTEP_COUNT, Event_RecoverStarContinue, FreezePlayer,
        GAME_BgShow, GAME_RETRYPLAY, GAME_SKIPLEVEL, GAME_USINGARTICLEINGAME,
        GAME_WINPUZZLE, GE_UsingPropEnd, GameEvent_DisableTutorialCanUseProp, GameEvent_EnableUsePropCount, GameEvent_TryUnlockProp,
        Game_Add_Score, Game_SetCharacterAnim, Game_Show_JiangLi, Guidance_DecriseGoalLayer, Guidance_RaiseGoalLayer,
        GuideNext, HideButton, ITEM_PROP_COUNT_CHANGED, ItemStepYellowInit, LevelShakeCamera,
        MAINPANEL_SYNCDATA, MatchMade, NewStepPurpleInit, ON_CELL_TOUCHED, ON_COLLECT_ITEM,
        ON_DIS_FOOT_MOVING, ON_FIVE_LEFT_STEP, ON_LEVEL_REPLAY, ON_SCENE_CHANGE, ON_SCORE_CHANGED,
        ON_SPECIAL_HIT_START, ON_STEPS_NORMAL_SKILL, ON_SUB_STEP, ON_SUCCESSFULLY_CREATE_PROP, ON_UPDATE_GOAL, ON_UPDATE_SCORE,
        PLAY_AREA_CLICK, PLAY_EscPress, PLAY_StartShake, PROP_HAMMER_USE, PROP_NOTIFY,
        PROP_REFRESH_STATE, PROP_SELECT_PROP, PROP_TIP, PROP_TIP_END, PROP_UNSELECT_PROP, PROP_USE_END,
        RECV_PACK_MAIL_REFRESH, SET_PROP_SHAKE, SHOW_CAKE_STEP_ANIM,
        STARTSHAKE, STORY_TIMING_NET_CHANGE, Scene_WinMatch, ShowButton,
        TimeOut, Tutorial_HideLayer,
        UI_BLOCKCHANING_GUIDE_STATE, UI_BLOCKMERGE, UI_EnableIndicator, UI_Goal_HideLightImage,
        UI_Goal_ShowLightImage, UI_USINGPROPSINGAME, UNLOCK_PROP, UPDATE_LEVEL_INFO,
        UserInteraction,
        // The board fires these under one name and the panels listen under another.
        GAME_STARTLEVEL = GuideNext, PLAY_Refresh = GuideNext, UI_USESTEPPLAY = ON_SUB_STEP, UI_BLOCKCHANING_ADDGOAL = ON_UPDATE_GOAL,
        /// <summary>
        /// GAME_WinGame equals BoardState, so handlers registered under either name land in the
        /// same list.
        /// </summary>
        UI_BLOCKCHANING_UPADTESCORE = ON_SCORE_CHANGED, GAME_WinGame = BoardState, GAME_GAMEEND = ON_SCENE_CHANGE,
        REFRESH_PROPS_COUNT = ITEM_PROP_COUNT_CHANGED, SHOW_FIVE_STEP_ANIM = ON_STEPS_NORMAL_SKILL, Statistics_StartTutorial = MatchMade,
        /// <summary>
        /// Both names alias one member, so firing either one runs handlers registered under all
        /// three names.
        /// </summary>
        ON_LEVEL_RESET = AD_REWARD_STATE_CHANGED, UPDATE_ADBUBBLE_STATUS = AD_REWARD_STATE_CHANGED,
        UI_Add_Steps = ON_STEPS_NORMAL_SKILL, REFRESH_COUNT = ON_SUB_STEP, Game_DoMoveLeft = ON_FIVE_LEFT_STEP,
        MODIFY_HAT_VIEW = GuideNext, TMP_ITEM_UPDATE = PROP_REFRESH_STATE, SHOW_PROP_TIP = PROP_TIP, HIED_PROP_TIP = PROP_TIP_END,
        ShowGoalNew = CAR_COIN_ANIM_START, PURCHASE_PROPS_SUCCESSS_IN_GAME = ITEM_PROP_COUNT_CHANGED,
    }

    /// <summary>Other names used for GameEvent values.</summary>
    public static class GameEventDefine
    {
        public const GameEvent OnApplicationPause = GameEvent.ApplicationPause;
    }

    public static class EventConst
    {
        /// <summary>Back key during a level: the game play panel handles it.</summary>
        public const GameEvent ClickEscapeWhenGameplay = GameEvent.PLAY_EscPress;
    }

    /// <summary>The gameplay event bus: handlers registered per GameEvent, fired with an int.</summary>
    public class GameEventManager
    {
        /// <summary>
        /// Null until the first read of Instance; that read creates the instance, and later reads
        /// return it.
        /// </summary>
        private static GameEventManager instance;
        private readonly Dictionary<GameEvent, List<GameEventHandler>> table = new Dictionary<GameEvent, List<GameEventHandler>>();

        public static GameEventManager Instance
        {
            get
            {
                if (instance == null) instance = new GameEventManager();
                return instance;
            }
        }

        public void RegitsterEvent(GameEvent evt, GameEventHandler handler)
        {
            if (handler == null) return;
            List<GameEventHandler> list;
            if (!table.TryGetValue(evt, out list))
            {
                list = new List<GameEventHandler>();
                table.Add(evt, list);
            }
            // Delegate equality stops the same handler being added twice for an event.
            if (!list.Contains(handler)) list.Add(handler);
        }

        public void UnRegisterEvent(GameEvent evt, GameEventHandler handler)
        {
            List<GameEventHandler> list;
            // List.Remove takes out the first equal handler, which is the only one since
            // duplicates are never added.
            if (handler != null && table.TryGetValue(evt, out list)) list.Remove(handler);
        }

        public void Fire(GameEvent evt, int param = 0)
        {
            List<GameEventHandler> list;
            if (!table.TryGetValue(evt, out list) || list.Count == 0) return;
            // The loop runs over a copy made at the start. A handler removed during the fire still
            // gets this call if it was in the copy, and one added during the fire waits for the
            // next Fire.
            foreach (GameEventHandler handler in list.ToArray())
                handler(param);
        }

        public void Fire<T>(GameEvent evt, T param)
        {
            // Convert.ToInt32 maps an enum to its number and true to 1, rounds 2.5 to 2 and 3.5 to
            // 4, returns 0 for null and throws on overflow.
            Fire(evt, System.Convert.ToInt32(param));
        }
    }
}
