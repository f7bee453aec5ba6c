/*
 * Drives the top strip of the game screen: a moves-left counter, a vertical score bar with three
 * star thresholds, up to four goal icons and a cash-balance button. OnInit resolves every child by
 * path and then subscribes handlers to game events, which OnDestory removes again, so the handlers
 * rely on OnInit having run. A level start resets goals, counter, bar and stars from LevelManager
 * and LevelDataManager, then starts a timed coroutine that publishes goal and star positions to
 * ScreenPosManager and pops the counter in. Score events tween a displayed score that moves the
 * bar fill and flag and lights stars in order. Move events update the counter and, at five or
 * fewer moves, start a repeating shake.
 */
using System;
using DG.Tweening;
using System.Collections;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using Action = System.Action;

namespace IxroLia
{

    /// <summary>
    /// 游戏面板上方信息栏
    /// </summary>
	public class GameTopPanel : GameUIComponent
    {
        #region 字段
        /// <summary>
        /// Looping shake of the move counter; StartMoveAnim rebuilds it each cycle, and OnGameEnd,
        /// OnRefreshUI and OnDestory kill it.
        /// </summary>
        private Sequence _moveAnimation;
        
        private float textYuanSize = 24;

        //规则，起始角度为-125，角度偏移为130，水平偏移为-28，垂直偏移为0，长度84
        private const float startAngle = -125;
        private const float angleOffset = 130;
        private const float xOffset = -28;
        private const float yOffset = 0;
        private const float len = 84;
        /// <summary>
        /// Length of the score bar along Y; together with originalPos it maps progress 0..1 to y
        /// from -88 to 88 in GetYByPre.
        /// </summary>
        private const float bgWidth = 176;
        private const float originalPos = -88; 
        
        /// <summary>
        /// One entry per star threshold, created in OnInit and placed along the bar in OnRefreshUI.
        /// </summary>
        private ScoreStar[] stars = new ScoreStar[3];
        private const float StarFill_Start = 0f;
        private const float StarFill_End = 1f;
        /// <summary>
        /// Running tween of the displayed score; it is replaced on every score event and set to
        /// null when it finishes.
        /// </summary>
        private Tween _starFillSequence;
        /// <summary>
        /// Score currently shown by the bar, which trails the real score while _starFillSequence
        /// runs; each new tween starts from this value.
        /// </summary>
        private float _currentStarScore;
        private int targetScore; //当前显示的目标分数
        private int maxScore;
        /// <summary>
        /// Index of the next star to light, from 0 to 3; at 3 every star is lit and threshold
        /// checks stop.
        /// </summary>
        private int _currentStarIndex;
        /// <summary>
        /// Last fill amount written to StarPre, used to skip changes of 0.001 or less.
        /// </summary>
        private float _currentPercent;
        /// <summary>
        /// Displayed score divided by maxScore, left uncapped so it can exceed 1; GetYByPre clamps
        /// it when placing the flag.
        /// </summary>
        private float _realPercent;
        private GoalAnim[] goalAnims = new GoalAnim[4];
        private GameObject moveCountGo;
        /// <summary>
        /// Two digit images: index 0 shows a one-digit count or the tens digit, and index 1 shows
        /// the units digit.
        /// </summary>
        private Image[] moveCountImgs;
        private const int MAX_MOVE_COUNT = 2;
        private const string IMAGE_NAME = "game_txt_{0}";
        private ParticleSystem moveCountPS;
        private Image redBgBtn;
        private Text redBgMoney;
        
        private Image StarPre;        
        /// <summary>
        /// Star thresholds from LevelDataManager; the third entry is the top score and the divisor
        /// for every progress value.
        /// </summary>
        private int[] _starScores;
        public Image goalBg;
        public Image goalGlowBg;
        private GameObject bossBar;
        private Transform starFlag;

        /// <summary>
        /// This table and the five below are indexed by goal count minus one, so counts 3 and 4
        /// share the same art while counts 1 and 2 each have their own.
        /// </summary>
        private string[] goalBGImgs = new string[] { "target01", "target02", "target03", "target03" };

