/*
 * Shows an out-of-moves popup that grants five more moves. The moves come either from spending an
 * owned five-step item or from a rewarded ad, which also gives the bonus items in the Conflose row
 * for the current purchase count. SetLevel picks the right-hand layout and slides the panel in. A
 * successful item use or ad reward sets buyDone, and the shared close path then plays the
 * slide-out, flies an effect to the board, hands bonus items to the level and resumes play.
 * Closing without a reward opens LoseClearPanel with the stored level and callback. Ad results
 * arrive asynchronously through a client handler registered in OnInit and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ExtraFiveStepsPanel : BaseUIPanel
    {
        /// <summary>
        /// True once moves have been granted by an item or an ad. ClosedPanel2 reads it to choose
        /// between the reward sequence and the lose panel. SetLevel clears it, and so does a failed
        /// item use.
        /// </summary>
        private bool buyDone = false;
        /// <summary>
        /// Blocks repeated clicks on the use-item button. It is cleared only in OnHide, so it stays
        /// set for the rest of one showing.
        /// </summary>
        private bool buyed = false;
        
        private bool isGiveItemLevel = false; // 是否满足额外赠送道具的条件

        /// <summary>
        /// Level passed to SetLevel, later forwarded to LoseClearPanel.Refresh when the player
        /// declines.
        /// </summary>
        private int levelValue;
        List<int> costList;
        /// <summary>
        /// Handed on to LoseClearPanel, so it only takes effect when the panel closes without a
        /// reward.
        /// </summary>
        private Action callBack;

        
        //右侧菜单的购买型
        private Text costValueDes;
        public GameObject noHaveFiveItemShow;
        private Button adPlayBtn;
        private Image adCameraIcon;
        private Text adCount;
        private Image wuxianCount;
        
        //右侧使用型
        public GameObject haveFiveItemShow;
        private Text fiveItemCount;
        private GameObject fiveItemLimit;
        private Text fiveItemLimitTime;
        private float timer = 0;
        
        private int originalId;//使用的限时道具的原型id

        private Button playBtn2;
        private Button closedBtn;
        
        //基础布局元素
        private Text leftCount;
        /// <summary>
        /// Four reward layouts, indexed by how many bonus items a Conflose row carries (0 to 3). At
        /// most one is filled at a time.
        /// </summary>
        private List<StepContainer> prefabList;

        private GameObject fiveStepEffectGo;
        private Animator fiveStepEffectAnim;

        /// <summary>
        /// Seconds the effect animates in place before flying. It is multiplied by the game-speed
        /// time scale when used.
        /// </summary>
        private const float WAIT_TIME = 1.0f;
        private const float FLY_TIME = 0.5f;
        
        /// <summary>
        /// Stays null on the owned-item path, which makes PutItemToGame add nothing there.
        /// </summary>
        Conflose loseData;  //当前关卡的购买信息

        /// <summary>
        /// 最多看广告的次数
        /// </summary>
        private int maxWatchAdCount;

        private Sequence closeSeq;


        /// <summary>
        /// Resolves every child widget by path once, builds the reward containers, binds the
        /// buttons and registers the ad reward handler. The widgets must be resolved before
        /// binding, because BindClicked uses their game objects.
        /// </summary>
        protected override void OnInit()
        {
            //右侧菜单基本元素
            costValueDes = GetUIComponentByPath<Text>("playBtn/Coin/Text");

            //购买型右侧菜单
            noHaveFiveItemShow = GetGameObjectByPath("NoHaveFiveItemShow");
            adPlayBtn = GetUIComponentByPath<Button>("NoHaveFiveItemShow/btnGo/adPlayBtn");
            adCameraIcon =GetUIComponentByPath<Image>("NoHaveFiveItemShow/btnGo/adPlayBtn/Coin");
            adCount = GetUIComponentByPath<Text>("NoHaveFiveItemShow/btnGo/adPlayBtn/countBg/count/Text");
            wuxianCount = GetUIComponentByPath<Image>("NoHaveFiveItemShow/btnGo/adPlayBtn/countBg/wuxianci");
            
            //使用型
            haveFiveItemShow = GetGameObjectByPath("HaveFiveItemShow");
            playBtn2 = GetUIComponentByPath<Button>("HaveFiveItemShow/playBtn2");
            fiveItemCount = GetUIComponentByPath<Text>("HaveFiveItemShow/count/countTxt");
            fiveItemLimit = GetGameObjectByPath("HaveFiveItemShow/prop/limit");
            fiveItemLimitTime = GetUIComponentByPath<Text>("HaveFiveItemShow/prop/limit/Text");
            
            originalId = 53;

            costList = new List<int> {100, 200, 300, 400, 500 };

            closedBtn = GetUIComponentByPath<Button>("closedBtn");

            // The list order matches the bonus item count, and InitItem receives that index.
            prefabList = new List<StepContainer>
            {
                Make<StepContainer>("NoHaveFiveItemShow/OnlyFiveStep"),
                Make<StepContainer>("NoHaveFiveItemShow/FiveStepAndOneItem"),
                Make<StepContainer>("NoHaveFiveItemShow/FiveStepAndTwoItem"),
                Make<StepContainer>("NoHaveFiveItemShow/FiveStepAndThreeItem"),
            };
            for (var i = 0; i < prefabList.Count; i++)
            {
                prefabList[i].InitItem(i);
            }

            fiveStepEffectGo = GetGameObjectByPath("FiveStep");
            fiveStepEffectAnim = GetUIComponent<Animator >("FiveStep");
            
            maxWatchAdCount = PackagedParam.FIVE_AD_WATCH_MAX_COUNT();

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);

            EventTriggerListener.BindClicked(adPlayBtn.gameObject, OnADPlayBtnClicked);

            EventTriggerListener.BindClicked(playBtn2.gameObject, OnUseFiveItemClicked);

            // The handler stays registered for the panel's whole life and receives every ad type,
            // so OnADPlayCompleted filters for its own.
            Singleton.Instance.AddClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI,OnADPlayCompleted);
        }

        private void InitYiYuanView()
        {
        }

        private void ClickBuyBtn(GameObject obj)
        {
           
        }

        public void SetClosedCallback(Action callBack)
        {
            this.callBack = callBack;
        }

        protected override void OnShow(object param = null)
        {
            PlaySound();
            // Parks the root off-screen at local x -750, so the next slide-in starts from the
            // left.
            mRoot.transform.localPosition = new Vector3(-750, 0, -2);
        }

        void PlaySound()
        {
            SoundManager.Instance.PlayAcco(SoundType.Game_OpenExterFive);
        }

        /// <summary>
        /// Call this after the panel is shown. It resets per-showing reward state so nothing
        /// carries over from an earlier showing. It then chooses the layout by whether the bag
        /// holds any five-step items, and starts the slide-in.
        /// </summary>
        public void SetLevel(int level)
        {
            buyDone = false;
            loseData = null;
            int times = LevelManager.Instance.curBuyStep;

            isGiveItemLevel = times < 5;
            
            int fiveItemNum = RealBagUtil.GetItemCount(EItemType.FiveStep);
            if (fiveItemNum > 0)
            {
                OnShowHaveFiveItemPanel(fiveItemNum);
            }
            else
            {
                OnShowNoHaveFiveItemPanel();
            }

            levelValue = level;
            PlayDialogInAnimation();
        }

        /// <summary>
        /// Shows the use-item layout with the owned count. The limit badge appears only when a
        /// time-limited variant of the item exists for originalId.
        /// </summary>
        private void OnShowHaveFiveItemPanel(int count)
        {
            haveFiveItemShow.SetActive(true);
            fiveItemCount.text = count.ToString();
            noHaveFiveItemShow.SetActive(false);
            
            //配置限时道具
            var hasLimitProp = DBLimitItemMgr.Instance.HasOriginalItem(originalId);
            if (hasLimitProp)
            {
                timer = WAIT_TIME;
                fiveItemLimit.SetActive(true);
            }
            else
            {
                fiveItemLimit.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the buy layout from the Conflose row for the current purchase count. Counts
        /// larger than the table size are clamped to it. For example, a curBuyStep of 9 with 6 rows
        /// looks up 6.
        /// </summary>
        private void OnShowNoHaveFiveItemPanel()
        {
            haveFiveItemShow.SetActive(false);
            int times = LevelManager.Instance.curBuyStep;
            if (times > Conflose.array.Count)
            {
                times = Conflose.array.Count;
            }

            loseData = Conflose.Get(times);
            
            // Refreshes the daily ad counter and the button look before the reward containers are
            // filled.
            EnterADBuyState(true);

            // On the first purchase, only container 0 is shown, filled with the row's items
            // whatever their number.
            if (times == 1)
            {
                for (var i = 0; i < prefabList.Count; i++)
                {
                    if (i == 0)
                    {
                        prefabList[i].OnUpdateContainer(loseData.item,loseData.itemnum);
                    }
                    else
                    {
                        prefabList[i].OnHideContainer();
                    }
                }
            }
            else
            {
                // On later purchases, the container whose index equals the row's item count is
                // shown. For example, a row with two items fills FiveStepAndTwoItem. A row with
                // four or more items matches no index and leaves every container hidden.
                var isFirst = true;
                for (var i = 0; i < prefabList.Count; i++)
                {
                    if (i == loseData.item.Length&&isFirst)
                    {
                        isFirst = false;
                        prefabList[i].OnUpdateContainer(loseData.item,loseData.itemnum);
                    }
                    else
                    {
                        prefabList[i].OnHideContainer();
                    }
                }
            }
            noHaveFiveItemShow.SetActive(true);
        }

        /// <summary>
        /// Disables the reward buttons while the panel slides to world x 0 over 1.5 s with an
        /// OutBack overshoot of 0.8. Closing stays possible during the slide. The buttons are
        /// re-enabled when the sequence completes.
        /// </summary>
        public void PlayDialogInAnimation()
        {
            var inSeq = DOTween.Sequence();
            inSeq.OnStart(() =>
            {
                ADPlayBtnInteractable(false);
                NoCountGoActive(false);
                playBtn2.interactable = false;
                closedBtn.interactable = true;
            });
            
            var tween = mRoot.transform.DOMoveX(0, 1.5f).SetEase(Ease.OutBack);
            tween.easeOvershootOrAmplitude = 0.8f;
            inSeq.Append(tween);
            inSeq.SetEase(Ease.Linear);
            inSeq.OnComplete(() =>
            {
                ADPlayBtnInteractable(true);
                playBtn2.interactable = true;
                inSeq = null;
            });
        }

        /// <summary>
        /// Slides the root to local x 750 over 0.8 s and returns the sequence. Callers can append
        /// further steps in the same frame because DOTween starts sequences on a later update.
        /// </summary>
        public Sequence PlayDialogOutAnimation()
        {
            var outSeq = DOTween.Sequence();
            var tween = mRoot.transform.DOLocalMoveX(750, 0.8f).SetEase(Ease.InBack);
            tween.easeOvershootOrAmplitude = 0.8f;
            outSeq.Append(tween);
            return outSeq;
        }


        /// <summary>
        /// Spends one five-step item. On success it announces five extra moves, counts the use and
        /// closes through the reward path. On failure it clears buyDone and swaps to the ad layout
        /// instead.
        /// </summary>
        void OnUseFiveItemClicked(GameObject go)
        {
            if (buyed)
                return;
            
            buyed = true;
            buyDone = true;
            
            playBtn2.interactable = false;
            // Usage reason label, built from the player's current level item count.
            var mapIndexStr = "等级_" + Bag.Inst.GetItemCount(EItemType.Level);
            timer = -100;
            if (RealBagUtil.UseItem(EItemType.FiveStep, 1, mapIndexStr))
            {
                GameEventManager.Instance.Fire(GameEvent.EXFIVESTEP_COUNT,   5);
                LevelManager.Instance.useFiveStep++;
                ClosePanel(false);
            }else{
                buyDone = false;
                OnShowNoHaveFiveItemPanel();
            }
        }

        /// <summary>
        /// Clears the double-click guard so the item can be used again on the next showing.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            buyed = false;
        }

        void OnBuyBtnClicked(GameObject go)
        {
            int time = LevelManager.Instance.curBuyStep;

            EItemType costType = (EItemType)loseData.costWay;
            if (costType == EItemType.Coins)
            {
                if (Bag.Inst.GetItemCount(EItemType.Coins) < loseData.num)
                {
                    SimpleTipPanel.Show(PackagedErrorCode.COIN_NO_ENOUGH_toString());
                    return;
                }
                
                switch (time)
                {
                    case 1:
                        Bag.Inst.ReduceItemCount(EItemType.Coins, loseData.num,"第一次加5步");
                        break;
                    case 2:
                        Bag.Inst.ReduceItemCount(EItemType.Coins, loseData.num,"第二次加5步");
                        break;
                    case 3:
                        Bag.Inst.ReduceItemCount(EItemType.Coins, loseData.num,"第三次加5步");
                        break; 
                    case 4:
                        Bag.Inst.ReduceItemCount(EItemType.Coins, loseData.num,"第四次加5步");
                        break;
                    case 5:
                        Bag.Inst.ReduceItemCount(EItemType.Coins, loseData.num,"第五次加5步");
                        break;
                    default:
                        Bag.Inst.ReduceItemCount(EItemType.Coins, loseData.num,"大于第五次");
                        break;
                }
                
                DBGameLogManager.Instance.AddBuyExtraLog(time);
                buyDone = true;
                adPlayBtn.interactable = false;
                ClosePanel(false);
                LevelManager.Instance.curBuyStep+=1;
            }
            else
            {
                if (Bag.Inst.GetItemCount(EItemType.FakeDiamond) < loseData.num)
                {
                    SimpleTipPanel.Show(PackagedErrorCode.DIMOND_NOT_ENOUCH_toString());
                    return;
                }else
                {
                    if (time > 6)
                    {
                        time = 6;
                    }
                    string str = "";
                    switch (time)
                    {
                        case 1:
                            str = "第一次加5步";
                            break;
                        case 2:
                            str = "第二次加5步";
                            break;
                        case 3:
                            str = "第三次加5步";
                            break; 
                        case 4:
                            str = "第四次加5步";
                            break;
                        case 5:
                            str = "第五次加5步";
                            break;
                        default:
                            str = "大于第五次";
                            break;
                    }
                    Bag.Inst.ReduceItemCount(EItemType.FakeDiamond, loseData.num,str);
                    
                    DBGameLogManager.Instance.AddBuyExtraLog(time);
                    buyDone = true;
                    adPlayBtn.interactable = false;
                    ClosePanel(false);
                    LevelManager.Instance.curBuyStep+=1;
                }
                
                
            }
        }

        /// <summary>
        /// Requests a rewarded ad only when the network check passes and the purchase count is
        /// within the limit. For example, with a limit of 3 and curBuyStep 4, only the tip appears.
        /// The reward itself arrives later in OnADPlayCompleted.
        /// </summary>
        private void OnADPlayBtnClicked(GameObject go)
        {
            if (!ADManager.Instance.CheckNet())
            {
                return;
            }

            if (LevelManager.Instance.curBuyStep > maxWatchAdCount)
            {
                SimpleTipPanel.Show(PackagedErrorCode.FIVE_OVER_WATCH_AD_ERROR_toString());
                return;
            }
            
            SDKUtil.ShowAD(POthers.EADType.GameAdaddFiveStep);
            
            SDKLogUtil.getInstance().LogAdvertisement("6", "", "0", "", "");
        }

        /// <summary>
        /// Ignores rewards for other ad types. buyDone must be set before ClosePanel so the close
        /// path takes the reward branch. loseData here is the row chosen when the ad layout was
        /// built.
        /// </summary>
        private void OnADPlayCompleted(POthers.EADType index)
        {
            if (index == POthers.EADType.GameAdaddFiveStep)
            {
                SDKLogUtil.getInstance().LogAdvertisement("6", "", "1", "", "");
                
                buyDone = true;
                ADPlayBtnInteractable(false);
                ClosePanel(false);
                LevelManager.Instance.curBuyStep++;

                // Decrements the stored ad counter only when NoADItem holds. The result is clamped
                // to the range 0 to loseData.adCount, so a count of 0 stays 0.
                if (NoADItem())
                {
                    int curCount = Bag.Inst.GetItemCount(EItemType.AD2AddFiveStepCount);
                    Bag.Inst.SetItemData(EItemType.AD2AddFiveStepCount, Mathf.Clamp(curCount - 1, 0, loseData.adCount), true);
                }

                string str = "";

                // Logs the row's bonus items as "(item,num)" pairs separated by spaces.
                for (var i = 0; i < loseData.item.Length; i++)
                {
                    str += "(";
                    str += loseData.item[i];
                    str += ",";
                    str += loseData.itemnum[i];
                    str += ")  ";
                }

                SDKLogUtil.getInstance().LogAdvertisement("6", "", "2", str,"");
            }
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // Disabled first so a second click cannot start another close sequence.
            closedBtn.interactable = false;
            ClosePanel(true);
        }

        /// <summary>
        /// The isClosed argument is not read. Every close goes through ClosedPanel2.
        /// </summary>
        private void ClosePanel(bool isClosed)
        {
            ClosedPanel2();
        }

        /// <summary>
        /// Builds the slide-out and appends either the effect flight or an immediate hide; both
        /// branches end by hiding this panel. OnComplete fires after all appended steps. At that
        /// point it either opens LoseClearPanel or grants items and resumes the level after 0.2 s.
        /// </summary>
        void ClosedPanel2()
        {
            var outTween = PlayDialogOutAnimation();
                
            if (buyDone)
            {
                ShowFiveStepAnim(outTween);
            }
            else
            {
                outTween.AppendCallback(() =>
                {
                    mUIManager.HideUI((int) UIConst.StagePanelId.ExtraFiveStepsPanel, UICollection.EUIParentType.UICanvas);
                });
            }

            outTween.OnComplete(() =>
            {
                if (!buyDone)
                {
                    LoseClearPanel loseClearPanel = (LoseClearPanel)mUIManager.ShowUI((int)UIConst.StagePanelId.LoseClearPanel, null, UICollection.EUIParentType.UI2);
                    loseClearPanel.Refresh(levelValue, false);
                    loseClearPanel.SetCloseCallback(callBack);
                }
                else
                {
                    PutItemToGame();
                    SoundManager.Instance.PlayAcco(SoundType.Game_UsingExterFive);
                    LevelManager.Instance.ContinueLevelDelay(0.2f);
                    SoundManager.Instance.PlaySong();
                }
            });
        }

        /// <summary>
        /// Appends the reward effect to the close sequence. The effect is placed at local x -750
        /// and its animator runs at the current game speed for WAIT_TIME × TimeScale. The animator
        /// is then frozen, and the effect flies to movePos while shrinking to zero over FLY_TIME ×
        /// TimeScale. With a TimeScale of 1, that is a 1.0 s hold followed by a 0.5 s flight.
        /// </summary>
        private void ShowFiveStepAnim(Sequence sequence)
        {
            sequence.AppendCallback(() =>
            {
                fiveStepEffectGo.gameObject.transform.localPosition = new Vector3(-750,0,0);
                fiveStepEffectGo.gameObject.transform.localScale = Vector3.one;
                fiveStepEffectGo.gameObject.SetActive(true);
                fiveStepEffectAnim.enabled = true;
                fiveStepEffectAnim.speed = GameSpeedManager.Instance.CurSpeed;
            });
            
            sequence.AppendInterval(WAIT_TIME * GameSpeedManager.Instance.TimeScale);

            sequence.AppendCallback(() =>
            {
                fiveStepEffectAnim.enabled = false;
            });
            
            sequence.AppendCallback(() =>
            {
                fiveStepEffectGo.transform.DOMoveX(ScreenPosManager.Instance.movePos.position.x, FLY_TIME * GameSpeedManager.Instance.TimeScale);
                fiveStepEffectGo.transform.DOMoveY(ScreenPosManager.Instance.movePos.position.y, FLY_TIME * GameSpeedManager.Instance.TimeScale);
                fiveStepEffectGo.transform.DOScale(Vector2.zero, FLY_TIME * GameSpeedManager.Instance.TimeScale);
            });
            
            // The flight tweens run outside the sequence. This interval of equal length makes the
            // sequence wait for them before hiding anything.
            sequence.AppendInterval(FLY_TIME * GameSpeedManager.Instance.TimeScale);
            
            sequence.AppendCallback(() =>
            {
                fiveStepEffectGo.gameObject.SetActive(false);
                mUIManager.HideUI((int) UIConst.StagePanelId.ExtraFiveStepsPanel, UICollection.EUIParentType.UICanvas);
            });
        }

        /// <summary>
        /// Applies the row's bonus items to the running level. Item ids are parsed from their
        /// string form. Hammer, anvil and glove become temporary props with the given count.
        /// Rocket, bomb and disco ball are queued as prepare items once per unit. Other types are
        /// skipped.
        /// </summary>
        private void PutItemToGame()
        {
            if (loseData != null)
            {
                for (var i = 0; i < loseData.item.Length; i++)
                {
                    EItemType item = (EItemType)int.Parse(loseData.item[i].ToString());
                    int count = loseData.itemnum[i];
                    
                    switch (item)
                    {
                        case EItemType.Hammer:
                            PropManager.Instance.AddTmpHammer(count);
                            break;
                        case EItemType.Anvil:
                            PropManager.Instance.AddTmpAnvil(count);
                            break;  
                        case EItemType.BoxingGlove:
                            PropManager.Instance.AddTmpGlove(count);
                            break;
                        case EItemType.Rocket:
                            for (int j = 0; j < count; j++)
                            {
                                LevelManager.Instance.AddPrepareItem(EItemType.Rocket);
                            }
                            break;
                        case EItemType.Bomb:
                            for (int j = 0; j < count; j++)
                            {
                                LevelManager.Instance.AddPrepareItem(EItemType.Bomb);
                            }
                            break;
                        case EItemType.DiscoBall:
                            for (int j = 0; j < count; j++)
                            {
                                LevelManager.Instance.AddPrepareItem(EItemType.DiscoBall);
                            }
                            break;
                    }
                }
            }
            
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI,OnADPlayCompleted);
        }

        /// <summary>
        /// Shows the ad button with the stored ad count. The sprite is green while curBuyStep is at
        /// most maxWatchAdCount and grey otherwise. The button stays interactable even when grey,
        /// so a click can still show the limit tip. resetPos parks the root off-screen at (-750,
        /// 90).
        /// </summary>
        private void EnterADBuyState(bool resetPos=true)
        {
            CheckResetADCount();

            adPlayBtn.gameObject.SetActive(true);

            var img = adPlayBtn.GetComponent<Image>();
            var count = Bag.Inst.GetItemCount(EItemType.AD2AddFiveStepCount);
            wuxianCount.gameObject.SetActive(true);
            // Deactivating countBg, the count text's grandparent, hides both the number and the
            // wuxianci image under it, even though their own objects are set active.
            adCount.transform.parent.parent.gameObject.SetActive(false);
            adCount.transform.parent.gameObject.SetActive(true);
            adCount.text = count.ToString();
            var showAd = LevelManager.Instance.curBuyStep <= maxWatchAdCount;
            adPlayBtn.interactable = true;
            UITool.ChangeImage(img, showAd ? "base_btn_lv01" : "base_btn_hui01");
            img.raycastTarget = true;
            UITool.ChangeImage(adCameraIcon, "yiyuan_icon_cx");
            if (resetPos)
            {
                mRoot.transform.localPosition = new Vector3(-750, 90, 0);
            }
        }

        private void EnterOtherBuyState()
        {
            adPlayBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// When the stored timestamp falls on an earlier day, the ad counter is set to curBuyStep
        /// and the timestamp is replaced with the current server time.
        /// </summary>
        private void CheckResetADCount()
        {
            long timeStamp = int.Parse(Bag.Inst.GetItemData(EItemType.AD2ADDFiveStepTimeStamp));
            if (TimeUtil.IsCrossDay(timeStamp))
            {
                Bag.Inst.SetItemData(EItemType.AD2AddFiveStepCount, LevelManager.Instance.curBuyStep);
                Bag.Inst.SetItemData(EItemType.AD2ADDFiveStepTimeStamp, TimeUtil.GetSyncEndServerTime());
            }
        }

        /// <summary>
        /// Keeps UIButtonScale in step with the button state so a disabled button does not animate
        /// presses.
        /// </summary>
        private void ADPlayBtnInteractable(bool value)
        {
            adPlayBtn.interactable = value;
            var scaler = adPlayBtn.GetComponent<UIButtonScale>();
            scaler.enabled = adPlayBtn.interactable;
        }

        private void NoCountGoActive(bool value = true)
        {

            if (value && IsYiYuanActOpen())
            {
                int curCount = Bag.Inst.GetItemCount(EItemType.AD2AddFiveStepCount);
                var flag = loseData != null && loseData.adPlay == 1 && NoADItem() && !(curCount > 0);
            }
            else
            {
            }
        }

        /// <summary>
        /// True when the player's level reaches the configured opening level and ShopService has
        /// data for the offer.
        /// </summary>
        private bool IsYiYuanActOpen()
        {
            var cur = Bag.Inst.GetItemCount(EItemType.Level);
            return cur >=PackagedParam.YI_YUAN_GOU_OPEN_LEVEL() &&  SingletonBase<ShopService>.Instance.YiYuanData() != null;
        }
        
        /// <summary>
        /// True when the offer is closed or has no data. Otherwise it returns whether the offer can
        /// still be bought.
        /// </summary>
        private bool NoADItem()
        {
            if (!IsYiYuanActOpen())
            {
                return true;
            }
            var data = SingletonBase<ShopService>.Instance.YiYuanData();
            if (data == null)
            {
                return true;
            }
            return data.CanBuy();
        }
        
        private void OnBuyADItemSucess()
        {
            EnterADBuyState(resetPos:false);
            ADPlayBtnInteractable(true);
            NoCountGoActive(false);
        }
    }
}
