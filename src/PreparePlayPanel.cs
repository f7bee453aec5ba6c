/*
 * Shows the popup panel opened before a level starts, and runs the flow that takes the player into
 * that level. OnInit builds the layout, binds the buttons and registers two client events;
 * OnDestroy removes those events again. Each OnShow redraws the goals, prepare items, level
 * digits, stars, difficulty styling and activity parts, or shows a Valentine stage layout when the
 * LevelManager enter type asks for it. A play click checks lives and the maximum level, then
 * EnterState plays the heart animation and throws the selected items into the game. waitHeartAnim
 * waits for that animation before it starts loading. The robot event skips the checks and enters
 * directly, and the static pel carries the Valentine stage data from OnShow until loading begins.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

namespace IxroLia
{
    public class PreparePlayPanel : BaseUIPanel
    {
        private GameObject starEffect;
        /// <summary>
        /// One image for each of the three star slots, found at bg0/bg/star0 to star2.
        /// </summary>
        private Image[] starImgs;

        // 可点击的最大关卡数量
        private const int MAX_LEVEL_COUNT = 4;

        // 活动界面的星星个数
        private const int MAX_STAR_COUNT = 3;

        // 关卡目标模块部分
        private PrepareGoal goals;

        // 体力动画
        private GameObject heartAnimGo;
        /// <summary>
        /// Particle effect switched on and off with heartAnimGo by EnterState.
        /// </summary>
        private GameObject heartEffGo;

        private Image playImg;
        private Image heartBg;
        private Text heartCount;
		/// <summary>
		/// Shown in place of heartCount while the unlimited-life buff is active and the network is
		/// reachable.
		/// </summary>
		private Image heartBuff;

        /// <summary>
        /// Hint object that is shown only when the player's Level item count is 5 or 6.
        /// </summary>
        private GameObject fingureGo;
        /// <summary>
        /// Switched on during the tutorial delay and by EnterState(true).
        /// </summary>
        private GameObject blockImgGo;

        private RectTransform playBtnRect;

        private const float PLAY_TIME = 0.5f;

        // 体力动画时长
        const float HEART_ANIM_TIME = 1.833f;

        private GameObject titleBgGo;
        private GameObject cakeTowerGo;


        private CakeTowerCommonPart cakeTowerPart;
        private GameObject fruitPartyGo;
        private FruitPartyCommonPart fruitPartyPart;

        private GameObject yellowStarTutorialGo;
        private Image panelBg;
        private Image[] levelImgs;
        private Image levelDes0Image;
        private Image levelDes1Image;
        private Image normalClosedBtn;
        private GameObject diffGo;
        private GameObject bossGo;
        /// <summary>
        /// Endless scale loop made by DoPlayBtnAnim and killed when play is clicked.
        /// </summary>
        private Tween btnPingPongTween;

        public PreparePlayPanel()
        {
        }

        /// <summary>
        /// Callback set from outside with SetAction, run once in OnHide and then cleared.
        /// </summary>
        Action catchCloseAction;
        protected override void OnInit()
        {
            InitLayout();

            // Made after InitLayout and redrawn on each OnShow.
            goals = Make<PrepareGoal>("bg0/targetBg");
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout()
        {
            titleBgGo = GetGameObjectByPath("bg0");

            normalClosedBtn = GetUIComponentByPath<Image>("bg0/normalClosedBtn");

            levelDes0Image = GetUIComponentByPath<Image>("bg0/levelBg/di");
            levelDes1Image = GetUIComponentByPath<Image>("bg0/levelBg/guan");
            // Slots are in left-to-right order; RefreshLevelText fills them from the right.
            levelImgs = new Image[MAX_LEVEL_COUNT];
            for (int i = 0; i < MAX_LEVEL_COUNT; i++)
            {
                levelImgs[i] = GetUIComponentByPath<Image>("bg0/levelBg/num" + (i + 1));
            }

            starEffect = GetGameObjectByPath("bg0/bg_effect");
            starImgs = new Image[MAX_STAR_COUNT];
            for (int i = 0; i < starImgs.Length; i++)
            {
                starImgs[i] = GetUIComponentByPath<Image>("bg0/bg/star" + i);
            }

            diffGo = GetGameObjectByPath("bg0/diff");
            bossGo = GetGameObjectByPath("bg0/boss");

            playImg = GetUIComponentByPath<Image>("playBtnEffect/playBtn");
            heartBg = GetUIComponentByPath<Image>("playBtnEffect/playBtn/HeartG");
            heartCount = GetUIComponentByPath<Text>("playBtnEffect/playBtn/HeartG/count");
            heartBuff = GetUIComponentByPath<Image>("playBtnEffect/playBtn/HeartG/HeartBuff");

            fingureGo = GetGameObjectByPath("playBtnEffect/playBtn/fingureGo");
            blockImgGo = GetGameObjectByPath("blockImg");

            playBtnRect = GetUIComponentByPath<RectTransform>("playBtnEffect");

            heartAnimGo = GetGameObjectByPath("playBtnEffect/playBtn/HeartG/Fx/heartG");
            heartAnimGo.SetActive(false);

            heartEffGo = GetGameObjectByPath("playBtnEffect/playBtn/HeartG/Particle System");
            heartEffGo.SetActive(false);

            // Both click bindings are made once, so showing the panel again does not bind them
            // twice.
            EventTriggerListener.BindClicked(normalClosedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(playImg.gameObject, OnPlayBtnClicked);

            cakeTowerGo = GetGameObjectByPath("CakeTowerCommonPart");
            // The activity parts start hidden, and each OnShow decides whether to show them.
            cakeTowerGo.SetActive(false);
            cakeTowerPart = Make<CakeTowerCommonPart>(cakeTowerGo);

            fruitPartyGo = GetGameObjectByPath("FruitPartyCommonPart");
            fruitPartyGo.SetActive(false);
            fruitPartyPart = Make<FruitPartyCommonPart>(fruitPartyGo);

            yellowStarTutorialGo = GetGameObjectByPath("yellowStarTutorialGo");
            yellowStarTutorialGo.SetActive(false);

            panelBg = GetUIComponentByPath<Image>("bg0/bg/bg0");

            normalStar = GetGameObjectByPath("bg0/bg");
            chineseStage = GetUIComponentByPath<Image>("bg0/Valentine/titleBg/num");

            prepareItems = new List<PrepareItem>();
            // Items 1 to 4 fill list indexes 0 to 3, and the SetItemType calls below depend on
            // that order.
            for (int i = 1; i < 5; i++)
            {
                prepareItems.Add(Make<PrepareItem>("bg0/bgMiddle/Item" + i));
            }
            prepareItems[0].SetItemType(EItemType.Rocket);
            prepareItems[1].SetItemType(EItemType.Bomb);
            prepareItems[2].SetItemType(EItemType.DiscoBall);
            prepareItems[3].SetItemType(EItemType.BeforePlayThreeStep);
            // These two handlers must match the RemoveClientHandler calls in OnDestroy, or a
            // destroyed panel would still receive the events.
            Singleton.Instance.AddClientHandler(UIEventDefine.ActivityEnterGame, ResponseLevelBtnClicked);
            Singleton.Instance.AddClientHandler<EItemType>(UIEventDefine.PurchaseProps, OnPurchasePropsEvent);
        }

        private void RefreshLevelText()
        {
            int levelCount = Bag.Inst.GetItemCount(EItemType.Level);
            // The pulse starts only once the Level item count is above 4; for lower counts
            // playImg's scale is set back to one.
            if (levelCount > MAX_LEVEL_COUNT)
            {
                DoPlayBtnAnim();
            }
            else
            {
                playImg.rectTransform.localScale = Vector3.one;
            }

            /// ---- BEG   显示关卡文本
            /// 
            var curLevel = LevelManager.Instance.CurLevel;
            var numStr = StrTools.GetNumStr(curLevel);
            // Walks the slots from the right and takes one digit from the level each step; with
            // level 123 and a three-character numStr, slots 3, 2 and 1 get 3, 2 and 1, and slot 0
            // is hidden.
            for (int i = MAX_LEVEL_COUNT - 1; i >= 0; i--)
            {
                if (i >= (MAX_LEVEL_COUNT - numStr.Length))
                {
                    var digen = curLevel % 10;
                    curLevel = curLevel / 10;

                    string tempChar = "";
                    tempChar = string.Format("lever_txt_{0}",digen);
                    UITool.ChangeImage(levelImgs[i],tempChar);

                    UITool.SetGoActive(true, levelImgs[i].gameObject);


                }
                else
                {
                    UITool.SetGoActive(false, levelImgs[i].gameObject);
                }
            }

            /// ---- END  
            /// 
            titleBgGo.SetActive(true);

        }

        #region anim

        private void DoPlayBtnAnim()
        {
            playBtnRect.localScale = Vector2.one;
            // Kills any running tween first, so showing the panel again does not stack a second
            // pulse on the button.
            playBtnRect.DOKill();
            // Loops forever (-1) in Yoyo mode, going from scale 1 to 1.03 over one second and
            // back.
            btnPingPongTween = playBtnRect.DOScale(1.03f, 1f).SetLoops(-1, LoopType.Yoyo);
        }

        private void EnableButtonScale(bool value)
        {
            var scale = playImg.GetComponent<UIButtonScale>();
            scale.enabled = value;
        }
        #endregion

        /// <summary>
        /// Set the diff or boss level.
        /// </summary>
        private void SetDiffOrBossLevel()
        {
            // Index 0 marks a difficult level and index 1 a boss level; either one switches the
            // button, heart and count colour to the special style.
            bool[] isDiffOrBossLevel = LevelManager.GetJudgeDiffAndBoss();
            UITool.SetGoActive(isDiffOrBossLevel[0], diffGo);
            UITool.SetGoActive(isDiffOrBossLevel[1], bossGo);

            var isDiffOrBoss = isDiffOrBossLevel[0] || isDiffOrBossLevel[1];

            string btnPath = isDiffOrBoss ? "base_btn_zz00" : "base_btn_lv00";

            UITool.ChangeImage(playImg,btnPath);


            string heartImage = isDiffOrBoss ? "lever_btn_zixin" : "lever_btn_xin";
            UITool.ChangeImage(heartBg, heartImage);

            heartCount.color = isDiffOrBoss ? new Color32(222, 76, 141, 255) : new Color32(61, 204, 145, 255);
        }

        /// <summary>
        /// Refreshs the stars.
        /// </summary>
        private void RefreshStars()
        {
            
            int level = LevelManager.Instance.CurLevel;
            // A null result counts as zero stars, so all three slots get grey images and the
            // effect is hidden.
            ClientLevelInfo starInfo = DBStageStar.Inst.GetClientLevelInfo(level);

            // 当前关卡有星且大于0
            starEffect.SetActive(starInfo != null && starInfo.Amount != 0);

            int count = starInfo == null ? 0 : starInfo.Amount;
            // Lit slots use the numbered star image and the rest the _grey variant; with Amount 2,
            // star0 and star1 are lit and star2 is grey.
            for (int i = 0; i < starImgs.Length; i++)
            {
                if (i < count)
                {
                    UITool.ChangeImage(starImgs[i],string.Format("Lever_di_xing{0}",(i+1))); 
                }
                else
                {
                    UITool.ChangeImage(starImgs[i], string.Format("Lever_di_xing{0}_grey", (i + 1)));                
                }
            }
        }

        /// <summary>
        /// Checks the show fingure.
        /// </summary>
        private void CheckShowFingure()
        {
            // Reads the Level count through DBCache.Inst.bag, where the rest of the panel uses
            // Bag.Inst.
            int level = DBCache.Inst.bag.GetItemCount(EItemType.Level);
            bool isOpenTutoria = (level >= 5 && level <= 6);
            UITool.SetGoActive(isOpenTutoria, fingureGo);
        }

        private void HideFingure()
        {
            UITool.SetGoActive(false, fingureGo);
        }

        protected override void OnShow(object param = null)
        {
            var levelCount = Bag.Inst.GetItemCount(EItemType.Level);
            // Clears the base panel's canClickedBlack flag for players with a Level item count of
            // 4 or less.
            if (levelCount <= 4) { 
                canClickedBlack = false;          
            }

            goals.RefreshGoals();
            // LevelManager's prepare list is emptied before the item views are redrawn and before
            // the Fruit Party items are added in waitHeartAnim.
            LevelManager.Instance.ClearPrepareItems();

            RefreshItems();

            if (LevelManager.Instance.LevelEnterType == LevelEnterType.ChineseValentine)
            {
                // In Valentine mode param must be a PrepareEnterLevel; any other type throws on
                // the cast, and null fails inside ShowChineseValentineStage.
                PrepareEnterLevel pel = (PrepareEnterLevel)param;

                // Kept in the static field until waitHeartAnim clears it when loading begins.
                PreparePlayPanel.pel = pel;

                HideRefreshingSummerAbout();
                SetDiffOrBossLevel();

                ShowChineseValentineStage(pel);
            }
            else
            {
                if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.PrepareBtn))
                {
                    TaskManager.Instance.CreateTask(ExcuteTutorialPlayBtn());
                }

                CheckShowFingure();
                ShowRefreshingSummerAbout();
                RefreshLevelText();
                SetDiffOrBossLevel();
                RefreshStars();
                ShowCakeTowerPart();
                ShowFruitPartyPart();

                // param is unboxed as EEnterPreparePanelType, so in this path it must be null or
                // that enum; only XFun shows the tip, which OnFrameUpdate hides after five
                // seconds.
                yellowStarTutorialGo.SetActive(param != null && (EEnterPreparePanelType)param == EEnterPreparePanelType.XFun);
            }

            // The buff heart replaces the life count only when the buff finish time is positive
            // and the network is reachable.
            var limitTime = (BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited) > 0 && NetworkState.IsNetReachable());
            heartBuff.gameObject.SetActive(limitTime);
            heartCount.gameObject.SetActive(!limitTime);
            if (limitTime)
            {
                bool[] isDiffOrBossLevel = LevelManager.GetJudgeDiffAndBoss();
                var isDiffOrBoss = isDiffOrBossLevel[0] || isDiffOrBossLevel[1];

                // Uses the same difficult-or-boss test as SetDiffOrBossLevel, so the buff heart
                // matches the button style.
                string heartImage = isDiffOrBoss ? "lever_btn_zixin_wx" : "lever_btn_xin_wx";

                UITool.ChangeImage(heartBuff,heartImage);

            }
        }

        List<PrepareItem> prepareItems;
        /// <summary>
        /// With None, each item gets OnShow(true); with a purchased type, each gets OnShow(false)
        /// and the item of that type is selected again.
        /// </summary>
        private void RefreshItems(EItemType selected = EItemType.None)
        {
            foreach (PrepareItem item in prepareItems)
            {
                item.OnShow(selected == EItemType.None);
    
                if (item.m_ItemType == selected)
                {
                    item.OnSelectClick();
                }
            }
        }

        /// <summary>
        /// Copied from the Valentine stage data in ShowChineseValentineStage.
        /// </summary>
        int enterLevel = 0;

        public static PrepareEnterLevel pel;

        private void ShowChineseValentineStage(PrepareEnterLevel pel)
        {
            enterLevel = pel.m_Level;

            // The image name is built from the stage index; index 2 gives Lever_bt_txt_2-1.
            UITool.ChangeImage(chineseStage, "Lever_bt_txt_" + pel.m_Index + "-1");
            normalClosedBtn.gameObject.SetActive(false);
            titleBgGo.SetActive(false);
            // The star effect is forced on for the Valentine stage, whatever stars the level has.
            starEffect.SetActive(true);
        }

        private void ShowCakeTowerPart()
        {

            CakeTowerActData cakeTowerActData = ActivityManager.Instance.GetData<CakeTowerActData>();

            // Each activity part is shown only when its data allows it before play, and otherwise
            // it is hidden.
            if (cakeTowerActData.BeforePlayActFunction())
            {
                cakeTowerGo.SetActive(true);
                cakeTowerPart.Show(CakeTowerCommonPart.EEnterType.PreparePanel);
            }
            else
            {
                cakeTowerGo.SetActive(false);
            }


        }

        private void ShowFruitPartyPart()
        {

            FruitPartyActData fruitPartyActData = ActivityManager.Instance.GetData<FruitPartyActData>();

            if (fruitPartyActData.BeforePlayActFunction())
            {

                fruitPartyGo.SetActive(true);
                fruitPartyPart.Show(FruitPartyCommonPart.EEnterType.PreparePanel);
            }
            else
            {
                fruitPartyGo.SetActive(false);
            }

        }


        /// <summary>
        /// Adds the Fruit Party send item types to LevelManager's prepare list; it runs in
        /// waitHeartAnim, after OnShow has cleared that list.
        /// </summary>
        private void FruitParty2FillLevelManagerPrepareList()
        {
            FruitPartyActData fruitPartyActData = ActivityManager.Instance.GetData<FruitPartyActData>();

            if (fruitPartyActData.DuringPlayActFunction())
            {
                List<EItemType> sendItemTypes = fruitPartyActData.GetSendItemTypes();

                for (int i = 0; i < sendItemTypes.Count; i++)
                {
                    LevelManager.Instance.AddPrepareItem(sendItemTypes[i]);
                }
            }
        }





        IEnumerator ExcuteTutorialPlayBtn()
        {
            // The block image stays on for 0.7 seconds before the forced tutorial points at the
            // play button.
            blockImgGo.SetActive(true);
            yield return TaskManager.Instance.GetWaitForSecond(0.7f);

            blockImgGo.SetActive(false);
            TutorialPanel.Instance.tutorialForcePart.ShowLevelTutorial(playImg.transform,ETutorialOnceType.PrepareBtn);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // 530 is the same id OnJumpToShowPanel passes to ShowUI to open this panel.
            mUIManager.HideUI(530, UICollection.EUIParentType.UICanvas);
        }

        private Action animCallback;

        public void SetAnimCallback(Action callback)
        {
            animCallback = callback;
        }

        public void SetAction(Action action)
        {
            catchCloseAction = action;
        }

        protected override void OnHide()
        {
            // animCallback runs before catchCloseAction, and each is cleared after it runs, so
            // each fires at most once for each time it is set.
            if (animCallback != null)
            {
                animCallback();
                animCallback = null;
            }

            if (catchCloseAction != null)
            {
                catchCloseAction();
                catchCloseAction = null;
            }
        }

        private void OnPlayBtnClicked(GameObject go)
        {
            // Stops the pulse and resets the scale so the button does not keep pulsing while the
            // level loads.
            if (btnPingPongTween != null)
            {
                btnPingPongTween.Kill();
                btnPingPongTween = null;
            }
            playBtnRect.localScale = Vector3.one;

            SoundManager.Instance.Play(SoundType.Play_Click, PlayMode.OneShot);

            if (TutorialDataManager.currentTutorial != null)
            {
                TutorialPanel.Instance.tutorialForcePart.Next();
            }
            // With CheckIsInBuff returning false, the player is blocked only when no infinite life
            // is running and their Life count is below the level cost.
            if (!CheckIsInBuff() && !CheckIsInInfiniteLife() &&
                Bag.Inst.GetItemCount(EItemType.Life) < PackagedParam.LifeLevelCost())
            {
                // The first time this happens the once-only infinite-life tutorial takes over;
                // after that, UI 534 is shown instead, and the level is not entered in either
                // case.
                if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Send_InfiniteLifeTutorial))
                {
                    ESendFromType fromType = LevelManager.Instance.LevelEnterType == LevelEnterType.ChineseValentine ? ESendFromType.PreparePlayPanel_ChineseValentine : ESendFromType.PreparePlayPanel;
                    TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Send_InfiniteLifeTutorial, fromType);
                    TutorialDataManager.currentTutorial.Next();
                    return;
                }

                mUIManager.ShowUI(534, null, UICollection.EUIParentType.MainUI);
                return;
			}

            var maxLevel = PackagedParam.MAX_ENTER_LEVEL();
            int level = LevelManager.Instance.CurLevel;
            // Current levels above the configured maximum get a tip formatted with that maximum
            // and do not enter.
            if (level > maxLevel)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), maxLevel));
                return;
            }

            // EnterState must come before the coroutine, so that closing is blocked and items are
            // thrown before the wait starts.
            EnterState(true);

            HideFingure();

            TaskManager.Instance.StartNormalCoroutine(waitHeartAnim());
        }

        /// <summary>
        /// 是否处于增益状态
        /// </summary>
        /// <returns></returns>
        private bool CheckIsInBuff()
        {
            return false;
        }

        /// <summary>
        /// 是否处于无限体力状态
        /// </summary>
        /// <returns></returns>
        private bool CheckIsInInfiniteLife()
        {
            return NetworkState.IsNetReachable() && LifeHelper.Instance.GetInfiniteLeftSeconds() > 0;
        }

        private void EnterState(bool state)
        {
            // The panel cannot be closed while entering, and CanClose is set back when
            // EnterState(false) is called.
            CanClose = !state;
            UITool.SetGoActive(state, heartAnimGo);
            UITool.SetGoActive(state, heartEffGo); 
            UITool.SetGoActive(state, blockImgGo);
            // Runs on every EnterState call, including the EnterState(false) made when the panel
            // is gone.
            TryUseItem();
        }


        IEnumerator waitHeartAnim()
        {
            SoundManager.Instance.Play(SoundType.Main_Prepare_LifeFll, PlayMode.OneShot);
            yield return new WaitForSeconds(HEART_ANIM_TIME);

            // If the panel root is no longer valid after the wait, the enter state is reverted and
            // loading is skipped.
            if (!UITool.Validity(mRoot))
            {
                EnterState(false);
                yield break;   //panel destroy
            }
            GuildManager.Instance.TryUseSelfSkill();            //点击开始挑战时，是否自动使用公会技能

            ActivityManager.Instance.SetBeforePlayNetState();//进入游戏时设置活动可能发生的网络操作。比如本地注入服务器，公会战战前加载动态配置等等
            FruitParty2FillLevelManagerPrepareList();
            ActData.Get<CakeTowerActData>().ClearStreak(true);
            ActData.Get<FruitPartyActData>().ClearStreak(true);

            // For a normal enter, the current level is set again from SceneData.Instance.level
            // before loading.
            if (LevelManager.Instance.LevelEnterType == LevelEnterType.Normal)
            {
                LevelManager.Instance.SetCurLevel(SceneData.Instance.level, LevelEnterType.Normal);
            }
            SingletonBase<NetSender>.Instance.ClearAllRequestProtocols();

            GameLoadingPanel.Instance.Show(1);
            // Clears the Valentine stage data once loading has started.
            PreparePlayPanel.pel = null;
            RedGiftManager.Instance.OnRequestEnterStage();


        }

        private void TryUseItem()
        {
            foreach (PrepareItem item in prepareItems)
            {
                // Asks each prepare item to throw its item into the game.
                item.TryThorwItemInGame();
            }
        }

        protected override void OnDestroy()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.ActivityEnterGame, ResponseLevelBtnClicked);
            Singleton.Instance.RemoveClientHandler<EItemType>(UIEventDefine.PurchaseProps,OnPurchasePropsEvent);
        }

        public Transform GetPlayBtn()
        {
            return playImg.transform;
        }

        #region summer about

        GameObject normalStar;
        Image chineseStage;


        void ShowRefreshingSummerAbout()
        {
            normalStar.SetActive(true);
        }

        void HideRefreshingSummerAbout()
        {
            normalStar.SetActive(false);
        }
#endregion

        #region robot

        /// <summary>
        /// Used by the ActivityEnterGame event; it skips the life and maximum-level checks in
        /// OnPlayBtnClicked.
        /// </summary>
        void ResponseLevelBtnClicked()
        {
            EnterState(true);
            TaskManager.Instance.StartNormalCoroutine(waitHeartAnim());
        }

        const float maxShowTime = 5f;
        float curShowTime = 0f;
        /// <summary>
        /// Counts time only while the yellow star tip is active, and hides the tip once the total
        /// reaches five seconds.
        /// </summary>
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            if (!yellowStarTutorialGo.activeInHierarchy)
            {
                return;
            }
            curShowTime += Time.deltaTime;

            if (curShowTime >= maxShowTime)
            {
                yellowStarTutorialGo.SetActive(false);
            }
        }

        #endregion

        #region Jump

        /// <summary>
        /// Static entry that checks the player's Level item count against the maximum, sets it as
        /// the current normal level and opens panel 530.
        /// </summary>
        public static void OnJumpToShowPanel()
        {
            var levelCount = Bag.Inst.GetItemCount(EItemType.Level);
            var maxLevel = PackagedParam.MAX_ENTER_LEVEL();
            // The check uses the Level item count, which is also the level that becomes current.
            if (levelCount > maxLevel)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), maxLevel));
                return;
            }
            LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
            StageManager.getInstance().CurrentStage.UIManager.ShowUI(530, null, UICollection.EUIParentType.MainUI);
        }

        #endregion	

        private void OnPurchasePropsEvent(EItemType type)
        {
            // Redraws the items with the bought type kept selected.
            RefreshItems(type);
        }
    }
}