        private Vector2[] goalBGPos = new Vector2[]
        {
            new Vector2(222f, 1116f), new Vector2(222, 1116f), new Vector2(222f, 1116f), new Vector2(222f, 1116f)
        };

        private Vector2[] goalBGSize = new Vector2[]
        {
            new Vector2(220f, 170f), new Vector2(292f, 170f), new Vector2(292f, 248f), new Vector2(292f, 248f)
        };

        private string[] goalGlowBgBGImgs = new string[] { "target05", "target06", "target04", "target04" };

        private Vector2[] goalGlowBgPos = new Vector2[]
        {
            new Vector2(-2f, 13.79f), new Vector2(-4.1f, 16f), new Vector2(-4.01f, 16f), new Vector2(-4.01f, 16f)
        };

        private Vector2[] goalGlowBgSize = new Vector2[]
        {
            new Vector2(241.2f, 187.7f), new Vector2(318f, 180f), new Vector2(320f, 270f), new Vector2(320f, 270f)
        };
        #endregion
        #region Event
        /// <summary>
        /// Ignores param and reads LevelManager.moveLeft directly. While the game is running and
        /// that value is 5 or less, every call restarts the shake and shows the goal glow;
        /// otherwise the glow is hidden. Example: moveLeft 6 hides the glow, while 5 shows it,
        /// starts the shake and also calls OnFailGame.
        /// </summary>
        private void OnMoveCountChange(int param)
        {
            LevelManager tLevelManager = LevelManager.Instance;
            int old_moveLeft = tLevelManager.moveLeft;
            SetMoveCount(LevelManager.Instance.moveLeft);

            if (tLevelManager.gameEnd == false && old_moveLeft <= 5)
            {
                StartMoveAnim();
                goalGlowBg.gameObject.SetActive(true);
            }
            else
            {
                goalGlowBg.gameObject.SetActive(false);
            }

            if (tLevelManager.gameEnd == false && old_moveLeft == 5)
            {
                OnFailGame(0);
            }
        }

        /// <summary>
        /// 设置步数 保证步数在0-9内的时候 步数显示在后一个个位图片上
        /// </summary>
        /// <param name="count"></param>
        public void SetMoveCount(int count)
        {
            // Example: 7 shows game_txt_7 in num1 and hides num2, while 37 shows game_txt_3 and
            // game_txt_7; the two images cover counts up to 99.
            if (count < 10)
            {
                UITool.ChangeImage(moveCountImgs[0], String.Format(IMAGE_NAME, count));
                UITool.SetGoActive(true, moveCountImgs[0].gameObject);
                UITool.SetGoActive(false, moveCountImgs[1].gameObject);
            }
            else
            {
                UITool.SetGoActive(true, moveCountImgs[0].gameObject, moveCountImgs[1].gameObject);
                int shiweishu = count / 10;
                int gegeshu = count % 10;
                UITool.ChangeImage(moveCountImgs[0], String.Format(IMAGE_NAME, shiweishu));
                UITool.ChangeImage(moveCountImgs[1], String.Format(IMAGE_NAME, gegeshu));
            }
        }

