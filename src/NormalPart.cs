/*
 * Drives the level-win result panel. Refresh takes a WinArg, then works out and grants the coin
 * reward, works out the guild currency, saves the stars and level progress, and starts the
 * DoAnimtion coroutine. That coroutine plays the game-over and cloud animators. On fixed delays
 * scaled by Time_Scale it then reveals the level text, score digits, stars (through
 * WinClearStarEff), fireworks, earned rewards and the share part, and last it enables the confirm
 * button. Only after that does OnSureBtnClicked accept a click; it saves pending bag items and
 * runs DoOver, which tweens the panel away, calls the WinArg's close callback and hides the UI.
 * While the intro runs, OnUpdate broadcasts the background's vertical offset so other views can
 * follow it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;
using DG.Tweening;
using UITool = IxroLia.UITool;

namespace IxroLia
{
    public class NormalPart : GameUIComponent {
		/// <summary>
		/// Taken from arg.OnClose at the end of DoAnimtion, in the same step that sets canSkip, so
		/// it is in place before the confirm button can act; RealClosePanel invokes it during
		/// DoOver.
		/// </summary>
		private Action onClose;
        /// <summary>
        /// Show callbacks run in DoAnimtion once the rewards appear, hide callbacks run at the
        /// start of DoOver; each is skipped while null and set only through the public Set...
        /// methods.
        /// </summary>
        private Action onShowTower;
        private Action onHidenTower;
        private Action onShowFruitParty;
        private Action OnHidenFruitParty;

        private Image winPanelBg;
        private GameObject diffGo;//难关
        private GameObject bossGo;
	    /// <summary>
	    /// One Image per digit slot, found in OnInit as scoreBase children "score0" to "score7".
	    /// </summary>
	    private Image[] scoreImgs;
	    private Transform scoreBase;//Boss关显示ImgScores
	    private const int SCORE_MAX_LEN = 8;

        // 保证一定得按确定
        private bool canSkip;
        private Button sureBtn;

        // 关卡数量、奖励数量
	    private Text levelText;

        private RectTransform bgRect;
        
        private WinClearStarEff starEff;

        private GameObject limitGo;
        private LimitedTaskShow limitedShow;

        private GameObject moneyObj;
        private GameObject moneyDoubleObj;
        private Text moneyValue;
        private GameObject coinBuff;
        private RectTransform coinRect;

        /// <summary>
        /// BgInitY is GameOverBg's local y captured in OnInit; BgOffset is the current y minus
        /// that, recomputed each frame while SynBgPos is true.
        /// </summary>
        private float BgOffset = 0;
        private float BgInitY = 0;
        private GameObject guildCurrencyObj;
        private Image imgGuildCurrencyIcon;
        private Text txtGuildCurrencyCount;
        private RectTransform guildCurrencyRect;
        /// <summary>
        /// Both are reset and computed in Refresh, then read later by ShowEarnCoin and
        /// ShowEarnGuildCurrency, which show nothing when the value is zero or less.
        /// </summary>
        private int finalGuildCurrency = 0;
        private int finalMoney = 0;

        private Transform GameOerTrans;
        private Transform StarTrans;
        /// <summary>
        /// Children of Star/yanhua, all hidden in OnInit and switched on one by one by ShowYanhua.
        /// </summary>
        private GameObject[] allYanHua;

        private Image blackPanel;
        
        //暗一点的Bg，没有按钮碰撞、点击
        private GameObject TouchBg;

		public Transform GuildCurrencyTransform { get { return guildCurrencyObj.transform; } }

		private GameObject shareGo;
	    private Image shareBtn;
	    private Text rewardDes;
	    private Image rewardIcon;
	    private Text rewardCount;

        private ShareData shareActData;

        private Transform GameOverBg;
        /// <summary>
        /// True only between the start and the end of DoAnimtion; gates the offset broadcast in
        /// OnUpdate.
        /// </summary>
        private bool SynBgPos = false;

        private WinArg arg;
        private bool isMoneyDouble;

        private const float Star_Show_Time = 2.25f;
        private const float Star_Effect_Time = 0.4f;
        private const float Star_Scale_Time = 0.4f;

        /// <summary>
        /// Indexed by digit value 0 to 9 in SetScore; ScoreImagesBoss has the same layout and is
        /// used on boss levels.
        /// </summary>
        private readonly string[] ScoreImages = new string[]
        {
            "Lever_bt_txt_0", "Lever_bt_txt_1", "Lever_bt_txt_2", "Lever_bt_txt_3", "Lever_bt_txt_4",
            "Lever_bt_txt_5", "Lever_bt_txt_6", "Lever_bt_txt_7", "Lever_bt_txt_8", "Lever_bt_txt_9"
        };

        private readonly string[] ScoreImagesBoss = new string[]
        {
            "Lever_bt_txt_0-1", "Lever_bt_txt_1-1", "Lever_bt_txt_2-1", "Lever_bt_txt_3-1", "Lever_bt_txt_4-1",
            "Lever_bt_txt_5-1", "Lever_bt_txt_6-1", "Lever_bt_txt_7-1", "Lever_bt_txt_8-1", "Lever_bt_txt_9-1"
        };

        #region 加速功能相关

        private Animator GameOverAnim;
        private Animator CloundAnim;
        /// <summary>
        /// Static, so one scale is shared by every instance; Time_Scale is the reciprocal used to
        /// shorten waits and tweens, e.g. at scale 2 the animators run twice as fast and
        /// Star_Show_Time becomes 2.25 * 0.5 = 1.125 seconds.
        /// </summary>
        private static float Anim_Scale = 1f;
        private static float Time_Scale = 1f / Anim_Scale;

        /// <summary>
        /// Hashed animator state names for Animator.Play; Game_Over is played on both animators at
        /// the start, the other two in DoOver.
        /// </summary>
        private readonly int Game_Over = Animator.StringToHash("GameOver");
        private readonly int Game_Over_fly = Animator.StringToHash("GameOver_Dog_fly");
        private readonly int Game_Over_clound = Animator.StringToHash("GameOver_Cloud");

        /// <summary>
        /// Keeps Anim_Scale and Time_Scale in step; the scale must be nonzero because Time_Scale
        /// divides by it.
        /// </summary>
        private static void SetScale(float _scale)
        {
            Anim_Scale = _scale;
            Time_Scale = 1f / Anim_Scale;

        }

        #endregion

        /// <summary>
        /// Every lookup uses a fixed child path; Transform.Find returns null for a missing child,
        /// so a changed prefab fails here with a null reference.
        /// </summary>
        protected override void OnInit()
        {
            #region 初始化View
            blackPanel = GetUIComponentByPath<Image>("BlackBg");
            TouchBg = GetGameObjectByPath("TouchBg");
            GameOerTrans = GetUIComponentByPath<Transform>("bg/GameOver");

            Transform tCloude = GetUIComponentByPath<Transform>("bg/Cloud");

            StarTrans = GameOerTrans.Find("Star");
            GameOverBg = GameOerTrans.Find("BG");

            GameOverAnim = GameOerTrans.GetComponent<Animator>();
            // Kept disabled so neither animator plays until DoAnimtion enables it after Refresh.
            GameOverAnim.enabled = false;

            CloundAnim = tCloude.GetComponent<Animator>();
            CloundAnim.enabled = false;

            winPanelBg = StarTrans.Find("Bg_02").GetComponent<Image>();
            diffGo = StarTrans.Find("diff").gameObject;
            bossGo = StarTrans.Find("boss").gameObject;

            scoreBase = StarTrans.Find("scoreDes");
            scoreImgs = new Image[SCORE_MAX_LEN];
            for (int i = 0; i < SCORE_MAX_LEN; ++i)
            {
                scoreImgs[i] = scoreBase.Find("score" + i).GetComponent<Image>();
            }
            Transform Yanhua = StarTrans.Find("yanhua");

            var tempLen = Yanhua.childCount;
            allYanHua = new GameObject[tempLen];
            for (int i = 0; i < tempLen; i++)
            {
                allYanHua[i] = Yanhua.GetChild(i).gameObject;
                allYanHua[i].gameObject.SetActive(false);
            }

            sureBtn = GameOerTrans.Find("sureBtn").GetComponent<Button>();
            sureBtn.gameObject.SetActive(false);
            // The confirm button stays hidden and clicks are ignored until DoAnimtion finishes.
            canSkip = false;

		    bgRect = GetUIComponentByPath<RectTransform>("bg");

            starEff = Make<WinClearStarEff>(StarTrans.gameObject);
            starEff.onAnimCompleted = OnAnimComplete;

            limitGo = GetGameObjectByPath("bg1");
            limitedShow = Make<LimitedTaskShow>("bg1/Task");

            moneyObj = StarTrans.Find("Coin").gameObject;
            coinRect = moneyObj.GetComponent<RectTransform>();
            moneyValue = moneyObj.transform.Find("Text").GetComponent<Text>();
            coinBuff = moneyObj.transform.Find("MoneyBuff").gameObject;
            moneyDoubleObj = moneyObj.transform.Find("double").gameObject;
            EventTriggerListener.BindClicked(sureBtn.gameObject, OnSureBtnClicked);

			guildCurrencyObj = StarTrans.Find("GuildCurrency").gameObject;
	        guildCurrencyRect = guildCurrencyObj.GetComponent<RectTransform>();
	        txtGuildCurrencyCount = guildCurrencyObj.transform.Find("Text").GetComponent<Text>();
	        imgGuildCurrencyIcon = guildCurrencyObj.transform.Find("Coin").GetComponent<Image>();

            levelText = GetUIComponentByPath<Text>("lvTxt");

            BgOffset = 0;
            // Captured before any animation moves the background, so it serves as the zero point
            // for BgOffset.
            BgInitY = GameOverBg.localPosition.y;

		    SetPanelBg();
            initView();

            // Resets the static scale, which a previous instance may have left at 2.
            SetScale(1f);

			shareGo = GetGameObjectByPath("shareGo");
			shareGo.gameObject.SetActive(false);
			shareBtn = GetUIComponentByPath<Image>("shareGo/shareBtn");
			rewardDes = GetUIComponentByPath<Text>("shareGo/rewardDes");
			rewardIcon = GetUIComponentByPath<Image>("shareGo/rewardDes/icon");
			rewardCount = GetUIComponentByPath<Text>("shareGo/rewardDes/count");
			// Fetched once; when null, every share step in DoAnimtion, DoOver and
			// ShowFistThreeStarPanel is skipped.
			shareActData = ActivityManager.Instance.GetData<ShareData>();
			EventTriggerListener.BindClicked(shareBtn.gameObject, OnShareBtnClicked);

			#endregion
		}

        /// <summary>
        /// Doubles the speed only while it is at normal speed, so repeated calls do not stack;
        /// animators change at once, but waits already started keep their length.
        /// </summary>
        private void SpeedUp(GameObject o)
        {
            if (Time_Scale == 1f)
            {
                SetScale(2f);
                GameOverAnim.speed = Anim_Scale;
                CloundAnim.speed = Anim_Scale;
            }
        }

        /// <summary>
        /// Called at the end of DoAnimtion, so DoOver and the next panel start at normal speed.
        /// </summary>
        private void ResetSpeed()
        {
            if (Time_Scale != 1f)
            {
                SetScale(1f);
                GameOverAnim.speed = Anim_Scale;
                CloundAnim.speed = Anim_Scale;
            }
        }

        /// <summary>
        /// Hides the score, reward and boss parts so they appear only when DoAnimtion or the
        /// ShowEarn methods turn them on.
        /// </summary>
        private void initView()
        {
            scoreBase.gameObject.SetActive(false);
            
            moneyObj.SetActive(false);

            guildCurrencyObj.SetActive(false);

            bossGo.SetActive(false);
        }

        /// <summary>
        /// Boss levels get the orange title, all others the blue one; the level text is the current
        /// level number followed by a localized suffix.
        /// </summary>
        private void SetPanelBg()
        {
            UITool.ChangeImage(winPanelBg, LevelManager.Instance.IsBossLevel() ? "levelclear_title_Orange" : "levelclear_title_blue");

            levelText.text = LevelManager.Instance.CurLevel.ToString() + PackagedLanguage.Game_LevelGuan_toString();
        }

        /// <summary>
        /// During the intro this moves the black panel by the same offset as the background and
        /// broadcasts it, e.g. BgInitY 0 and a background at -120 give -120.
        /// </summary>
        public override void OnUpdate(float delta)
        {
            if (SynBgPos)
            {
                var p = GameOverBg.localPosition.y;
                BgOffset = p - BgInitY;

                Singleton.Instance.TriggerHandler(UIEventDefine.GamePlayMoveY, BgOffset);
                blackPanel.transform.localPosition = new Vector3(0, BgOffset, 0);
            }
        }

        /// <summary>
        /// 打开界面之后向Game相应计数器、计数Panel发通知
        /// </summary>
        public void Refresh(object param = null)
        {
            // Any param that is not a WinArg becomes null; the panel then logs and stops, granting
            // and animating nothing.
            arg = param as WinArg;
            if (arg == null)
            {
                Logger.LogError("WinClearPanel Show Error!!");
                return;
            }

            PlaySound();

            // Read before UpdateMoney and UpdateLevelStar, which both use it. Both reward methods
            // run before UpdateLevelStar, so they compare against the previously stored star
            // record and pay only for new stars.
            isMoneyDouble = BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.GoldDouble, arg.Level) > 0;
            UpdateMoney(arg.Level, arg.StarCount);

            UpdateGuildCurrency(arg.Level, arg.StarCount);

            UpdateLevelStar(arg.Level, arg.StarCount);

            UpdateEventData(arg.StarCount);

            // Sent after UpdateLevelStar has queued the level log.
            DBGameLogManager.Instance.SendLogs(false);

            // Started last, so finalMoney and finalGuildCurrency are ready when ShowEarnCoin and
            // ShowEarnGuildCurrency read them.
            TaskManager.Instance.CreateTask(DoAnimtion());
        }

        /// <summary>
        /// Pays base money per star above the stored record; e.g. stored 1, now 3, base 50 and the
        /// double buff give 50 * 2 * 2 = 200. A level with no record counts all stars, and no
        /// matching price range gives -1, clamped to 0.
        /// </summary>
        private void UpdateMoney(int level, int starCount)
        {
            finalMoney = 0;
            if (!LevelManager.Instance.NeedSaveStar())
            {
                return;
            }
            if (DBStageStar.Inst.LevelInfos.ContainsKey(level))
            {
                if (starCount >= DBStageStar.Inst.LevelInfos[level].Amount)
                {
                    starCount -= DBStageStar.Inst.LevelInfos[level].Amount;
                }
                else
                {
                    starCount = 0;
                }
            }
            var baseMoney = GetStageBaseMoney(level);
            if (baseMoney < 0)
            {
                baseMoney = 0;
            }
            int finalMoneyNum = baseMoney * starCount * (isMoneyDouble ? 2 : 1);
            finalMoney = finalMoneyNum; 
            Bag.Inst.AddItemCount(EItemType.FakeDiamond, finalMoneyNum, "", true);
        }

        /// <summary>
        /// One unit per star above the stored record and no multiplier, e.g. stored 2, now 3 gives
        /// 1; players without a guild or on levels that save no stars get 0.
        /// </summary>
        private void UpdateGuildCurrency(int level, int starCount)
        {
            finalGuildCurrency = 0;
            //没工会就没对应货币
            if (GuildManager.Instance.MyGuildData == null)
            {
                // finalGuildCurrency has already been reset to 0 for this Refresh.
                return;
            }
            
            if (!LevelManager.Instance.NeedSaveStar())
            {
                return;
            }
            if (DBStageStar.Inst.LevelInfos.ContainsKey(level))
            {
                if (starCount >= DBStageStar.Inst.LevelInfos[level].Amount)
                {
                    starCount -= DBStageStar.Inst.LevelInfos[level].Amount;
                }
                else
                {
                    starCount = 0;
                }
            }
            //按星级固定值产出就行了
            finalGuildCurrency = starCount;
        }

        /// <summary>
        /// The waits add up to 2.25 + 0.4 + 0.4 + 0.4 * (stars - 1) seconds at normal speed, so
        /// three stars reach the rewards and the confirm button after 3.85 seconds.
        /// </summary>
        IEnumerator DoAnimtion()
        {
            GameOverAnim.speed = Anim_Scale;
            CloundAnim.speed = Anim_Scale;

            GameOverAnim.enabled = true;
            GameOverAnim.Play(Game_Over, 0, 0);

            CloundAnim.enabled = true;
            CloundAnim.Play(Game_Over, 0, 0);

            // Starts the per-frame background offset sync in OnUpdate.
            SynBgPos = true;
            
            yield return TaskManager.Instance.GetWaitForSecond(Star_Show_Time * Time_Scale);

            RefreshLevelText(arg.Level);

            SoundManager.Instance.Play(SoundType.Game_Win_StartShow, PlayMode.Once);
            
            yield return TaskManager.Instance.GetWaitForSecond(Star_Effect_Time * Time_Scale);

            scoreBase.gameObject.SetActive(true);
            RefreshScore(arg.Score);

            var _starCount = arg.StarCount;
            starEff.DoStarAnim(_starCount);

            yield return TaskManager.Instance.GetWaitForSecond(Star_Scale_Time * Time_Scale);

            // Random.Range with ints excludes the upper bound, so one of the first three fireworks
            // shows at once and the rest follow after random delays.
            int index = UnityEngine.Random.Range(0, 3);
            TaskManager.Instance.CreateTask(ShowYanhua(index, 0));
            for (int i = 0; i < allYanHua.Length; i++)
            {
                if (i != index)
                    TaskManager.Instance.CreateTask(ShowYanhua(i, UnityEngine.Random.Range(0.15f * Time_Scale, 0.45f * Time_Scale)));
            }

            // Waits for the later stars, which WinClearStarEff starts 0.4 seconds apart, before
            // ShwoAllStar sets their final state.
            if (_starCount > 1)
                yield return TaskManager.Instance.GetWaitForSecond(Star_Scale_Time * Time_Scale * (_starCount - 1));

            starEff.ShwoAllStar(_starCount);

            CheckLimitTask();

            SoundManager.Instance.Play(SoundType.Game_Win_CoinBoxShow, PlayMode.Once);
            ShowEarnCoin();

            ShowEarnGuildCurrency();

            if (onShowTower != null)
            {
                onShowTower();
            }

            if (onShowFruitParty != null)
            {
                onShowFruitParty();
            }

			sureBtn.gameObject.SetActive(true);

			//胜利界面请求广告
            RedGiftManager.Instance.TryShowADWhenPassLevel();

			//请求分享界面
			if (shareActData != null && shareActData.OpenShareWinClear())
			{
				shareGo.SetActive(true);
				RefreshSharePart();
			}

            // Speed is reset and the backdrop stops catching clicks before canSkip opens the
            // confirm button.
            ResetSpeed();
            TouchBg.GetComponent<Image>().raycastTarget = false;
			canSkip = true;
            onClose = arg.OnClose;

            // Stops the sync; the black panel keeps the last offset it received.
            SynBgPos = false;
            ShowFistThreeStarPanel();
        }

        /// <summary>
        /// The null checks skip the firework when the array or that object is gone by the time the
        /// wait ends.
        /// </summary>
        private IEnumerator ShowYanhua(int index, float yieldTime)
        {
            yield return TaskManager.Instance.GetWaitForSecond(yieldTime * Time_Scale);

            if ((allYanHua != null) && (null != allYanHua[index]))
                allYanHua[index].SetActive(true);
        }

        /// <summary>
        /// Plays the exit states and tweens the stars up, the button down and the share part left
        /// by 1000. After 0.5 scaled seconds it hides the task display, disables the animators and
        /// calls onClose; the UI is hidden 0.5 unscaled seconds later.
        /// </summary>
        IEnumerator DoOver()
        {
            GameOverAnim.Play(Game_Over_fly, 0, 0);
            CloundAnim.Play(Game_Over_clound, 0, 0);

            StarTrans.DOLocalMoveY(1000, 0.5f * Time_Scale);
            sureBtn.transform.DOLocalMoveY(-1000, 0.35f * Time_Scale);
			// Same condition as in DoAnimtion, so only a share part that was shown is tweened out.
			if (shareActData != null && shareActData.OpenShareWinClear())
			{
				shareGo.transform.DOLocalMoveX(-1000, 0.35f * Time_Scale);
			}
            
            if (onHidenTower != null)
            {
                onHidenTower();
            }

            if (OnHidenFruitParty != null)
            {
                OnHidenFruitParty();
            }

            yield return TaskManager.Instance.GetWaitForSecond(0.5f * Time_Scale);
            limitedShow.Hide();
            
            GameOverAnim.enabled = false;
            CloundAnim.enabled = false;
            
            RealClosePanel();

			yield return TaskManager.Instance.GetWaitForSecond(0.5f);

            LogicHandler.mUIManager.HideUI(618, UICollection.EUIParentType.UICanvas);
        }

        /// <summary>
        /// Each setter replaces the previous callback; passing null turns that step off.
        /// </summary>
        public void SetTowerShowAction(Action action)
        {
            onShowTower = action;
        }

        public void SetTowerHidenAction(Action action)
        {
            onHidenTower = action;
        }

        public void SetFruitPartyShowAction(Action action)
        {
            onShowFruitParty = action;
        }

        public void SetHideFruitPartyCallback(Action action)
        {
            OnHidenFruitParty = action;
        }

        void OnAnimComplete()
        {
        }

        private void PlaySound()
        {
            SoundManager.Instance.PlayAcco(SoundType.Game_OpenWinClear, false);
        }

        /// <summary>
        /// With no level config it logs and returns, leaving the difficulty and boss markers and
        /// the score position as they were; when either marker is shown the score moves 9 units
        /// right.
        /// </summary>
        private void RefreshLevelText(int level)
        {
            ConfLevelShow conf = ConfLevelShow.Get(level);
            if (null == conf)
            {
                Logger.Log("dev_tag", string.Format("没有找到关卡{0}的配置信息！", level));
                return;
            }

            bool difficulty = conf.diff == LEVEL_DIFFICULT.HARD;
            UITool.SetGoActive(difficulty, diffGo);

            bool isBoss = LevelManager.Instance.IsBossLevel();
            UITool.SetGoActive(isBoss, bossGo);

		    if (difficulty || isBoss)
			{
				scoreBase.transform.localPosition = new Vector3(9f,-18f,0);
			}
			else
			{
				scoreBase.transform.localPosition = new Vector3(0f, -18f, 0);
			}
        }

        /// <summary>
        /// SetScore is called at once so the final digits are drawn before the tween's first
        /// update; the tween then redraws through SetScore on each update over 2 scaled seconds,
        /// ending at score.
        /// </summary>
        void RefreshScore(int score)
        {
            DOTween.To(() => 0, value => SetScore(value), score, 2f * Time_Scale);
            SetScore(score);
        }

        /// <summary>
        /// Slots below the digit count show the digit from UtilTools.GetNumberInPos and the rest
        /// are hidden, e.g. 305 has 3 digits, so slots 0 to 2 show and slots 3 to 7 hide.
        /// </summary>
        private void SetScore(int score)
        {
            int scoreLen = UtilTools.GetNumLen(score);
            for (int i = 0; i < SCORE_MAX_LEN; i++)
            {
                if (i < scoreLen)
                {
                    scoreImgs[i].gameObject.SetActive(true);
                    int num = UtilTools.GetNumberInPos(score, i);
                    //boss关卡不一样
                    if (LevelManager.Instance.IsBossLevel())
                    {
                        UITool.ChangeImage(scoreImgs[i], ScoreImagesBoss[num]);
                    }
                    else
                    {
                        UITool.ChangeImage(scoreImgs[i], ScoreImages[num]);
                    }
                }
                else
                {
                    scoreImgs[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The task box shows only when there is a task and the activity allows display; otherwise
        /// bg1 is hidden and the main bg is anchored back to zero.
        /// </summary>
        private void CheckLimitTask()
        {
            ZJB_TaskData taskData = ActivityManager.Instance.GetData<ZJB_TaskData>();
            if (limitedShow.HasTask() && taskData.IsDisplay())
            {
                limitedShow.Show();
            }
            else
            {
                UITool.SetGoActive(false, limitGo);
                bgRect.anchoredPosition = new Vector2(0f, 0f);
            }
        }

        /// <summary>
        /// Logs the level with 1 or 0 for the double-money buff, then stores the star count; it
        /// runs after the reward methods so they still see the old record.
        /// </summary>
        void UpdateLevelStar(int level, int starCount)
        {
            if (!LevelManager.Instance.NeedSaveStar())
            {
                return;
            }
            DBGameLogManager.Instance.AddLevelLog(level, starCount, isMoneyDouble ? 1 : 0);
            DBStageStar.Inst.UpdateData(level, starCount);
        }

        /// <summary>
        /// Only normal entries save tutorial level data, mark the unlock and add one Level item;
        /// PlugerUserSaveClickedBtn later reads that count.
        /// </summary>
        private void UpdateEventData(int starCount)
        {
            if (LevelManager.Instance.LevelEnterType == LevelEnterType.Normal)
            {
                TutorialDataManager.SaveDBEleLevel();
                LevelHelper.Instance.levelUnLocked = true;

                Bag.Inst.AddItemCount(EItemType.Level,1, "Level_Win", false);
            }
		}

        /// <summary>
        /// The coin box is widened from 248 to 318 to fit the double badge when the buff is active.
        /// </summary>
        void ShowEarnCoin()
        {
            //是否获得金币
            if (finalMoney <= 0)
            {
                return;
            }
            moneyObj.SetActive(true);
            coinBuff.SetActive(isMoneyDouble);
            moneyDoubleObj.SetActive(isMoneyDouble);
            moneyValue.text = StrTools.GetNumStr(finalMoney);
            coinRect.sizeDelta = isMoneyDouble ? new Vector2(318f, 76f) : new Vector2(248f, 76f);
        }

        /// <summary>
        /// Shows the amount with the icon of item config 13, steps the one-time guild currency
        /// tutorial if it is still due, and logs the amount gained.
        /// </summary>
        void ShowEarnGuildCurrency()
		{
            //是否获得干草碎片
            if (finalGuildCurrency <= 0)
            {
                return;
            }
            guildCurrencyObj.SetActive(true);
            UITool.ChangeImage(imgGuildCurrencyIcon, ConfItem.Get(13).minIcon);
            txtGuildCurrencyCount.text = StrTools.GetNumStr(finalGuildCurrency);
            guildCurrencyRect.sizeDelta = new Vector2(221.67f, 76f);
            //新手引导
            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Guild_Currency))
            {
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Guild_Currency);
                TutorialDataManager.currentTutorial.Next();
            }
            //日志
            GuildLogUtil.LogGetCurrency(finalGuildCurrency);
        }

	    /// <summary>
	    /// Returns the worth of the first range in ConfStageStarWorth.array that holds the level,
	    /// bounds included, so the first of any overlapping ranges wins; e.g. a range 1 to 20 worth
	    /// 10 gives 10 for level 20. With no match it returns -1.
	    /// </summary>
	    int GetStageBaseMoney(int level)
        {
	        foreach (var config in ConfStageStarWorth.array)
	        {
	            if (level >=config.minStage && level <= config.maxStage)
	            {
	                return config.starWorth;
	            }
	        }
            return -1;
        }

        /// <summary>
        /// canSkip is cleared at once so further clicks during DoOver are ignored. Normal entries
        /// also send the level-up and guide logs, and pending bag items are saved before the close
        /// animation starts.
        /// </summary>
        private void OnSureBtnClicked(GameObject go)
        {
			if (!canSkip)
            {
                return;
            }
            
            limitedShow.Hide();

            canSkip = false;

            if (LevelManager.Instance.LevelEnterType == LevelEnterType.Normal)
            {
                string userId = "";
                string userName = "";
                string userExtra = "";
                SDKLogUtil.GetUserInfo(out userId, out userName, out userExtra);
                SDKLogUtil.getInstance().LogLevelUp(userId, LevelManager.Instance.CurLevel.ToString(), userExtra);
                PlugerUserSaveClickedBtn();
            }

			//提前存储金币
            Bag.Inst.SaveWaitListNow();
            TaskManager.Instance.CreateTask(DoOver());
            TutorialUtil.TryBreak<TutorialOnceFinishLevelHongBao>();

        }

        private void RealClosePanel()
        {
            if (null != onClose)
            {
                onClose();
            }
        }

        public void Destroy()
        {
            limitedShow.Destory();
        }

        /// <summary>
        /// Uses the Level item count after UpdateEventData's increment; counts 2, 4 and 5 log step
        /// count - 1 with "5", count 3 logs step 2 with "7", and any other count logs nothing; e.g.
        /// count 4 logs "3".
        /// </summary>
        private void PlugerUserSaveClickedBtn()
        {
            int levelCount = Bag.Inst.GetItemCount(EItemType.Level);
            switch (levelCount)
            {
                case 2:
                case 4:
                case 5:
                    SDKLogUtil.getInstance().LogGuide("Level", (levelCount - 1).ToString(), "5");
                    break;
                case 3:
                    SDKLogUtil.getInstance().LogGuide("Level", (levelCount - 1).ToString(), "7");
                    break;
            }
        }

        public Transform GetSureBtn()
        {
            return sureBtn.transform;
        }

		/// <summary>
		/// Opens the share win panel, then shows the first reward entry only while the share reward
		/// can still be claimed. A missing share config logs and leaves the reward description as
		/// it was.
		/// </summary>
		private void RefreshSharePart()
		{
		    LogicHandler.mUIManager.ShowUI((int)UIConst.StagePanelId.ShareWinPanel, UICollection.EUIParentType.UICanvas, UICollection.EUIParentType.UICanvas);

			ConfShare conf = ConfShare.Get((int)EShareType.WinClearPanel);
			if (null == conf)
			{
				Logger.LogError("share表没有找到对应数据！！");
				return;
			}
            if (shareActData != null && shareActData.CanGetShareReaward(EShareType.WinClearPanel))
			{
				rewardDes.gameObject.SetActive(true);
				EItemType type = (EItemType) conf.rewardKeys[0];
				UITool.ChangeImage(rewardIcon, UITool.GetItemIconName(type));
                rewardCount.text = conf.rewardCounts[0].ToString();
			}
			else
			{
				rewardDes.gameObject.SetActive(false);
            }
		}

	    /// <summary>
	    /// Opens the share role info panel with the win-clear share type as its parameter.
	    /// </summary>
	    private void OnShareBtnClicked(GameObject go)
	    {
	        LogicHandler.mUIManager.ShowUI((int) UIConst.StagePanelId.ShareRoleInfoPanel, EShareType.WinClearPanel, UICollection.EUIParentType.UIShare);
        }

        /// <summary>
        /// Opens the first three-star panel at the end of DoAnimtion only with share data, three or
        /// more stars, three-star sharing open and its reward still claimable.
        /// </summary>
        private void ShowFistThreeStarPanel()
        {
			if (shareActData == null)
			{
				return;
			}
			//需要三星
			if (arg.StarCount < 3)
			{
				return;
			}
			if (!shareActData.OpenShareThreeStar() || !shareActData.CanGetShareReaward(EShareType.FirstThreeStarPanel))
			{
				return;
			}
            LogicHandler.mUIManager.ShowUI((int)UIConst.StagePanelId.FirstThreeStarPanel, null, UICollection.EUIParentType.UIShare);
		}

		/// <summary>
		/// Lets other code hide the reward description.
		/// </summary>
		public void UnActiveShareRewardDesGo()
		{
			rewardDes.gameObject.SetActive(false);
		}
    }
}
