/*
 * Runs a lottery wheel popup whose eight slots, fragment progress bar, countdown and button states
 * are all drawn from the shared TurntableActData. Refresh redraws the panel on show, on the
 * data-load event, when the cooldown runs out and after each spin. A draw starts from a button or
 * a finished ad and goes through SendLotteryRequest to the server. OnLotteryResponse copies the
 * result into actData, then TurntableRotation saves the reward and animates the wheel, and
 * ShowRewardPanel and OnRewaedClosedCallback finish the sequence. isPause stays false for the
 * whole spin and blocks closing, claiming and new draws until the reward panel appears.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IxroLia;
using PDef;
using PFeatures;
using POthers;

namespace IxroLia
{
    public class TurntablePanel : BaseUIPanel
    {
        //大框图标
        Image fragmentFrame;

        //碎片进度
        Text fragmentValue;

        //进度描边
        Outline fragmentOutLine;

        GameObject fragProgress;

        Text fragmentTipTxt;

        //滑动式进度
        RectTransform fragProgressLifeFill;

        /// <summary>
        /// starProgressY and endProgressY are the local Y of the fill at zero and at full progress,
        /// so the fill slides across 128 units.
        /// </summary>
        float starProgressY = -78f;

        float endProgressY = 50f;

        //进度条特效
        GameObject FillFx;

        Image closedBtn;

        Image lotteryBtn;
        Image adLotteryBtn;
        Image adLotteryIcon;

        /// <summary>
        /// Records whether the last draw sent was paid for by an ad; it is read only to pick ad log
        /// events.
        /// </summary>
        bool adLotteryFlag = false;

        Transform turnTable;
        Transform table;
        /// <summary>
        /// Eight wheel slots, matched by index both to the first eight children of table and to the
        /// entries of actData.dataList.
        /// </summary>
        TurnTableItem[] itemArray = new TurnTableItem[8];

        GameObject waittingGo;

        GameWaittingPanel waittingPanel;

        HomePanel homePanel;
        TopBasicPanel topPanel;

        GameObject countBg;

        Transform countDesParent;

        Text countDes;
        Text cdTime;
        //免费次数或者冷却时间

        bool isCheckFlag;

        /// <summary>
        /// One gray material shared by both draw buttons and the ad icon while drawing is not
        /// allowed; setting material back to null restores their default look.
        /// </summary>
        private Material grayMaterial = new Material(Shader.Find("Sprites/Gray"));

        GameObject idleEffect;
        GameObject turnEffect0;
        GameObject turnEffect1;
        GameObject winEffect;
        ParticleSystem[] turnEffect0Particles;
        ParticleSystem[] turnEffect1Particles;

        GameObject gainEffect;

        Transform coinParent;

        TurntableActData actData;

        /// <summary>
        /// Set when the saved reward is FakeDiamond, so that the diamond fly-in plays after the
        /// reward panel closes; it is cleared on show and after the fly-in is triggered.
        /// </summary>
        bool isRewDiamond;

        Coroutine coroutineSound;

        #region 转盘属性
        /// <summary>
        /// True while the wheel is idle; set false when a spin starts and true again one second
        /// after the wheel stops.
        /// </summary>
        bool isPause = true;
        /// <summary>
        /// cyclesNum is the number of full turns before landing, and duration is the spin time in
        /// seconds.
        /// </summary>
        int cyclesNum = 5;
        float duration = 4.55f;

        /// <summary>
        /// Seconds left on the cooldown, recomputed every frame while isCheckFlag is set.
        /// </summary>
        int cdLeft;
        int index;
        /// <summary>
        /// Zero-based index of the winning slot, 0 to 7.
        /// </summary>
        int lotterySlot;

        PDef.DItem rewardInfo = new PDef.DItem();

        /// <summary>
        /// Tweened between 1 and 3 during a spin and applied as the particle simulation speed.
        /// </summary>
        float turnSpeed = 1f;
        #endregion

        /// <summary>
        /// Handle of the coin fly-in coroutine, which OnHide stops.
        /// </summary>
        Coroutine coroutine;

        protected override void OnInit()
        {
            actData = ActData.Get<TurntableActData>();

            fragProgress = GetGameObjectByPath("bg0/pointer/progress");

            fragmentFrame = GetUIComponentByPath<Image>("bg0/pointer/lifebg");
            fragmentValue = GetUIComponentByPath<Text>("bg0/pointer/progress/value");
            fragmentOutLine = GetUIComponentByPath<Outline>("bg0/pointer/progress/value");

            fragProgressLifeFill = GetUIComponentByPath<RectTransform>("bg0/pointer/lifebg/Fill");
            FillFx = GetGameObjectByPath("bg0/pointer/FillFx");

            fragmentTipTxt = GetUIComponentByPath<Text>("tip/Text");

            closedBtn = GetUIComponentByPath<Image>("closedBtn");

            lotteryBtn = GetUIComponentByPath<Image>("lotteryBtn/btn");
            adLotteryBtn = GetUIComponentByPath<Image>("adLotteryBtn");
            adLotteryIcon = GetUIComponentByPath<Image>("adLotteryBtn/icon");

            turnTable = GetUIComponentByPath<Transform>("bg0/turnTable");

            table = GetUIComponentByPath<Transform>("bg0/turnTable/table");

            // Each item binds to the table child at the same index, so table needs at least eight
            // children.
            for (int i = 0; i < itemArray.Length; i++)
            {
                itemArray[i] = new TurnTableItem();
                Transform trans = table.GetChild(i);
                itemArray[i].Init(trans);
            }


            waittingGo = GetGameObjectByPath("waitting");
            // The waiting view is started once and then hidden; Refresh shows it only while no
            // wheel data has arrived.
            waittingPanel = Make<GameWaittingPanel>(waittingGo);
            waittingPanel.EnterWaitting();
            waittingGo.SetActive(false);

            // The panel registered under id 302 is cast to MainPanel to reach the home and top bar
            // panels; the coin animations use the top bar.
            MainPanel mian = (MainPanel)mUIManager.GetUIPanel(302, UICollection.EUIParentType.UICanvas);
            homePanel = mian.homePanel;
            topPanel = mian.topBasicPanel;


            coinParent = GetUIComponentByPath<Transform>("coinParent");

            countBg = GetGameObjectByPath("cdBg");
            countDesParent = this.GetUIComponentByPath<Transform>("cdBg/countDes");
            countDes = this.GetUIComponentByPath<Text>("cdBg/countDes/num");
            cdTime = this.GetUIComponentByPath<Text>("cdBg/cdDes");

            turnEffect0 = this.GetGameObjectByPath("bg0/lightParent/Light_FX");
            turnEffect0.SetActive(false);
            turnEffect1 = this.GetGameObjectByPath("bg0/lightParent/Light_FX01");
            turnEffect1.SetActive(false);
            idleEffect = this.GetGameObjectByPath("bg0/lightParent/Light_FX_Idle");
            idleEffect.SetActive(true);
            winEffect = this.GetGameObjectByPath("bg0/lightParent/Light_FX_Win");
            winEffect.SetActive(false);
            // Particle systems are collected once so that ChangeEffectSpeed can retune them on
            // every tween update.
            turnEffect0Particles = turnEffect0.GetComponentsInChildren<ParticleSystem>();
            turnEffect1Particles = turnEffect1.GetComponentsInChildren<ParticleSystem>();

            //Effects
            gainEffect = this.GetGameObjectByPath("fragmentIcon/claimDes/Effect");
            gainEffect.SetActive(false);

            EventTriggerListener.BindClicked(fragmentFrame.gameObject, OnFragmentIconClicked);
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(lotteryBtn.gameObject, OnLotteryBtnClicked);
            EventTriggerListener.BindClicked(adLotteryBtn.gameObject, OnAdLotteryBtnClicked);

            // Both handlers are removed again in OnDestroy.
            Singleton.Instance.AddClientHandler(UIEventDefine.LoadTurntableData, OnLoadTurntableData);
            Singleton.Instance.AddClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleted);
        }

        protected override void OnShow(object param = null)
        {
            isRewDiamond = false;

            Refresh();
        }

        void OnLoadTurntableData()
        {
            Refresh();
        }
        public void Refresh()
        {
            // An empty dataList means the data has not arrived yet, so only the waiting view shows
            // until LoadTurntableData fires and calls Refresh again.
            if (actData.dataList.Count <= 0)
            {
                waittingGo.SetActive(true);
                ActiveTrans(false);
                return;
            }
            else
            {
                waittingGo.SetActive(false);
                ActiveTrans(true);
            }


            RefreshFragProgress();

            RefreshTurntable();


            // There are three states: the cooldown is running (OnFrameUpdate ticks the countdown
            // through isCheckFlag), the daily limit is reached (fixed text), or the remaining
            // count is shown.
            if (actData.IsCDTime())
            {
                isCheckFlag = true;
                countDesParent.gameObject.SetActive(false);
                cdTime.gameObject.SetActive(true);
            }
            else if (actData.IsLotteryCountMax())
            {
                countDesParent.gameObject.SetActive(false);
                cdTime.gameObject.SetActive(true);
                cdTime.text = PackagedLanguage.Turntable_09_toString();
            }
            else
            {
                isCheckFlag = false;
                cdTime.gameObject.SetActive(false);
                countDesParent.gameObject.SetActive(true);
                countDes.text = string.Format(PackagedLanguage.Turntable_08_toString(), actData.remainingCount);
            }

            RefreshLotteryBtn();
        }

        //刷新碎片进度
        void RefreshFragProgress()
        {
            Color color;
            if (actData.IsFragmentClaim())
            {
                // When the reward can be claimed, the fill moves straight to the full position and
                // the fill effect is switched on.
                fragProgressLifeFill.DOLocalMoveY(endProgressY, 0.2f);

                fragmentValue.text = "<size=30>可领取</size>";

                ColorUtility.TryParseHtmlString("#D81D95FF", out color);

                FillFx.SetActive(true);
            }
            else
            {
                fragmentValue.text = actData.curFragmentNum + "/" + actData.maxFragmentCount;

                //刷新进度条
                float progressOffY = (endProgressY - starProgressY) / (float)actData.maxFragmentCount * (float)actData.curFragmentNum;

                fragProgressLifeFill.DOLocalMoveY(starProgressY + progressOffY, 0.2f);

                ColorUtility.TryParseHtmlString("#2287D9FF", out color);

                FillFx.SetActive(false);

                fragmentTipTxt.text = string.Format("<size=26><color=#dadada>累计转动<size=34><color=#d9b45c>{0}</color></size>次转盘即可获得道具奖励！</color></size>", actData.maxFragmentCount.ToString());
            }

            // The outline color was picked in whichever branch ran: one color when claimable and
            // another while counting.
            fragmentOutLine.effectColor = color;
        }

        //刷新大转盘
        void RefreshTurntable()
        {
            for (int i = 0; i < itemArray.Length; i++)
            {
                // Reads dataList[i] for each slot, so the list must hold at least eight entries.
                itemArray[i].Refresh(actData.dataList[i]);
            }
        }

        //刷新抽奖按钮
        void RefreshLotteryBtn()
        {
            // While drawing is not allowed, the free button's Button is disabled and the ad button
            // stops taking raycasts, and both turn gray.
            if (!actData.CanLottery())
            {
                lotteryBtn.GetComponent<Button>().enabled = false;
                lotteryBtn.material = grayMaterial;
                adLotteryBtn.raycastTarget = false;
                adLotteryBtn.material = grayMaterial;
                adLotteryIcon.material = grayMaterial;
            }
            else
            {
                lotteryBtn.GetComponent<Button>().enabled = true;
                lotteryBtn.material = null;
                adLotteryBtn.raycastTarget = true;
                adLotteryBtn.material = null;
                adLotteryIcon.material = null;
            }
        }

        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);

            // Ticks only while Refresh has flagged a running cooldown.
            if (!isCheckFlag)
                return;

            // Cooldown end stamp minus server time, truncated to whole seconds.
            cdLeft = (int)(actData.cdTimeStamp - TimeUtil.GetServerTime());

            if (actData.IsLotteryCountMax())
            {
                cdTime.text = "今日次数已达上限";
            }
            else
            {
                cdTime.text = string.Format("剩余 {0}", UITool.FormatTimeLeft(cdLeft, ":"));
            }

            // When the cooldown reaches zero, Refresh checks the state again; once IsCDTime is
            // false it clears isCheckFlag and the ticking stops.
            if (cdLeft <= 0)
            {
                Refresh();
            }
        }

        //碎片和跳转时上下转盘激活状态刷新
        void ActiveTrans(bool isConnected)
        {
            // Hides the fragment frame, countdown background and slot table, and makes both
            // buttons non-interactable while there is no data.
            fragmentFrame.gameObject.SetActive(isConnected);
            countBg.SetActive(isConnected);
            table.gameObject.SetActive(isConnected);
            lotteryBtn.GetComponent<Button>().interactable = isConnected;
            adLotteryBtn.GetComponent<Button>().interactable = isConnected;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Singleton.Instance.RemoveClientHandler(UIEventDefine.LoadTurntableData, OnLoadTurntableData);
            Singleton.Instance.RemoveClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleted);

        }


        protected override void OnHide()
        {
            base.OnHide();

            // Puts the top coin bar back and stops a coin fly-in still running, so nothing stays
            // raised after the panel hides.
            topPanel.ResetTopCoinPart(true);

            if (coroutine != null)
            {
                TaskManager.Instance.StopCoroutine(coroutine);
            }

            // Restarts the background song that TurntableRotation stopped, then stops all other
            // sounds.
            SoundManager.Instance.PlaySong();
            SoundManager.Instance.ForceStopAll();
        }


        void OnClosedBtnClicked(GameObject go)
        {
            // Closing is refused while the wheel is spinning.
            if (!isPause)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_02_toString());
                return;
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.IsUpdateShowDiamond, true);
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        void OnFragmentIconClicked(GameObject go)
        {
            if (!(NetworkState.IsNetReachable()))
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_04_toString());
                return;
            }

            if (!isPause)
                return;

            // A claim is sent only when the fragment progress is full.
            if (!actData.IsFragmentClaim())
                return;

            TurnTableRewardRequest request = new TurnTableRewardRequest(OnTurnTableRewardResponse);

            CTS_TurntableReward_MSG msg = (CTS_TurntableReward_MSG)request.baseMessage.MessageData;
            msg.NotNull = 1;

            MsgSender.Instance.Send(request);
        }

        public void OnTurnTableRewardResponse(STC_TurntableReward_MSG msg, BackReason reason)
        {
            if (msg.Result != 0)
            {
                UITool.ShowErrorTip(msg.Result);
                return;
            }

            // On success the fragment count is reset to zero locally and the bar is redrawn before
            // the reward panel opens.
            actData.curFragmentNum = 0;
            RefreshFragProgress();

            string changeReason = "转盘保底奖励";
            OpenRewardPanel.ShowOpenRewardPanel(msg.AwardItem, changeReason);

            SDKLogUtil.getInstance().LogActivityOperate(4, "2", "", "");
        }


        //抽奖点击
        void OnLotteryBtnClicked(GameObject go)
        {
            SendLotteryRequest(false);
        }

        void OnAdLotteryBtnClicked(GameObject go)
        {
            if (!(NetworkState.IsNetReachable()))
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_04_toString());
                return;
            }

            // The draw itself is sent only after ADRewardSuccessToUI reports a completed ZhuanPan
            // ad.
            SDKUtil.ShowAD(EADType.ZhuanPan);

            // At this point the flag still holds the value from the previous request.
            if (adLotteryFlag)
            {
                SDKLogUtil.getInstance().LogAdvertisement(2.ToString(), "", "0", "", "");
            }
        }

        void OnADCompleted(EADType index)
        {
            // Completions of other ad types are ignored here.
            if (index == EADType.ZhuanPan)
            {
                SendLotteryRequest(true);

                if (adLotteryFlag)
                {
                    SDKLogUtil.getInstance().LogAdvertisement(2.ToString(), "", "1", "", "");
                }
            }
        }

        void SendLotteryRequest(bool isAdPlay)
        {
            if (!(NetworkState.IsNetReachable()))
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_04_toString());
                return;
            }

            if (!isPause)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_02_toString());
                return;
            }

            if (actData.IsLotteryCountMax())
            {
                SimpleTipPanel.Show("今日次数已达上限");
                return;
            }

            // Raycasts stay off until the response arrives, so a second request cannot be sent
            // meanwhile.
            lotteryBtn.raycastTarget = false;
            adLotteryBtn.raycastTarget = false;

            TurnTableLotteryRequest request = new TurnTableLotteryRequest(OnLotteryResponse);

            CTS_Lottery_MSG msg = (CTS_Lottery_MSG)request.baseMessage.MessageData;
            msg.NotNull = 1;
            msg.Ad = isAdPlay;

            MsgSender.Instance.Send(request);

            adLotteryFlag = isAdPlay;
        }

        void OnLotteryResponse(STC_Lottery_MSG msg, BackReason reason)
        {
            // Turned back on before any check, so a null or failed response still leaves the
            // buttons usable.
            lotteryBtn.raycastTarget = true;
            adLotteryBtn.raycastTarget = true;

            if (msg == null)
            {
                return;
            }

            if (msg.Result != 0)
            {
                UITool.ShowErrorTip(msg.Result);
                return;
            }

            // The server sends a 1-based position; position 3 becomes slot 2.
            lotterySlot = msg.TurntablePosition - 1;

            rewardInfo = msg.AwardItem;

            // Server state is copied before the animation so that the Refresh after the spin shows
            // the new values; ResetTime is divided by 1000 while CoolTime is stored as sent.
            actData.curFragmentNum = msg.Num;

            actData.cdTimeStamp = msg.CoolTime;
            actData.resetTimeStamp = msg.ResetTime / 1000;
            actData.remainingCount = msg.RemainingCount;

            TurntableRotation();

            SDKLogUtil.getInstance().LogActivityOperate(4, "1", "", "");

            // Draws paid by an ad also log an ad reward event.
            if (adLotteryFlag)
            {
                string extra = "";
                extra += "(";
                extra += msg.AwardItem.Pid.ToString();
                extra += ",";
                extra += msg.AwardItem.ItemNum.ToString();
                extra += ")  ";

                SDKLogUtil.getInstance().LogAdvertisement(2.ToString(), "", "2", "reward", "");
            }
        }

        void TurntableRotation()
        {
            //动效
            //表现动画开始锁定关闭界面
            CanClose = false;

            // With integer arguments the upper bound is excluded, so this is 0 or 1 and picks one
            // of the two spin effects.
            int turnIndex = UnityEngine.Random.Range(0, 2);
            if (turnIndex == 0)
            {
                turnEffect0.SetActive(true);
                turnEffect1.SetActive(false);
            }
            else if (turnIndex == 1)
            {
                turnEffect0.SetActive(false);
                turnEffect1.SetActive(true);
            }
            idleEffect.SetActive(false);
            winEffect.SetActive(false);

            // Two 2.25 s tweens raise the speed from 1 to 3 (InSine) and bring it back to 1
            // (OutSine), 4.5 s in all, just inside the 4.55 s spin.
            Sequence seq = DOTween.Sequence();

            seq.Append(DOTween.To(() => turnSpeed, x => turnSpeed = x, 3f, 2.25f).SetEase(Ease.InSine).OnUpdate(() =>
            {
                ChangeEffectSpeed(turnIndex, turnSpeed);
            }));
            seq.Append(DOTween.To(() => turnSpeed, x => turnSpeed = x, 1f, 2.25f).SetEase(Ease.OutSine).OnUpdate(() =>
            {
                ChangeEffectSpeed(turnIndex, turnSpeed);
                seq = null;
            }));

            #region 保存

            // The reward is saved as soon as the spin starts; coins also go to DelayedCoins for
            // the top bar animation after the reward panel closes.
            EItemType rewardPid = (EItemType)rewardInfo.Pid;
            if (rewardPid == EItemType.Coins)
                Bag.Inst.DelayedCoins = rewardInfo.ItemNum;
            if (rewardPid == EItemType.FakeDiamond)
                isRewDiamond = true;

            string changeReason = "转盘抽奖";

            //保存
            RealBagUtil.SaveItem(rewardPid, rewardInfo.Id, rewardInfo.Pid, rewardInfo.ItemNum, changeReason);
            #endregion

            isPause = false;

            //转动次数 + 槽位 + 误差修正

            int a = UnityEngine.Random.Range(0, 36);
            int rankLast = 0;
            // Negative angles turn clockwise, each of the eight slots spans 45 degrees, and a - 18
            // adds a -18 to 17 degree offset inside the slot. With slot 3 and a = 20: -1800 + 135
            // + 2 = -1663.
            rankLast = -cyclesNum * 360 + lotterySlot * 45 + (a - 18);

            // FastBeyond360 keeps the full turns instead of taking the shortest path; when the
            // tween completes, ShowRewardPanel runs as a task.
            turnTable.DORotate(new Vector3(0, 0, rankLast), duration, RotateMode.FastBeyond360).SetEase(Ease.OutFlash).OnComplete(() =>
           {
               TaskManager.Instance.CreateTask(ShowRewardPanel());
           });

            SoundManager.Instance.StopSong();
            SoundManager.Instance.Play(SoundType.Game_Turntable_Rotate, PlayMode.SingleTime);
        }

        IEnumerator ShowRewardPanel()
        {
            turnEffect0.SetActive(false);
            turnEffect1.SetActive(false);

            idleEffect.SetActive(false);
            winEffect.SetActive(true);

            // The win effect plays alone for one second before the wheel is unlocked and the
            // reward panel opens.
            yield return TaskManager.Instance.GetWaitForSecond(1.0f);
            isPause = true;

            string changeReason = "转盘抽奖";

            OpenRewardPanel.ShowOpenRewardPanel(rewardInfo, changeReason, true, OnRewaedClosedCallback);


            RefreshFragProgress();
            Refresh();
            yield break;
        }

        void OnRewaedClosedCallback()
        {
            // Runs when the reward panel closes: it restores the idle effect, plays any pending
            // coin or diamond fly-in and unlocks closing.
            turnEffect0.SetActive(false);
            turnEffect1.SetActive(false);

            idleEffect.SetActive(true);
            winEffect.SetActive(false);


            //刷新金币的数据
            if (Bag.Inst.DelayedCoins != 0)
            {
                // The coin fly-in runs only when the last reward put coins into DelayedCoins.
                coroutine = TaskManager.Instance.StartNormalCoroutine(OperateTopCoinPart());
            }

            if (isRewDiamond)
            {
                Singleton.Instance.TriggerHandler(UIEventDefine.RaiseTopDiamondPart, coinParent);

                isRewDiamond = false;
            }
            SoundManager.Instance.PlaySong();

            CanClose = true;
        }

        IEnumerator OperateTopCoinPart()
        {
            // Raises the top coin bar over coinParent for 1.8 seconds, then resets it.
            topPanel.RaiseTopCoinPart(coinParent);

            yield return TaskManager.Instance.GetWaitForSecond(1.8f);

            topPanel.ResetTopCoinPart(false);

        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void ChangeEffectSpeed(int turnEffectIndex, float speed)
        {
            // Index 0 selects the first spin effect's systems; any other value selects the second.
            if (turnEffectIndex == 0)
            {
                for (int i = 0; i < turnEffect0Particles.Length; i++)
                {
                    ParticleSystem.MainModule main = turnEffect0Particles[i].main;
                    main.simulationSpeed = speed;
                }
            }
            else
            {
                for (int i = 0; i < turnEffect1Particles.Length; i++)
                {
                    ParticleSystem.MainModule main = turnEffect1Particles[i].main;
                    main.simulationSpeed = speed;
                }
            }

        }
    }

    /// <summary>
    /// View of one wheel slot: an icon, a limited-time marker, a count text and a prix marker.
    /// </summary>
    public class TurnTableItem
    {
        public Transform self;
        Image icon;
        Image limitIcon;
        Text count;
        Image prix;

        public TurnTableItem()
        {

        }

        public void Init(Transform trans)
        {
            self = trans;

            // The slot child must contain icon, limit, count and prix objects, each with the
            // component read here.
            icon = self.Find("icon").GetComponent<Image>();
            limitIcon = self.Find("limit").GetComponent<Image>();
            count = self.Find("count").GetComponent<Text>();
            prix = self.Find("prix").GetComponent<Image>();
        }

        public void Refresh(TurntableData data)
        {
            ConfItem conf = IxroLia.ConfItem.Get(data.itemId);

            // With no config for the item, the error is logged and the slot keeps whatever it
            // showed before.
            if (conf == null)
            {
                Logger.LogError(string.Format("没有找到id为{0}的item", data.itemId.ToString()));
                return;
            }
            //prix只是等于更新接口返回的时候会刷新角标是不是价格
            if (data.itemId == 10)
            {
                // Only item id 10 shows the prix marker.
                prix.gameObject.SetActive(true);
            }
            else
            {
                prix.gameObject.SetActive(false);
            }

            string path = conf.minIcon + ".png";
            // The icon sprite is loaded from the asset bundle by conf.minIcon plus ".png", and its
            // position is reset to (0, 160, 0) on every refresh.
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset(path, typeof(Sprite)) as Sprite;
            icon.sprite = sprite;
            icon.transform.localPosition = new Vector3(0, 160, 0);
            if (conf.timeIcon != string.Empty)
            {
                limitIcon.gameObject.SetActive(true);
            }
            else
            {
                limitIcon.gameObject.SetActive(false);
            }

            // The count is formatted by StrTools.GetNumStr.
            count.text = StrTools.GetNumStr(data.itemNum); ;
        }
    }
}