        /// <summary>
        /// Builds one shake cycle: it plays the particle effect, rocks the counter to 15 and -15
        /// degrees twice while scaling to 1.15 and back to 1 (0.28 s in all), waits 5 to 10
        /// seconds, then calls itself to build the next cycle. The loop keeps running until
        /// _moveAnimation is killed.
        /// </summary>
        private void StartMoveAnim()
        {
            // Kill(true) completes the previous sequence at its end values before it is replaced.
            if (_moveAnimation != null)
                _moveAnimation.Kill(true);
            // If the counter object was never found, no sequence is built and the loop ends here.
            if (moveCountGo == null)
            {
                return;
            }
            Transform gT = moveCountGo.transform;
            _moveAnimation = DOTween.Sequence();
            _moveAnimation.AppendCallback(delegate
            {
                if (moveCountPS != null)
                {
                    moveCountPS.Play();
                }
            });
            _moveAnimation.Append(gT.DOLocalRotate(new Vector3(0,0,15),0.035f));
            _moveAnimation.Join(gT.DOScale(1.15f,0.035f));
            _moveAnimation.Append(gT.DOLocalRotate(new Vector3(0,0,-15),0.07f));
            _moveAnimation.Append(gT.DOLocalRotate(new Vector3(0,0,0),0.035f));
            _moveAnimation.Append(gT.DOLocalRotate(new Vector3(0,0,15),0.035f));
            _moveAnimation.Append(gT.DOLocalRotate(new Vector3(0,0,-15),0.07f));
            _moveAnimation.Append(gT.DOLocalRotate(new Vector3(0,0,0),0.035f));
            _moveAnimation.Join(gT.DOScale(1f,0.035f));
            // Random.Range with floats includes both ends, so the pause lasts from 5 to 10
            // seconds.
            float temp = UnityEngine.Random.Range(5f, 10f);

            _moveAnimation.AppendInterval(temp);
            _moveAnimation.AppendCallback(delegate { StartMoveAnim(); });
        }

        private void OnGameEnd(int param)
        {
            if (_moveAnimation != null)
                _moveAnimation.Kill(true);
        }

        /// <summary>
        /// param is the goal slot from 0 to 3 and indexes both goalCounts and goalAnims. A positive
        /// remaining count updates the text and plays the collect animation; a count of zero or
        /// less plays it and then switches the slot to its completed state.
        /// </summary>
        private void OnGoalChange(int param)
        {
            int targetCount = LevelManager.Instance.goalCounts[param];
            if (targetCount > 0)
            {
                goalAnims[param].goalsTxt.text = StrTools.GetNumStr(targetCount);
                goalAnims[param].Play();
            }
            else
            {
                goalAnims[param].Play();
                goalAnims[param].OnGoalComplete();
            }
        }

        /// <summary>
        /// Runs at level start. Only slots below goals.Length are refreshed; slots at or above it
        /// are left untouched.
        /// </summary>
        private void OnRefreshUI(int param)
        {
            LevelManager levelManager = LevelManager.Instance;
            int[] goals = levelManager.goals;
            int[] goalCounts = levelManager.goalCounts;

            for (int i = 0; i < 4; i++)
            {
                if (i < goals.Length)
                {
                    goalAnims[i].goalPos.gameObject.SetActive(false);
                    goalAnims[i].effect.gameObject.SetActive(false);
                    UITool.ChangeImage(goalAnims[i].goalImage, EnumTools.GetUIGoalImg((ItemType)goals[i]));
                    goalAnims[i].complete.gameObject.SetActive(false);
                    //boss次数不一样
                    if (!LevelManager.Instance.IsBossLevel())
                    {
                        goalAnims[i].goalsTxt.gameObject.SetActive(true);
                        goalAnims[i].goalsTxt.text = StrTools.GetNumStr(goalCounts[i]);
                    }
                    else
                    {
                        goalAnims[i].goalsTxt.gameObject.SetActive(false);
                    }
                }
            }

            // Both tweens are killed without completing, so their OnComplete and end callbacks,
            // such as ResetStarFill, do not fire into the new level.
            if (_moveAnimation != null)
            {
                _moveAnimation.Kill(false);
            }

            if (_starFillSequence != null)
            {
                _starFillSequence.Kill(false);
            }

            GoalAnim.s_collectAnimCount = 0;
            SetMoveCount(levelManager.moveLeft);

            // Example with thresholds 1000, 2000 and 3000: maxScore is 3000, the progress values
            // are 0.33, 0.67 and 1, and GetYByPre places the stars at y -29.3, 29.3 and 88.
            _starScores = LevelDataManager.Instance.stars;
            maxScore = _starScores[2]; //获取最高目标分数
            _currentStarIndex = 0;
            _currentStarScore = 0; //当前分数
            LevelManager.Instance.SetBossUIBase(bossBar);
            StarPre.fillAmount = 0; //清空星星显示进度条
            //重置星星位置
            for (int i = 0; i < 3; i++)
            {
                float tempPre = _starScores[i] * 1.0f / maxScore;
                //根据进度获取对应位置信息
                float x = GetXByPre(tempPre);
                float y = GetYByPre(tempPre);
                stars[i].rectTransform.anchoredPosition = new Vector3(x, y, 0);
                stars[i].ResetStar();
            }

            // Level 1 uses ShowStep, which waits a fixed second and shows the goals itself; other
            // levels use ShowNewStep, whose waits scale with game speed.
            if (SceneData.Instance.level == 1)
            {
                TaskManager.Instance.CreateTask(ShowStep(), null);
            }
            else
            {
                TaskManager.Instance.CreateTask(ShowNewStep(), null);
            }            

            // Zeroing the real percent makes the next flag placement start at the bottom of the
            // bar.
            _realPercent = 0;
        }


