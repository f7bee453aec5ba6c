/*
 * Runs the in-game bottom bar: a row of five prop buttons, a settings overlay with a speed toggle,
 * three setting entries and an exit confirmation, and the fly-in effects that add extra moves.
 * OnInit finds child objects by path, wraps them in SettingItem and PropItem helpers, and
 * subscribes handlers to GameEventManager events. OnDestory unsubscribes the same handlers, so the
 * two lists must be kept in step. Most changes arrive as events carrying an int (a prop index, a
 * step count or a flag), while OnUpdate ticks the props once per second and drives a periodic
 * shake. The fifth prop slides in through a paused, reusable DOTween sequence that HideFiveStep
 * rebuilds and UpdateStep plays forward or backward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class GameBottomPanel : GameUIComponent
    {
        /// <summary>
        /// Root of the settings entries; it is shown and hidden together with bg.
        /// </summary>
        GameObject Items;
        Image setting;
        Image levelImageParent;
        /// <summary>
        /// Digit images that show the current level number. The ones digit is in slot 0, so four
        /// slots hold numbers up to four digits.
        /// </summary>
        Image[] settingLevels = new Image[4];

        Image bg;
        GameObject settingObj;
        public Transform container;

        /// <summary>
        /// True while the settings overlay is open. TrySHowOrHidenSetting flips it, and ShowExit
        /// and OnRealExit clear it.
        /// </summary>
        bool isShow = false;
        SettingItem[] settingItems = new SettingItem[3];

        /// <summary>
        /// Slots 0 to 3 are the regular prop row. Slot 4 is the five-step prop that sq scales in.
        /// </summary>
        PropItem[] props = new PropItem[5];
        /// <summary>
        /// Paused sequence with auto-kill turned off, built by MakeTween, so it can be played
        /// forward and backward many times.
        /// </summary>
        Sequence sq;

        /// <summary>
        /// Whether sq was last played forward. UpdateStep uses it so each crossing of the threshold
        /// plays the tween only once.
        /// </summary>
        bool showFive;
        GameExitPanel gameExitPanel;
        GameObject fx;
        GameObject fxEff;
        Vector3 fxSubScale;
        Transform fxSub;
        /// <summary>
        /// Anchored positions that HideFiveStep snaps props 0 to 3 back to. They are 140 units
        /// apart; sq packs them to 115 apart (45, 160, 275, 390) to make room for slot 4.
        /// </summary>
        Vector3 original1 = new Vector3(65, -50, 0);
        Vector3 original2 = new Vector3(205, -50, 0);
        Vector3 original3 = new Vector3(345, -50, 0);
        Vector3 original4 = new Vector3(485, -50, 0);
        int unlockIndex;
        GameObject propTip;
        /// <summary>
        /// Prop tip pop-up sequence. It is killed before a new one starts, so repeated tips restart
        /// from the beginning.
        /// </summary>
        Sequence m_Sequence;

        //按钮
        GameObject closeBtn;
        GameObject continuteBtn;


        //倍速
        Image _speedBtn;
        GameObject speed1;
        GameObject speed15;
        GameObject speed2;
        Text speedDes;
        /// <summary>
        /// Pending coroutine that hides the speed description. It is replaced on each speed change.
        /// </summary>
        CoroutineTask _task;
        //left5
        GameObject fiveStepEffectGo;
        Animator fiveStepEffectAnim;
        Image fiveStepIcon;

        GameObject cakeSendStepEffectGo;
        Animator cakeSendStepEffectAnim;
        Image cakeSendStepIcon;

        /// <summary>
        /// Seconds the step icon waits before flying. Both this and FLY_TIME are multiplied by
        /// GameSpeedManager.TimeScale where they are used.
        /// </summary>
        const float WAIT_TIME = 1f;
        const float FLY_TIME = 0.5f;
        PropItem unlockItem;
        /// <summary>
        /// While this sequence is playing, the settings toggle is refused; HidenAll completes it
        /// before hiding.
        /// </summary>
        Sequence _panelAnimation;
		//特殊的需要IAP改成AD，这个没有对应的代表IAP的按钮
        GameADRewardPanel adRewardPanel;
        protected override void OnInit()
        {
            base.OnInit();
            // Paths are relative to this component's object and must match the prefab hierarchy
            // exactly.
            settingObj = GetGameObjectByPath("settingPanel");
            setting = this.GetUIComponentByPath<Image>("settingPanel/setting");
            closeBtn = GetGameObjectByPath("settingPanel/items/closedBtn");
            continuteBtn = GetGameObjectByPath("settingPanel/items/continue");

            levelImageParent = this.GetUIComponentByPath<Image>("settingPanel/setting/guanParent");
            // The digit container takes no raycasts, so taps over the level number reach other
            // targets such as the setting image.
            levelImageParent.raycastTarget = false;
            for (int i = 0; i < 4; i++)
            {
                settingLevels[i] = this.GetUIComponentByPath<Image>(string.Format("settingPanel/setting/guanParent/{0}", i));
            }

            bg = this.GetUIComponentByPath<Image>("settingPanel/blackbg");

            //速度初始化
            _speedBtn = this.GetUIComponentByPath<Image>("settingPanel/items/Speed/togBg");
            speed1 = GetGameObjectByPath("settingPanel/items/Speed/togBg/speed1");
            speed15 = GetGameObjectByPath("settingPanel/items/Speed/togBg/speed15");
            speed2 = GetGameObjectByPath("settingPanel/items/Speed/togBg/speed2");
            speedDes = this.GetUIComponentByPath<Text>("settingPanel/items/Speed/des");
            // The setting icon, the close and continue buttons, and the black background all go to
            // the same toggle. Any of them closes an open overlay or opens a closed one.
            EventTriggerListener.BindClicked(setting.gameObject, OnSettingClicked);
            EventTriggerListener.BindClicked(closeBtn, OnSettingClicked);
            EventTriggerListener.BindClicked(continuteBtn, OnSettingClicked);
            EventTriggerListener.BindClicked(bg.gameObject, OnSettingClicked);
            Items = this.GetUIComponentByPath<Transform>("settingPanel/items").gameObject;
            for (int i = 0; i < 3; i++)
            {
                var item = settingItems[i] = new SettingItem();
                // Only the third entry (index 2) gets a callback, ShowExit; the other two get
                // null.
                item.Init(Items.transform.Find(string.Format("Setting{0}", i + 1)), i, i == 2 ? ShowExit : (Action)null);
            }

            container = this.GetUIComponentByPath<Transform>("Container");
            for (int i = 0; i < props.Length; i++)
            {
                var item = props[i] = new PropItem();
                // Button objects are named button1 to button5, but each PropItem is given its
                // 0-based index.
                item.Init(GetGameObjectByPath(string.Format("Container/button{0}", i + 1)).transform, i);
            }

            //一个点亮按钮的效果
            fx = GetGameObjectByPath("fx");
            fxEff = GetGameObjectByPath("fx/Particle System");
            float screenScale = ScreenPosManager.Instance.GetScreenScaleTow();
            // The particle scale is multiplied, not set, so it grows relative to its prefab scale
            // by the screen factor.
            fxEff.transform.localScale *= screenScale;
            fx.SetActive(false);

            gameExitPanel = this.Make<GameExitPanel>(GetGameObjectByPath("settingPanel/exit"));
            // OnRealExit runs when the player confirms the exit.
            gameExitPanel.Init(gameExitPanel.gameObject.transform, OnRealExit);

            propTip = GetGameObjectByPath("propTip");

            //left5
            fiveStepEffectGo = GetGameObjectByPath("stepParent/FiveStep");
            fiveStepEffectGo.SetActive(false);
            fiveStepIcon = fiveStepEffectGo.transform.Find("icon").GetComponent<Image>();
            fiveStepEffectAnim = this.GetUIComponentByPath<Animator>("stepParent/FiveStep");

            cakeSendStepEffectGo = GetGameObjectByPath("stepParent/cakeSendStep");
            cakeSendStepEffectGo.SetActive(false);
            cakeSendStepIcon = cakeSendStepEffectGo.transform.Find("icon").GetComponent<Image>();
            cakeSendStepEffectAnim = this.GetUIComponentByPath<Animator>("stepParent/cakeSendStep");

            //限时关卡特殊按钮的Panel
            //Reward/AdRewardsPart
            adRewardPanel = this.Make<GameADRewardPanel>(GetGameObjectByPath("AdRewardsPart"));

            // Each registration here has a matching UnRegisterEvent in OnDestory with the same
            // handler.
            GameEventManager.Instance.RegitsterEvent(GameEvent.ADSHOW, ShowButton);
            GameEventManager.Instance.RegitsterEvent(GameEvent.ADHIDE, HidenButton);
            GameEventManager.Instance.RegitsterEvent(GameEvent.REFRESH_PROPS_COUNT, RefreshCount);
            GameEventManager.Instance.RegitsterEvent(GameEvent.PURCHASE_PROPS_SUCCESSS_IN_GAME, PurchasePropsInGame);
            GameEventManager.Instance.RegitsterEvent(GameEvent.CHANGE_NORMAL_PANEL_LAYER, ResetSettingPanelLayer);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UNLOCK_PROP, UnLockProp);
            GameEventManager.Instance.RegitsterEvent(GameEvent.RECV_PACK_MAIL_REFRESH, EnablePropLayout);
            GameEventManager.Instance.RegitsterEvent(GameEvent.MODIFY_HAT_VIEW, OnRefreshButtomUI);
            GameEventManager.Instance.RegitsterEvent(GameEvent.SHOW_PROP_TIP, ShowPropTip);
            GameEventManager.Instance.RegitsterEvent(GameEvent.HIED_PROP_TIP, EndPropTip);
            GameEventManager.Instance.RegitsterEvent(GameEvent.SET_PROP_SHAKE, SetPropShake);
            GameEventManager.Instance.RegitsterEvent(GameEvent.REFRESH_COUNT, UpdateStep);
            GameEventManager.Instance.RegitsterEvent(GameEvent.SHOW_FIVE_STEP_ANIM, ShowFiveStepAnim);
            GameEventManager.Instance.RegitsterEvent(GameEvent.SHOW_CAKE_STEP_ANIM, ShowCakeSendStepAnim);
            GameEventManager.Instance.RegitsterEvent(GameEvent.ON_LEVEL_REPLAY, HideFiveStep);
            GameEventManager.Instance.RegitsterEvent(GameEvent.PROP_REFRESH_STATE, PropRefreshCount);
            GameEventManager.Instance.RegitsterEvent(GameEvent.AD_REWARD_STATE_CHANGED, OnADRewardShowOrHide);

            // This must come after the props are built: it snaps them to their start positions,
            // hides slot 4 and builds sq from their transforms.
            HideFiveStep(0);
            EventTriggerListener.BindClicked(_speedBtn.gameObject, OnSpeedClick);
            RefreshSpeedTxt(false);
        }

        //改变游戏速度，刷新速度描述
        private void RefreshSpeedTxt(bool isFist = false)
        {
            // Exact float comparisons work here because 1, 1.5 and 2 are exactly representable.
            // For example, 1.5 shows speed15 and formats the speed tip with 1.5.
            float curSpeed = GameSpeedManager.Instance.CurSpeedTxt;
            speed1.SetActive(curSpeed == 1);
            speed15.SetActive(curSpeed == 1.5f);
            speed2.SetActive(curSpeed == 2);

            if (curSpeed == 1)
            {
                speedDes.text = PackagedLanguage.SettingNormalSpeedTip_toString();
            }
            else
            {
                speedDes.text = string.Format(PackagedLanguage.SettingSpeedTip_toString(), curSpeed);
            }
            // Stopping the older coroutine keeps it from hiding the description early, partway
            // through the new two-second display.
            if (_task != null)
            {
                TaskManager.Instance.StopTask(_task);
                _task = null;
            }
            // With isFist true the description is hidden at once and no coroutine is started.
            if (!isFist)
            {
                _task = TaskManager.Instance.CreateTask(ShowSpeedTip());
            }
            else
            {
                speedDes.gameObject.SetActive(false);
            }
        }
        float speedShowTime = 2f;
        public IEnumerator ShowSpeedTip()
        {
            speedDes.gameObject.SetActive(true);
            yield return new WaitForSeconds(speedShowTime);
            speedDes.gameObject.SetActive(false);
            // Clearing the handle means RefreshSpeedTxt will not try to stop a coroutine that has
            // already finished.
            _task = null;
        }

        private void OnSpeedClick(GameObject go)
        {
            // The speed is changed first, so the refresh reads the new value.
            GameSpeedManager.Instance.ChangeSpeed();
            RefreshSpeedTxt();
        }



        /// <summary>
        /// Copies the world positions of the first four prop buttons into
        /// ScreenPosManager.gamePropPos, then lowers each target's local y by 100. Callers must run
        /// this after the props are built and laid out.
        /// </summary>
        public void InitPropPos()
        {
            //这里坐标放在循环前会报null
            for (int i = 0; i < 4; i++)
            {
                ScreenPosManager.Instance.gamePropPos[i].position = props[i].self.transform.position;
            }
            //剔除Hat道具，Y坐标额外偏移100
            for (int i = 0; i < 4; i++)
            {
                // This second pass works in local space, after the first pass has set the world
                // positions.
                var temp = ScreenPosManager.Instance.gamePropPos[i].localPosition;
                temp.y -= 100;
                ScreenPosManager.Instance.gamePropPos[i].localPosition = temp;
            }
        }

        bool settingCanClicked = true;
        bool initAnim = false;

        /// <summary>
        /// Escape is handled in priority order: the prop manager, then the exit panel, then the
        /// settings toggle. It returns true once something consumes the key. This path skips
        /// settingCanClicked, so Escape can open the settings when nothing else handles it.
        /// </summary>
        public bool OnEscPress()
        {
            if (PropManager.Instance.OnEscPress())
            {
                return true;
            }
            if (gameExitPanel.OnEscPress())
            {
                return true;
            }
            if (TrySHowOrHidenSetting())
            {
                return true;
            }
            return false;
        }

        private void PurchasePropsInGame(int index)
        {
            // Index is 1-based for purchase, refresh-count, show and hide events. UnLockProp
            // and GetPropTrans take a 0-based index.
            var item = props[index - 1];
            item.RefreshCount();
            // The 1-based index is passed on to OnProClick unchanged.
            PropManager.Instance.OnProClick(index);
        }

        /// <summary>
        /// Takes a 1-based index, so index 2 means props[1]. It moves the whole panel to the BG
        /// layer at sibling index 1 and re-parents the highlight effect onto the button, centred on
        /// it.
        /// </summary>
        private void ShowButton(int index)
        {
            var item = props[index - 1];
            // A button that is already shown returns early, so the layer and effect are not moved
            // twice.
            if (item.isShow) return;
            fx.SetActive(true);
            LayerManager.Instance.ChangeLayer(gameObject.transform, GameLayer.BG);
            gameObject.transform.SetSiblingIndex(1);
            item.ShowButton();
            fx.transform.parent = item.self.transform;
            fx.transform.localPosition = Vector3.zero;
        }

        private void RefreshCount(int index)
        {
            var item = props[index - 1];
            item.RefreshCount();
        }

        private void UnLockProp(int index)
        {
            // The index is used directly as a 0-based slot, and both the index and the item are
            // remembered.
            unlockIndex = index;
            unlockItem = props[index];
            unlockItem.UnLock(null);
        }

        private void EnablePropLayout(int param)
        {

        }

        private void HidenButton(int index)
        {
            // Only indexes 1 to 4 are accepted, so the fifth prop is never handled here.
            if (index < 1 || index > 4) return;
            var item = props[index - 1];
            if (!item.isShow) return;
            fx.SetActive(false);
            LayerManager.Instance.ChangeLayer(gameObject.transform, GameLayer.UI);
            item.HidenButton();
            // The effect goes back under the panel root. Its local position is reset the next time
            // ShowButton places it.
            fx.transform.parent = gameObject.transform;
        }

        private void ShowExit()
        {
            // Hides the overlay parts directly and clears isShow, so the next settings click opens
            // the overlay again instead of closing it.
            bg.gameObject.SetActive(false);
            Items.SetActive(false);
            isShow = false;
            gameExitPanel.Show();
        }

        private void OnRealExit()
        {
            isShow = false;
            // Confirming the exit ends the level through ShowFail(true).
            LevelManager.Instance.ShowFail(true);
        }

        public void HidenAll()
        {
            if (isShow)
            {
                // Kill(true) completes the panel animation before it is killed, so its final state
                // is applied before hiding.
                if (_panelAnimation != null)
                {
                    _panelAnimation.Kill(true);
                }
                Items.SetActive(false);
                bg.gameObject.SetActive(false);
                // The settings object is put back under the panel, since other handlers may have
                // re-parented it.
                settingObj.transform.SetParent(gameObject.transform);
            }
            gameObject.SetActive(false);
        }

        public void SetSettingCanClicked(bool value)
        {
            // This gates the click path only. OnEscPress calls the toggle directly.
            settingCanClicked = value;
        }

        void OnSettingClicked(GameObject go)
        {
            if (!settingCanClicked) return;
            TrySHowOrHidenSetting();
        }

        bool TrySHowOrHidenSetting()
        {
            // The toggle is refused while falls animate, while the panel animation plays, after
            // the game ends, or outside the run state. It returns false in these cases so Escape
            // handling can fall through.
            if (FallManager.Instance.AreThereActiveAnimations())
            {
                return false;
            }
            if (_panelAnimation != null && _panelAnimation.IsPlaying())
            {
                return false;
            }
            if (LevelManager.Instance.gameEnd || !LevelManager.Instance.InRunState())
            {
                return false;
            }

            isShow = !isShow;
            // The click sound plays only when the toggle actually happens.
            SoundManager.Instance.PlayAudioAccos(SoundType.Play_Click);
            if (isShow)
            {
                ShowPanel();
            }
            else
            {
                HidenPanel();
            }
            return true;
        }

        private void ShowPanel()
        {
            // The settings object is raised to layer UI2 before the background and entries become
            // visible.
            LayerManager.Instance.ChangeLayer(settingObj.transform, GameLayer.UI2);
            bg.gameObject.SetActive(true);
            Items.SetActive(true);

        }

        /// <summary>
        /// Pushes the object left by d times 80 units, then joins a tween that brings it back to
        /// its original x in 0.3 + 0.15d seconds. For example, d = 2 starts 160 units left and
        /// takes 0.6 s.
        /// </summary>
        void MoveRight(Sequence anim, GameObject o, float d)
        {
            var pos = o.transform.localPosition;
            float target = pos.x;
            pos.x -= d * 80;
            o.transform.localPosition = pos;
            anim.Join(o.transform.DOLocalMoveX(target, 0.3f + 0.15f * d));

        }

        private void HidenPanel()
        {
            // Only hides the parts; the layer set in ShowPanel is not restored here.
            Items.SetActive(false);
            bg.gameObject.SetActive(false);
        }

        public void OnDestory()
        {
            HidenAll();
            // Kill(false) stops sq where it is, without jumping to its end.
            sq.Kill(false);

            GameEventManager.Instance.UnRegisterEvent(GameEvent.ADSHOW, ShowButton);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.ADHIDE, HidenButton);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.REFRESH_PROPS_COUNT, RefreshCount);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.PURCHASE_PROPS_SUCCESSS_IN_GAME, PurchasePropsInGame);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.CHANGE_NORMAL_PANEL_LAYER, ResetSettingPanelLayer);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UNLOCK_PROP, UnLockProp);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.RECV_PACK_MAIL_REFRESH, EnablePropLayout);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.MODIFY_HAT_VIEW, OnRefreshButtomUI);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.SHOW_PROP_TIP, ShowPropTip);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.HIED_PROP_TIP, EndPropTip);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.SET_PROP_SHAKE, SetPropShake);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.REFRESH_COUNT, UpdateStep);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.SHOW_FIVE_STEP_ANIM, ShowFiveStepAnim);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.SHOW_CAKE_STEP_ANIM, ShowCakeSendStepAnim);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.ON_LEVEL_REPLAY, HideFiveStep);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.PROP_REFRESH_STATE, PropRefreshCount);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.AD_REWARD_STATE_CHANGED, OnADRewardShowOrHide);
        }

        //因为道具提示改为了Panel的形式，保留当前逻辑
        private void ShowPropTip(int param)
        {
            propTip.SetActive(true);
            propTip.transform.localScale = Vector3.one * 0.1f;
            if (m_Sequence != null)
            {
                m_Sequence.Kill(false);
            }
            m_Sequence = DOTween.Sequence();
            m_Sequence.Insert(0, propTip.transform.DOScale(1, 0.2f).SetEase(Ease.OutSine));
            m_Sequence.Insert(3f, propTip.transform.DOScale(0f, 0.2f).SetEase(Ease.OutSine));
            m_Sequence.OnComplete(() => { propTip.SetActive(false); });
        }

        private void EndPropTip(int param)
        {
            propTip.SetActive(false);
        }

        /// <summary>
        /// propShake turns periodic shaking on, and pauseShake holds it without losing the timer.
        /// </summary>
        bool propShake = false;
        bool pauseShake = false;
        float shakeTime = 0;

        int shakeIndex = 0;

        float shakeDuration = 2f;
        private void SetPropShake(int param)
        {
            // A value of 1 pauses the shake; any other value resumes it.
            pauseShake = param == 1;
        }

        private void StartShake()
        {
            propShake = true;
            shakeIndex = 0;
            // shakeTime starts at the full duration, so the first UpdateShake call shakes at once.
            shakeTime = shakeDuration;
            pauseShake = false;
        }

        private void UpdateShake(float delta)
        {
            if (pauseShake) return;
            if (!propShake) return;
            // Time builds up until it reaches shakeDuration, then all five props shake and the
            // count restarts. With a duration of 2, the props shake every 2 s.
            shakeTime += delta;
            if (shakeTime >= shakeDuration)
            {
                for (int i = 0; i < 5; i++)
                {
                    ShadePropItem(i);
                }
                shakeTime = 0;
            }
        }

        private void ShadePropItem(int _index)
        {
            props[_index].Shake();
        }

        private void ResetSettingPanelLayer(int tempParam)
        {
            //这个底栏特殊需要特殊设计一下Prop提示的遮罩
            settingObj.transform.SetParent(gameObject.transform);
        }

        public Transform GetPropTrans(int index)
        {
            // The index is 0-based, unlike the event handlers that take 1-based indexes.
            return props[index].self;
        }

        public void OnRefreshButtomUI(int tempParam)
        {
            // Each prop re-reads its state before the level digits are redrawn.
            for (int i = 0; i < props.Length; i++)
            {
                props[i].RefreshState();
            }
            // For ChineseValentine levels the digit images are left as they were.
            if (LevelManager.Instance.LevelEnterType == LevelEnterType.ChineseValentine)
            {
                int num = LevelManager.Instance.CurLevel % 20;
            }
            else
            {
                //关卡数以反方向设置
                string curLevel = LevelManager.Instance.CurLevel.ToString();
                char[] array = curLevel.ToCharArray();
                // The digits are reversed so slot 0 holds the ones digit. For example, level 123
                // becomes '3','2','1': slot 0 shows game_txt_03, slot 2 shows game_txt_01, and
                // slot 3 is disabled.
                Array.Reverse(array);
                for (int i = 0; i < array.Length; i++)
                {
                    settingLevels[i].enabled = true;
                    UITool.ChangeImage(settingLevels[i], string.Format("game_txt_0{0}", array[i]));
                }
                for (int i = array.Length; i < 4; i++)
                {
                    settingLevels[i].enabled = false;
                }
            }
            // A UI refresh stops any shaking and clears the pause.
            propShake = false;
            pauseShake = false;
        }

        /// <summary>
        /// The timer starts at 1, so the first OnUpdate runs the one-second tick at once.
        /// </summary>
        float timer = 1f;
        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);

            timer += delta;
            if (timer >= 1f)
            {
                for (int i = 0; i < props.Length; i++)
                {
                    props[i].OnOneSecondUpdate();
                }
                // The timer resets to zero rather than subtracting one second, so any leftover
                // fraction is dropped.
                timer = 0;
            }
            UpdateShake(delta);
        }

        private void UpdateStep(int param)
        {
            // Counts both the normal and the time-limited five-step items in the bag.
            int count = RealBagUtil.GetItemCount(EItemType.FiveStep) + RealBagUtil.GetLimitItemCount(EItemType.FiveStep);
            // The prop appears only when 5 or fewer moves remain and at least one item is owned.
            // For example, moveLeft going from 6 to 5 with count 1 plays sq forward once; when
            // count later hits 0, it plays backward.
            bool enable = LevelManager.Instance.moveLeft <= 5 && count > 0;
            if (enable)
            {
                // canUse is only set here, never cleared on the hide path.
                props[4].canUse = true;
                if (!showFive)
                {
                    sq.PlayForward();
                }
            }
            else
            {
                if (showFive)
                {
                    sq.PlayBackwards();
                }
            }
            showFive = enable;
        }

        void MakeTween()
        {
            if (sq != null)
            {
                sq.Kill(false);
            }
            // Durations are scaled by TimeScale when the tween is built, so HideFiveStep must
            // rebuild it to pick up a new speed.
            float time = 0.3f * GameSpeedManager.Instance.TimeScale;
            sq = DOTween.Sequence();
            // The sequence is paused and kept alive so UpdateStep can drive it both ways.
            sq.Pause();
            sq.SetAutoKill(false);
            sq.Insert(0, props[0].self.DOAnchorPosX(45f, time).SetEase(Ease.OutBack));
            sq.Insert(0, props[1].self.DOAnchorPosX(160f, time).SetEase(Ease.OutBack));
            sq.Insert(0, props[2].self.DOAnchorPosX(275f, time).SetEase(Ease.OutBack));
            sq.Insert(0, props[3].self.DOAnchorPosX(390f, time).SetEase(Ease.OutBack));

            // Slot 4 starts scaling after 0.25 s, reaching 0.9 over 0.65 s (times TimeScale), so
            // at TimeScale 1 the whole sequence lasts 0.9 s.
            sq.Insert(0.25f * GameSpeedManager.Instance.TimeScale, props[4].self.DOScale(0.9f, 0.65f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutElastic));
        }

        private void HideFiveStep(int param)
        {
            // Pausing first keeps the old sequence from moving the props while they are snapped
            // back to their start positions.
            sq.Pause();
            props[0].self.anchoredPosition = original1;
            props[1].self.anchoredPosition = original2;
            props[2].self.anchoredPosition = original3;
            props[3].self.anchoredPosition = original4;
            // Slot 4 is hidden by scaling it to zero, which is the start state sq expects.
            props[4].self.transform.localScale = Vector2.zero;
            showFive = false;
            MakeTween();
        }

        private void ShowFiveStepAnim(int param)
        {
            // IncreaseBlock here and DecreaseBlock in the last callback bracket the whole effect;
            // the two must stay paired.
            LevelManager.Instance.IncreaseBlock();
            fiveStepEffectGo.gameObject.transform.localPosition = Vector3.zero;
            fiveStepEffectGo.gameObject.transform.localScale = Vector3.one;
            fiveStepEffectGo.gameObject.SetActive(true);
            fiveStepEffectAnim.enabled = true;
            // The animator uses CurSpeed, while the timeline below is scaled by TimeScale.
            fiveStepEffectAnim.speed = GameSpeedManager.Instance.CurSpeed;
            // param is the number of moves granted. Only 1, 2, 3 and 5 change the icon; any other
            // value keeps the previous sprite.
            switch (param)
            {
                case 1:
                    UITool.ChangeImage(fiveStepIcon, "p_one.png");
                    break;
                case 2:
                    UITool.ChangeImage(fiveStepIcon, "p_two.png");
                    break;
                case 3:
                    UITool.ChangeImage(fiveStepIcon, "p_three.png");
                    break;
                case 5:
                    UITool.ChangeImage(fiveStepIcon, "p_five.png");
                    break;
                default:
                    break;
            }
            fiveStepIcon.SetNativeSize();
            // Timeline: wait WAIT_TIME, freeze the animator, fly to movePos while shrinking over
            // FLY_TIME, then after another FLY_TIME add the moves. At TimeScale 1 this is 1 s +
            // 0.5 s.
            Sequence s = DOTween.Sequence();
            s.AppendInterval(WAIT_TIME * GameSpeedManager.Instance.TimeScale);
            s.AppendCallback(() =>
            {
                fiveStepEffectAnim.enabled = false;
            });
            s.AppendCallback(() =>
            {
                fiveStepEffectGo.transform.DOMoveX(ScreenPosManager.Instance.movePos.position.x, FLY_TIME * GameSpeedManager.Instance.TimeScale);
                fiveStepEffectGo.transform.DOMoveY(ScreenPosManager.Instance.movePos.position.y, FLY_TIME * GameSpeedManager.Instance.TimeScale);
                fiveStepEffectGo.transform.DOScale(Vector2.zero, FLY_TIME * GameSpeedManager.Instance.TimeScale);

            });
            s.AppendInterval(FLY_TIME * GameSpeedManager.Instance.TimeScale);
            s.AppendCallback(() =>
            {
                LevelManager.Instance.moveLeft += param;
                // Firing REFRESH_COUNT runs UpdateStep again with the new move count.
                GameEventManager.Instance.Fire(GameEvent.REFRESH_COUNT, 0);
                fiveStepEffectGo.gameObject.SetActive(false);
                //特效播完才能播兔子昏倒动画
                LevelManager.Instance.DecreaseBlock();
            });
        }

        private void ShowCakeSendStepAnim(int param)
        {
            // Follows the same timeline and block pairing as ShowFiveStepAnim. Here param picks
            // the cake_tower icon and is also the number of moves added.
            LevelManager.Instance.IncreaseBlock();
            cakeSendStepEffectGo.gameObject.transform.localPosition = Vector3.zero;
            cakeSendStepEffectGo.gameObject.transform.localScale = Vector3.one;
            cakeSendStepEffectGo.gameObject.SetActive(true);
            cakeSendStepEffectAnim.enabled = true;
            cakeSendStepEffectAnim.speed = GameSpeedManager.Instance.CurSpeed;
            UITool.ChangeImage(cakeSendStepIcon, string.Format("cake_tower_{0}", param));
            cakeSendStepIcon.SetNativeSize();
            Sequence s = DOTween.Sequence();
            s.AppendInterval(WAIT_TIME * GameSpeedManager.Instance.TimeScale);
            s.AppendCallback(() =>
            {
                cakeSendStepEffectAnim.enabled = false;
            });
            s.AppendCallback(() =>
            {
                cakeSendStepEffectGo.transform.DOMoveX(ScreenPosManager.Instance.movePos.position.x, FLY_TIME * GameSpeedManager.Instance.TimeScale);
                cakeSendStepEffectGo.transform.DOMoveY(ScreenPosManager.Instance.movePos.position.y, FLY_TIME * GameSpeedManager.Instance.TimeScale);
                cakeSendStepEffectGo.transform.DOScale(Vector2.zero, FLY_TIME * GameSpeedManager.Instance.TimeScale);

            });
            s.AppendInterval(FLY_TIME * GameSpeedManager.Instance.TimeScale);
            s.AppendCallback(() =>
            {
                LevelManager.Instance.moveLeft += param;
                GameEventManager.Instance.Fire(GameEvent.REFRESH_COUNT, 0);
                cakeSendStepEffectGo.gameObject.SetActive(false);
                //特效播完才能播兔子昏倒动画
                LevelManager.Instance.DecreaseBlock();
            });
        }

        private void PropRefreshCount(int index)
        {
            // The index is 1-based, so index 1 refreshes props[0].
            props[index - 1].RefreshCount();
        }
		//不同的关卡，按钮排列会有影响，为了兼容已有的代码，把之前的容器和道具都分开时候一层Parent，现在有的关卡宽度改了，以前的都没动
        private void OnADRewardShowOrHide(int param)
        {
            RectTransform rt = container.GetComponent<RectTransform>();
            // The ad panel shows only for param 0 when the reward dictionary is not empty. The
            // prop container then shifts 75 units right to make room; otherwise it sits at x 0. In
            // both cases y stays 70.
            if (param == 0 && LevelManager.Instance.GetAdPlayRewardDic().Count > 0)
            {
                adRewardPanel.gameObject.SetActive(true);
                adRewardPanel.Refresh();
                rt.anchoredPosition = new Vector3(75, 70, 0);
            }
            else
            {
                adRewardPanel.gameObject.SetActive(false);
                rt.anchoredPosition = new Vector3(0, 70, 0);
            }

        }
    }
}