        /// <summary>
        /// 根据进度计算出对应的X坐标偏移量
        /// </summary>
        /// <param name="pre"></param>
        /// <returns></returns>
        private float GetXByPre(float pre)
        {
            //这里全部变成直的了
            return 0;
        }

        /// <summary>
        ///根据进度计算出对应的Y坐标偏移量 
        /// </summary> 
        private float GetYByPre(float pre)
        {
            // Clamping keeps the flag inside the bar once the score passes the top threshold.
            // Example: pre 0.5 gives -88 + 176 × 0.5 = 0, the middle of the bar, and pre 1.4 is
            // clamped to 1 and gives 88.
            pre=Mathf.Clamp(pre, 0, 1);
            return originalPos+bgWidth*pre;
        }

        /// <summary>
        /// Publishes positions in a fixed order: goal slots first, then the star flag is passed to
        /// ScreenPosManager, after a longer pause the flag moves to the current progress, and last
        /// the move counter pops in. The three waits total 1.0 times GameSpeedManager.TimeScale.
        /// </summary>
        private IEnumerator ShowNewStep()
        {
            ScreenPosManager.Instance.InitGoalPos(this);
            yield return TaskManager.Instance.GetWaitForSecond(0.1f*GameSpeedManager.Instance.TimeScale);
            ScreenPosManager.Instance.InitStarPos(starFlag);
            yield return TaskManager.Instance.GetWaitForSecond(0.6f*GameSpeedManager.Instance.TimeScale);
            RefreshStarFlagPos();
            yield return TaskManager.Instance.GetWaitForSecond(0.3f*GameSpeedManager.Instance.TimeScale);
            OnShowLevelStep(0);
        }

        /// <summary>
        /// Waits one second that is not multiplied by TimeScale, pops in the move counter, then
        /// OnShowGoalEvent registers positions and shows the goal icons.
        /// </summary>
        private IEnumerator ShowStep()
        {
            yield return TaskManager.Instance.GetWaitForSecond(1f);
            OnShowLevelStep(0);
            OnShowGoalEvent(0);
        }

        /// <summary>
        /// 更新分数进度条
        /// </summary>
        private void OnUpdateScore(int param)
        {
            // Killing without completing leaves _currentStarScore at its mid-tween value, so the
            // new tween continues from what is on screen instead of jumping. Example: with 400
            // shown on the way to 800, a new score of 1200 tweens from 400 to 1200 over 0.4 ×
            // TimeScale seconds.
            if (_starFillSequence != null)
                _starFillSequence.Kill(false);
            _starFillSequence = DOVirtual.Float(_currentStarScore, param, 0.4f * GameSpeedManager.Instance.TimeScale, OnScoreBarUpdate)
                .SetEase(Ease.Linear)
                .OnComplete(ResetStarFill);
        }

        private void ResetStarFill()
        {
            _starFillSequence = null;
        }

        /// <summary>
        /// Called on each tween tick with the interpolated score; it updates the fill, lights at
        /// most one star and moves the flag.
        /// </summary>
        private void OnScoreBarUpdate(float val)
        {
            _currentStarScore = val;
            _realPercent = _currentStarScore / maxScore;
            //更新星星进度条
            float percent = _realPercent;
            // Only the fill is capped here; _realPercent stays uncapped for GetYByPre to clamp.
            percent = Mathf.Min(percent, 1.0f);//保证小于等于1
            if (Mathf.Abs(percent - _currentPercent) > 0.001f)
            {
                _currentPercent = percent;
                StarPre.fillAmount = percent;
            }

            //目标分数达到指定值，显示星星亮起特效
            if (_currentStarIndex < 3)
            {
                // Example with thresholds 1000, 2000 and 3000: a tick at 1500 lights star 0 and
                // moves the index to 1, and star 1 waits for a tick at 2000 or more. Stars light
                // strictly in order.
                if (_currentStarScore >= _starScores[_currentStarIndex])
                {
                    stars[_currentStarIndex].PlayWinAnimation(_currentStarIndex);
                    _currentStarIndex++;
                }
            }

            RefreshStarFlagPos();
        }

        /// <summary>
        /// Moves the flag to the current progress and reports its new position to ScreenPosManager.
        /// </summary>
        private void RefreshStarFlagPos()
        {
            float x = GetXByPre(_realPercent);
            float y = GetYByPre(_realPercent);
            starFlag.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, y, 0);
            ScreenPosManager.Instance.SetStarPos(starFlag);
        }

        #endregion

        /// <summary>
        /// count is a goal count from 1 to 4 and picks the matching entry of the six tables.
        /// Example: 3 uses index 2, giving target03 with a 292 by 248 background and a 320 by 270
        /// glow. A count of 0 or above 4 falls outside the tables.
        /// </summary>
        private void SetGoalImg(int count)
        {
            int goalCountIndex = count - 1;
            UITool.ChangeImage(goalBg, goalBGImgs[goalCountIndex]);
            UITool.ChangeImage(goalGlowBg, goalGlowBgBGImgs[goalCountIndex]);
            goalBg.rectTransform.sizeDelta = goalBGSize[goalCountIndex];
            goalBg.rectTransform.anchoredPosition = goalBGPos[goalCountIndex];
            goalGlowBg.rectTransform.sizeDelta = goalGlowBgSize[goalCountIndex];
            goalGlowBg.rectTransform.anchoredPosition = goalGlowBgPos[goalCountIndex];
        }

        protected override void OnInit()
        {
            base.OnInit();
            moveCountGo = GetGameObjectByPath("stepBg/count");
            // The counter stays hidden until OnShowLevelStep pops it in.
            moveCountGo.gameObject.SetActive(false);
            moveCountImgs = new Image[2];
            for (int i = 0; i < 2; i++)
            {
                moveCountImgs[i] = this.GetUIComponentByPath<Image>("stepBg/count/num" + (i + 1));
            }

            moveCountPS = this.GetUIComponentByPath<ParticleSystem>("stepBg//Particle System");

            goalBg = this.GetUIComponentByPath<Image>("goalBg");
            goalGlowBg = this.GetUIComponentByPath<Image>("goalBg/Glow");
            // All four goal slots are created and hidden whatever the level; InitGoalPos and
            // OnShowGoalEvent later place and show the slots in use.
            for (int i = 0; i < 4; i++)
            {
                goalAnims[i] = new GoalAnim();

                Transform goalTempParent = this.GetUIComponentByPath<RectTransform>("goalBg/icon" + (i + 1));
                goalAnims[i].Init(goalTempParent, i);
                goalAnims[i].HideGoal();
            }

            StarPre = this.GetUIComponentByPath<Image>("stepBg/progressBg/fill");
            starFlag = this.GetUIComponentByPath<Transform>("stepBg/progressBg/flag");
            for (int i = 0; i < 3; i++)
            {
                stars[i] = new ScoreStar();
                Transform temp = this.GetUIComponentByPath<Transform>("stepBg/progressBg/star" + (i + 1));
                stars[i].Init(temp);
            }

            bossBar = GetGameObjectByPath("BossBar");

            redBgBtn = this.GetUIComponentByPath<Image>("redBagBtn");
            redBgMoney = this.GetUIComponentByPath<Text>("redBagBtn/moneyBg/count");
            // For this entry type the three star markers are hidden, though the bar still tracks
            // the score.
            if (LevelManager.Instance.LevelEnterType == LevelEnterType.ChineseValentine)
            {
                foreach (var tSocrStar in stars)
                {
                    tSocrStar.HideRoot();
                }
            }

            RefreshRedMoney();
            // Every lookup above comes before these subscriptions because the handlers use those
            // references. Sixteen game events plus the balance handler are subscribed here, and
            // OnDestory removes the same set, so each added event needs a matching removal there.
            GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_STARTLEVEL, OnRefreshUI);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UI_BLOCKCHANING_ADDGOAL, OnGoalChange);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UI_USESTEPPLAY, OnMoveCountChange);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UI_BLOCKCHANING_UPADTESCORE, OnUpdateScore);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UI_USINGPROPSINGAME, OnUsingPropsInGame);
            GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_USINGARTICLEINGAME, OnUsingArticleInGame);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UI_BLOCKCHANING_GUIDE_STATE, OnGuide);
            GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_WINPUZZLE, OnWinGame);
            GameEventManager.Instance.RegitsterEvent(GameEvent.UI_BLOCKMERGE, OnMergeInGame);
            GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_GAMEEND, OnGameEnd);
            GameEventManager.Instance.RegitsterEvent(GameEvent.ShowGoalNew, OnShowGoalNew);
            GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_SKIPLEVEL, OnGameEndSkip);
            GameEventManager.Instance.RegitsterEvent(GameEvent.ACTIVEBOSS, OnActiveBossUI);
            GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_RETRYPLAY, OnRetryPlay);
            GameEventManager.Instance.RegitsterEvent(GameEvent.ShowButton, ShowButton);
            GameEventManager.Instance.RegitsterEvent(GameEvent.HideButton, HidenButton);
            Singleton.Instance.AddClientHandler(UIEventDefine.HongBaoYuEChange, RefreshRedMoney);
            EventTriggerListener.BindClicked(redBgBtn.gameObject, OnClickRedBagBtn);
        }

        /// <summary>
        /// Sends a cash-out request with NotUse set to 1; the reply arrives in ReceiveCashOutData.
        /// </summary>
        private void OnClickRedBagBtn(GameObject go)
        {
            Active_CashOut_Request request = new Active_CashOut_Request(ReceiveCashOutData);
            PHongBao.CTS_HongBao_Get_DangWei_MSG messageData = (PHongBao.CTS_HongBao_Get_DangWei_MSG) request.baseMessage.MessageData;
            messageData.NotUse = 1;
            MsgSender.Instance.Send(request, false);
        }
        
        /// <summary>
        /// A failed send shows a generic tip, a nonzero server error code shows that code's tip,
        /// and a reply without either opens UI 703 with the returned DangWei.
        /// </summary>
        private void ReceiveCashOutData(PHongBao.STC_HongBao_Get_DangWei_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                return;
            }
            if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            LogicHandler.mUIManager.ShowUI(703, msg.DangWei, UICollection.EUIParentType.UI2);
        }

        /// <summary>
        /// The balance (available plus pending, in hundredths of a yuan) shown in yuan.
        /// </summary>
        private void RefreshRedMoney()
        {
            // Refreshed once in OnInit and again on each HongBaoYuEChange client event.
            redBgMoney.text = UITool.GetHundredStr(Bag.Inst.GetItemCount(EItemType.yuEhave) + Bag.Inst.GetItemCount(EItemType.yuEshenHe)) + "<size=24>元</size>";
        }

        private void OnGuide(int param)
        {
            
        }

        private void OnUsingPropsInGame(int param) //使用游戏内道具
        {
        }

        private void OnUsingArticleInGame(int param)
        {
        }


        private void OnFailGame(int param)
        {
        }

        private void OnWinGame(int param)
        {
        }

        /// <summary>
        /// 游戏界面消除方块回调
        /// </summary>
        /// <param name="param">参数</param>
        private void OnMergeInGame(int param)
        {
        }


        /// <summary>
        /// 初始化目标位置
        /// </summary>
        public void InitGoalPos()
        {
            // Layout depends on the count: one goal sits alone at scale 0.8, two sit in a row at y
            // -75, and three or four fill a 2 by 2 grid at x 128 and 200 and y -70 and -150, at
            // scale 0.7.
            int goalCount = LevelDataManager.Instance.goalCount.Length;
            SetGoalImg(goalCount);
            if (goalCount == 1)
            {
                goalAnims[0].rectTransform.anchoredPosition = new Vector3(128f, -75f, 0);
                goalAnims[0].rectTransform.localScale = Vector3.one * 0.8f;
            }
            else if (goalCount == 2)
            {
                goalAnims[0].rectTransform.anchoredPosition = new Vector3(120f, -75f, 0);
                goalAnims[1].rectTransform.anchoredPosition = new Vector3(200f, -75f, 0);
                goalAnims[0].rectTransform.localScale = Vector3.one * 0.7f;
                goalAnims[1].rectTransform.localScale = Vector3.one * 0.7f;
            }
            else if (goalCount == 3)
            {
                goalAnims[0].rectTransform.anchoredPosition = new Vector3(128, -70f, 0);
                goalAnims[1].rectTransform.anchoredPosition = new Vector3(200, -70f, 0);
                goalAnims[2].rectTransform.anchoredPosition = new Vector3(128, -150f, 0);
                goalAnims[0].rectTransform.localScale = Vector3.one * 0.7f;
                goalAnims[1].rectTransform.localScale = Vector3.one * 0.7f;
                goalAnims[2].rectTransform.localScale = Vector3.one * 0.7f;
            }
            else if (goalCount == 4)
            {
                goalAnims[0].rectTransform.anchoredPosition = new Vector3(128, -70f, 0);
                goalAnims[1].rectTransform.anchoredPosition = new Vector3(200, -70f, 0);
                goalAnims[2].rectTransform.anchoredPosition = new Vector3(128, -150f, 0);
                goalAnims[3].rectTransform.anchoredPosition = new Vector3(200, -150f, 0);
                goalAnims[0].rectTransform.localScale = Vector3.one * 0.7f;
                goalAnims[1].rectTransform.localScale = Vector3.one * 0.7f;
                goalAnims[2].rectTransform.localScale = Vector3.one * 0.7f;
                goalAnims[3].rectTransform.localScale = Vector3.one * 0.7f;
            }

            // All four slot positions are published even when fewer are in use, so gameGoalPos
            // needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                ScreenPosManager.Instance.gameGoalPos[i].position = goalAnims[i].goalImage.transform.position;
            }

            // The counter's world position is published as well, for whatever moves toward the
            // step display.
            ScreenPosManager.Instance.movePos.position = moveCountGo.transform.position;
        }

        public void OnDestory()
        {
            // Kill(false) stops the shake without completing it, so its restart callback does not
            // run after destruction.
            if (_moveAnimation != null)
                _moveAnimation.Kill(false);
        
            GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_STARTLEVEL, OnRefreshUI);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UI_BLOCKCHANING_ADDGOAL, OnGoalChange);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UI_USESTEPPLAY, OnMoveCountChange);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UI_BLOCKCHANING_UPADTESCORE, OnUpdateScore);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UI_USINGPROPSINGAME, OnUsingPropsInGame);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_USINGARTICLEINGAME, OnUsingArticleInGame);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UI_BLOCKCHANING_GUIDE_STATE, OnGuide);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_WINPUZZLE, OnWinGame);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.UI_BLOCKMERGE, OnMergeInGame);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_GAMEEND, OnGameEnd);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.ShowGoalNew, OnShowGoalNew);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_SKIPLEVEL, OnGameEndSkip);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.ACTIVEBOSS, OnActiveBossUI);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_RETRYPLAY, OnRetryPlay);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.ShowButton, ShowButton);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.HideButton, HidenButton);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.HongBaoYuEChange, RefreshRedMoney);
        }

        /// <summary>
        /// Registers goal and star positions, places the flag, then shows a goal icon for each
        /// entry of goalCounts, which must therefore hold at most four entries.
        /// </summary>
        private void OnShowGoalEvent(int tempParam)
        {
            ScreenPosManager.Instance.InitGoalPos(this);
            ScreenPosManager.Instance.InitStarPos(starFlag);
            RefreshStarFlagPos();
            int goalCount = LevelManager.Instance.goalCounts.Length;
            for (int i = 0; i < goalCount; i++)
            {
                goalAnims[i].ShowGoal();
            }   
        }

        /// <summary>
        /// A param of 0 makes each active goal fly in, 1 shows it directly, and any other value
        /// does nothing.
        /// </summary>
        private void OnShowGoalNew(int tempParam)
        {
            int goalCount = LevelManager.Instance.goalCounts.Length;
            for (int i = 0; i < goalCount; i++)
            {
                if (tempParam == 0)
                {
                    goalAnims[i].StartFly();
                }
                else if(tempParam == 1)
                {
                    goalAnims[i].SimpleShow();
                }
            }
        }

        /// <summary>
        /// Pops the counter in: it starts at scale 0.1, overshoots to 1.5 in 0.3 s and settles to 1
        /// in 0.1 s, both with OutBack easing.
        /// </summary>
        private void OnShowLevelStep(int tempParam)
        {
            moveCountGo.SetActive(true);
            RectTransform moveCountRect = moveCountGo.GetComponent<RectTransform>();
            moveCountRect.localScale = Vector3.one*0.1f;
            Sequence tween = DOTween.Sequence();
            tween.Append(moveCountRect.DOScale(1.5f, 0.3f).SetEase(Ease.OutBack));
            // The callback only clears the local variable; the sequence is kept in no field, so
            // nothing else can kill it.
            tween.Append(moveCountRect.DOScale(1, 0.1f).SetEase(Ease.OutBack)).AppendCallback(delegate
            {
                tween = null;
            });
        }

        /// <summary>
        /// Falls back to the world origin when the counter object was not found.
        /// </summary>
        public Vector3 GetStepTransform()
        {
            if (moveCountGo != null)
            {
                return moveCountGo.transform.position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Shows 0 on the counter; SetMoveCount changes only the display, not
        /// LevelManager.moveLeft.
        /// </summary>
        public void OnGameEndSkip(int param)
        {
            SetMoveCount(0);
        }

        /// <summary>
        /// param 0 hides the goal panel and any other value shows it; the boss bar follows the same
        /// value only in boss levels.
        /// </summary>
        public void OnActiveBossUI(int param)
        {
            goalBg.gameObject.SetActive(param == 0 ? false : true);
            if(LevelManager.Instance.IsBossLevel())
            bossBar.SetActive(param == 0 ? false : true);
        }

        private void OnRetryPlay(int param)
        {
            goalGlowBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// index is ignored; the panel moves to the BG layer at sibling index 1.
        /// </summary>
        void ShowButton(int index)
        {
            LayerManager.Instance.ChangeLayer(gameObject.transform,GameLayer.BG);
            gameObject.transform.SetSiblingIndex(1);
        }

        /// <summary>
        /// Only indices 1 to 4 move the panel back to the UI layer; any other value leaves it where
        /// ShowButton put it.
        /// </summary>
        void HidenButton(int index)
        {
            if(index<1 || index > 4)
            {
                return;
            }

            LayerManager.Instance.ChangeLayer(gameObject.transform,GameLayer.UI);
        }
	}
}
