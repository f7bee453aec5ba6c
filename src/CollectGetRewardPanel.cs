/*
 * Shows the rewards gained from opening a red, purple or puzzle box. ShowPanel packs the item
 * lists into a RewardList and opens the panel. OnShow plays the box's Spine clips one after
 * another while a DOTween sequence brings in the title and up to three reward slots, saving every
 * reward to the bag unless the list says it was already added. m_FinishAni ties the close button
 * to the animation: the first click before the flag is set skips to the final state, and a later
 * click hides the panel. OnHide flies the cached coins and diamonds to the main panel, then resets
 * every slot for the next show.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

namespace IxroLia
{
    // 打开宝箱之后的获得奖励界面
    public class CollectGetRewardPanel : BaseUIPanel
    {
        // 关闭按钮
        private GameObject m_CloseBtn;

        // 红箱子奖励的标题
        private RectTransform m_TitleRect;

        // 拼图奖励的标题
        private RectTransform m_PuzzleTitleRect;

        // 红箱子
        private GameObject m_RedBox;

        // 紫箱子
        private GameObject m_PurpleBox;

        // 拼图箱子
        private GameObject m_PuzzleBox;

        // 奖品的继承Item的脚本
        private List<OpenRewardItem> m_Items;

        // 奖品的RectTransform
        private List<RectTransform> m_ItemRects;

        // 奖品外框的特效
        private List<GameObject> m_ItemEffects;

        // 1个奖品的坐标
        private List<Vector2> m_Pos1;

        // 2个奖品的坐标
        private List<Vector2> m_Pos2;

        // 3个奖品的坐标
        private List<Vector2> m_Pos3;

        // 动画运行时的坐标
        private List<Vector2> m_RunTimePos;

        // 随机范围
        private const float m_RandomMin = 5f;
        /// <summary>
        /// Each reward drifts between its slot position plus and minus an offset whose components
        /// lie 5 to 10 units from zero.
        /// </summary>
        private const float m_RandomMax = 10f;

        // 弹出动画的序列动画
        private Sequence m_Sq;

        // 奖品循环动画的tween
        private List<Tween> m_LoopTweens;

        // 待产生的钻石
        private int m_DelayDiamond;

        //是否结束动画
        private bool m_FinishAni;

        //动画名列表
        List<string> animNameList;
        //spine动画物体
        SkeletonGraphic graphic;
        //下落动画
        Spine.TrackEntry fallEntry;
        //预晃动
        Spine.TrackEntry idleMobile2Entry;
        //开箱动画1
        Spine.TrackEntry open0Entry;
        //开箱动画2
        Spine.TrackEntry open1Entry;
        //开箱动画3
        Spine.TrackEntry open2Entry;

        /// <summary>
        /// Slot positions are anchored coordinates for one, two or three rewards, indexed in the
        /// same order as the three prefab slots filled in InitLayout.
        /// </summary>
        public CollectGetRewardPanel()
        {
            m_Items = new List<OpenRewardItem>();
            m_ItemRects = new List<RectTransform>();
            m_ItemEffects = new List<GameObject>();

            m_Pos1 = new List<Vector2>()
            {
                new Vector2(0, 160),
            };

            m_Pos2 = new List<Vector2>()
            {
                new Vector2(-180, 90),
                new Vector2(180, 90),
            };

            m_Pos3 = new List<Vector2>()
            {
                new Vector2(0, 150),
                new Vector2(-240, 40),
                new Vector2(240, 40)
            };

            m_LoopTweens = new List<Tween>();

            m_DelayDiamond = 0;

            m_FinishAni = false;
        }

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            m_CloseBtn = GetGameObjectByPath("closeBtn");
            m_TitleRect = GetUIComponentByPath<RectTransform>("title");
            m_PuzzleTitleRect = GetUIComponentByPath<RectTransform>("titlePintu");

            m_RedBox = GetGameObjectByPath("redBox");
            m_PurpleBox = GetGameObjectByPath("purpleBox");
            m_PuzzleBox = GetGameObjectByPath("Pintu_Box_purple");

            // The item, rect and effect lists are filled in the same prefab order, so one index
            // addresses the same reward slot in all three.
            m_Items.Add(Make<OpenRewardItem>("RewardList/OpenRewardPrefab"));
            m_Items.Add(Make<OpenRewardItem>("RewardList/OpenRewardPrefab1"));
            m_Items.Add(Make<OpenRewardItem>("RewardList/OpenRewardPrefab2"));

            m_ItemRects.Add(GetUIComponentByPath<RectTransform>("RewardList/OpenRewardPrefab"));
            m_ItemRects.Add(GetUIComponentByPath<RectTransform>("RewardList/OpenRewardPrefab1"));
            m_ItemRects.Add(GetUIComponentByPath<RectTransform>("RewardList/OpenRewardPrefab2"));

            m_ItemEffects.Add(GetGameObjectByPath("RewardList/OpenRewardPrefab/Effect"));
            m_ItemEffects.Add(GetGameObjectByPath("RewardList/OpenRewardPrefab1/Effect"));
            m_ItemEffects.Add(GetGameObjectByPath("RewardList/OpenRewardPrefab2/Effect"));
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(m_CloseBtn, OnCloseBtnClicked);
        }

        /// <summary>
        /// m_FinishAni starts false on each show and is set at the end of the Spine chain. Before
        /// that, the first click sets it and jumps to the end; any click after that hides the
        /// panel.
        /// </summary>
        private void OnCloseBtnClicked(GameObject go)
        {
			        if (!m_FinishAni) {
				            m_FinishAni = true;
            ShowLastAni();
			     }else {

            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            }
        }

        //直接结束动画，弹出奖励
        void ShowLastAni() {
            // Jumps the Spine box to its open clip, starting one second into it, then moves the
            // sequence to the 5-second mark, past its last step: three rewards on a red box finish
            // at 2 + 3 * 0.75 = 4.25 seconds. Each slot in the layout then gets its frame effect
            // and a looping yoyo toward its plain slot position.
            Debug.Log("ShowLastAni");
            if (graphic != null) {
            
            Debug.Log("ShowLastAni  graphic.AnimationState:" + graphic.AnimationState);
            graphic.AnimationState.SetAnimation(0, "open", false);
            Debug.Log("ShowLastAni graphic.AnimationState.GetCurrent(0):" + graphic.AnimationState.GetCurrent(0));
                 graphic.AnimationState.GetCurrent(0).AnimationStart = 1.0f;  
                 }

            //直接到最后一个时间点
            Debug.Log("ShowLastAni m_Sq:" + m_Sq);
            m_Sq.Goto(5.0f, true);

            Debug.Log("ShowLastAni m_RunTimePos.Count:" + m_RunTimePos.Count);
                            for (int i =0;i<m_RunTimePos.Count;i++) {
              Debug.Log("ShowLastAni m_ItemEffects[i]:" + m_ItemEffects[i]);
            m_ItemEffects[i].SetActive(true);

                m_LoopTweens.Add(m_ItemRects[i].DOAnchorPos(m_RunTimePos[i], 1.1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear));

            }
        }

        protected override void OnShow(object param = null)
        {
            SoundManager.Instance.Play(SoundType.Main_OpenRewordPanel, PlayMode.SoundEffect);


            m_FinishAni = false;
            // Built paused and not auto-killed, so ShowLastAni can still Goto it after it ends;
            // Restart at the end of OnShow starts playback once every step is inserted.
            m_Sq = DOTween.Sequence().Pause().SetAutoKill(false);
            if (m_Sq == null) {
                Debug.LogError("CollectGetRewardPanel == null");
            }
            RewardList list = (RewardList)param;
            GameObject showBox = null;
            m_RunTimePos = null;
            m_RedBox.SetActive(list.m_ShowType == ShowType.RedBox);
            m_PurpleBox.SetActive(list.m_ShowType == ShowType.PurpleBox);
            m_PuzzleBox.SetActive(list.m_ShowType == ShowType.Puzzle);
            m_TitleRect.gameObject.SetActive(list.m_ShowType != ShowType.Puzzle);
            m_PuzzleTitleRect.gameObject.SetActive(list.m_ShowType == ShowType.Puzzle);
            //动画总时长
            float duration = 2;
            // The puzzle box has no Spine clips and starts its rewards at 1 second instead of 2;
            // NONE and any other value fall back to the purple box.
            switch (list.m_ShowType)
            {
                case ShowType.RedBox:
                    showBox = m_RedBox;
                    ShowSpineAnim(showBox, list);
					break;
                case ShowType.PurpleBox:
                    showBox = m_PurpleBox;
                    ShowSpineAnim(showBox, list);
					break;
                case ShowType.Puzzle:
                    showBox = m_PuzzleBox;
                    duration = 1;
                    break;
                default:
                    showBox = m_PurpleBox;
                    ShowSpineAnim(showBox, list);
					break;
            }

            // More than three rewards use the three-slot layout; the extra rewards are saved but not shown.
            switch (list.m_DataList.Count)
            {
                case 1:
                    m_RunTimePos = m_Pos1;
                    break;
                case 2:
                    m_RunTimePos = m_Pos2;
                    break;
                case 3:
                    m_RunTimePos = m_Pos3;
                    break;
                default:
                    if (list.m_DataList.Count > 3)
                    {
                        m_RunTimePos = m_Pos3;
                    }
                    break;
            }

            // 标题出现
            m_Sq.Insert(1, m_TitleRect.DOAnchorPosY(-290, 0.2f));

            // 标题出现
            m_Sq.Insert(1, m_PuzzleTitleRect.DOAnchorPosY(-290, 0.2f));

            // 箱子出现
            m_Sq.InsertCallback(0, () =>
            {
                // 箱子出现
                showBox.SetActive(true);
            });

            for (int i = 0; i < list.m_DataList.Count; i++)
            {
                // Copied per iteration so each callback below captures its own index rather than
                // the shared loop variable.
                int index = i;

                EItemType type = list.m_DataList[index].m_ItemType;
                // Coins go into the bag's DelayedCoins and diamonds into m_DelayDiamond, and
                // OnHide turns both into fly-in animations; an IsUpdateShowDiamond event with
                // false is sent for each diamond reward.
                if (type == EItemType.Coins)
                {
                    // 缓存待产生的金币
                    DBCache.Inst.bag.DelayedCoins += list.m_DataList[index].m_Amount;
                }
                else if (type == EItemType.FakeDiamond)
                {
                    m_DelayDiamond += list.m_DataList[index].m_Amount;
                    Singleton.Instance.TriggerHandler(UIEventDefine.IsUpdateShowDiamond, false);
                }

                if (!list.hasAddToBag)
                {
                    // Skipped when hasAddToBag is true, so callers that already stored the items
                    // do not add them twice.
                    RealBagUtil.SaveItem(type, list.m_DataList[index].m_Id, list.m_DataList[index].m_Pid, list.m_DataList[index].m_Amount, list.m_Reason);
                }

                if (index >= m_RunTimePos.Count)
                {
                    continue;
                }

                // 奖品出现
                m_ItemRects[index].gameObject.SetActive(true);
                m_Items[index].SetImgAndCount(list.m_DataList[index].m_ItemType, list.m_DataList[index].m_Amount, false);
                // Per-slot timeline: pop to scale 1.3 and y -90 over 0.2 s, shrink to 0.7 with the
                // frame effect on over 0.15 s, return to 1 over 0.1 s, then drift for 0.3 s. On a
                // red box the first slot runs from 2.0 to 2.75 s and the second starts at 2.75, so
                // the slots appear one after another.
                m_Sq.Insert(duration, m_ItemRects[index].DOScale(1.3f, 0.2f));
                m_Sq.Insert(duration, m_ItemRects[index].DOAnchorPosY(-90, 0.2f).SetEase(Ease.OutBack));
                duration += 0.2f;

                // 奖品缩小
                m_Sq.Insert(duration, m_ItemRects[index].DOScale(0.7f, 0.15f));

                // 奖品外框亮起
                m_Sq.InsertCallback(duration, () =>
                {
                    m_ItemEffects[index].SetActive(true);
                });
                duration += 0.15f;

                // 奖品恢复正常大小
                m_Sq.Insert(duration, m_ItemRects[index].DOScale(1, 0.1f));
                duration += 0.1f;

                // 随机一个移动后的目标位置
                var randomPos = new Vector2(Random.Range(-m_RandomMax, -m_RandomMin), Random.Range(m_RandomMin, m_RandomMax));
                // The slot drifts to slot + offset, then yoyos toward slot - offset; with slot (0,
                // 160) and offset (-7, 6), it moves to (-7, 166) and swings to (7, 154) and back.
                var movedPos = (randomPos + m_RunTimePos[index]);
                var startPos = (-randomPos + m_RunTimePos[index]);

                // 移动到目标位置
                m_Sq.Insert(duration, m_ItemRects[index].DOAnchorPos(movedPos, 0.3f));
                duration += 0.3f;

                // 开始循环动画
                m_Sq.InsertCallback(duration, () =>
                {
                    // Infinite yoyo loops are kept in m_LoopTweens so ResetPanel can kill them.
                    m_LoopTweens.Add(m_ItemRects[index].DOAnchorPos(startPos, 1.1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear));
                });
            }

            // Restart(true) rewinds the sequence and plays it from zero, including any delay.
            m_Sq.Restart(true);
        }

        //播放spine动画
        void ShowSpineAnim(GameObject go,RewardList dataList) {
        
        // The clip list always holds fall, idle_mobile2 and one open, plus one extra open for a
        // second reward and one for a third, so more than three rewards still give three opens.
        // Only fall is started here; each Complete handler below starts the next clip on track 0.
        graphic = go.GetComponent<SkeletonGraphic>();
            animNameList = new List<string>() {
                   "fall",
                "idle_mobile2",
                "open"
            };
            if (dataList.m_DataList.Count > 1) {
                animNameList.Add("open");
            }
            if (dataList.m_DataList.Count > 2) {
                animNameList.Add("open");
            }
            fallEntry = graphic.AnimationState.SetAnimation(0, animNameList[0], false);
            fallEntry.Complete += OnFallAnimEnd;
            
        }

        void OnFallAnimEnd(Spine.TrackEntry entry) {
            // The clips are set without looping, so Complete fires once and moves the chain on to
            // the pre-shake clip.
            idleMobile2Entry = graphic.AnimationState.SetAnimation(0, animNameList[1], false);
            idleMobile2Entry.Complete += OnIdleMobile2AnimEnd;
        }

        void OnIdleMobile2AnimEnd(Spine.TrackEntry entry) {
           open0Entry = graphic.AnimationState.SetAnimation(0, animNameList[2], false);
            // Four entries mean a second open follows; otherwise the first open ends the chain. A
            // two-reward list runs fall, idle_mobile2, open, open.
            if (animNameList.Count >= 4) {
               open0Entry.Complete += OnOpen0AnimEnd;
            }
            else {
            open0Entry.Complete += OnOpen0AnimEnd1;
            }
        }
void OnOpen0AnimEnd1(Spine.TrackEntry trackEntry) {
            // End of a one-reward chain; the next close click hides the panel.
            m_FinishAni = true;
        }

        void OnOpen0AnimEnd(Spine.TrackEntry entry) {
            open1Entry = graphic.AnimationState.SetAnimation(0, animNameList[3], false);
            // Five entries, from three or more rewards, add a third open.
            if (animNameList.Count >= 5) {
                open1Entry.Complete += OnOpen1AnimEnd;
            }
            else {
                   open1Entry.Complete += OnOpen1AnimEnd1;
            }
        }
        void OnOpen1AnimEnd1(Spine.TrackEntry trackEntry) {
            // End of a two-reward chain.
            m_FinishAni = true;
        }
        void OnOpen1AnimEnd(Spine.TrackEntry entry) {
                      open2Entry = graphic.AnimationState.SetAnimation(0, animNameList[4], false);
                      open2Entry.Complete += OnOpen2AnimEnd;
        }

        void OnOpen2AnimEnd(Spine.TrackEntry trackEntry) {
            // End of the longest chain, with three opens.
            m_FinishAni = true;
        }


        /// <summary>
        /// Returns what OnShow changed to a hidden state: reward rects go back to (0, -190) at
        /// scale zero so the next pop-in starts from there, and the title goes back to (0, 100).
        /// The puzzle box and puzzle title are not touched here; OnShow sets their active state on
        /// each show.
        /// </summary>
        private void ResetPanel()
        {
            // 停止动画
            if (m_Sq != null)
            {
                m_Sq.Kill();
            }

            foreach (var tween in m_LoopTweens)
            {
                tween.Kill();
            }

            m_LoopTweens.Clear();

            // 标题回原位
            m_TitleRect.anchoredPosition = new Vector2(0, 100);

            // 奖品回原位
            foreach (var item in m_ItemRects)
            {
                item.gameObject.SetActive(false);
                item.anchoredPosition = new Vector2(0, -190);
                item.localScale = Vector2.zero;
            }

            // 关闭外框特效
            foreach (var effect in m_ItemEffects)
            {
                effect.SetActive(false);
            }

            m_RedBox.SetActive(false);
            m_PurpleBox.SetActive(false);

            m_DelayDiamond = 0;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// The fly-in animations run before ResetPanel because ResetPanel zeroes m_DelayDiamond,
        /// which PlayDiamondAnimation reads.
        /// </summary>
        protected override void OnHide()
        {
            PlayCoinAnimation();

            PlayDiamondAnimation();

            ResetPanel();

            base.OnHide();

            // Drops the Spine track entry references held from this show.
            fallEntry = null;
            idleMobile2Entry = null;
            open0Entry = null;
            open1Entry = null;
            open2Entry = null;
        }

        private void PlayCoinAnimation()
        {
            var homeUI = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel);
            var uiAnimationMgr = homeUI.mainPanelAnimMgr;
            if (uiAnimationMgr == null)
            {
                return;
            }

            int coin = DBCache.Inst.bag.DelayedCoins;
            if (coin <= 0)
            {
                return;
            }

            // The emit count per animation is half the coins capped at 15, or the full amount for
            // one or two coins: 100 coins give 15, 10 give 5, 2 give 2.
            if (coin > 2)
            {
                var emitCountForEachAnimation = System.Math.Min(coin / 2,
                    15);

                uiAnimationMgr.StartCoinCollectAnimation(coin, emitCountForEachAnimation,
                    HomePanel.CoinAnimationStartPosition);
            }
            else
            {
                uiAnimationMgr.StartCoinCollectAnimation(coin, coin,
                    HomePanel.CoinAnimationStartPosition);
            }
        }

        /// <summary>
        /// Same rules as PlayCoinAnimation, using the diamonds counted in OnShow and the same start
        /// position.
        /// </summary>
        private void PlayDiamondAnimation()
        {
            var homeUI = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel);
            var uiAnimationMgr = homeUI.mainPanelAnimMgr;
            if (uiAnimationMgr == null)
            {
                return;
            }

            if (m_DelayDiamond <= 0)
            {
                return;
            }

            if (m_DelayDiamond > 2)
            {
                var emitCountForEachAnimation = System.Math.Min(m_DelayDiamond / 2,
                    15);

                uiAnimationMgr.StartDiamondCollectAnimation(m_DelayDiamond, emitCountForEachAnimation,
                    HomePanel.CoinAnimationStartPosition);
            }
            else
            {
                uiAnimationMgr.StartDiamondCollectAnimation(m_DelayDiamond, m_DelayDiamond,
                    HomePanel.CoinAnimationStartPosition);
            }
        }

        /// <summary>
        /// Show the specified panel.
        /// </summary>
        public static void ShowPanel(ShowType type, List<long> itemIds, List<int> itemPIds, List<int> itemAmounts, string reason, bool hasAddToBag = false)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                return;
            }

            RewardList list = new RewardList();
            list.m_ShowType = type;
            list.m_Reason = reason;
            list.hasAddToBag = hasAddToBag;
            if (itemIds.Count != itemAmounts.Count)
            {
                Logger.LogError("itemIds.Count not equals itemAmounts.Count:" + itemIds.Count + "," + itemAmounts.Count);
                return;
            }

            for (int i = 0; i < itemIds.Count; i++)
            {
                RewardData data = new RewardData();
                data.m_ItemType = (EItemType)itemPIds[i];
                data.m_Id = itemIds[i];
                data.m_Pid = itemPIds[i];
                data.m_Amount = itemAmounts[i];

                list.m_DataList.Add(data);
            }

            StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.CollectGetRewardPanel, list, UICollection.EUIParentType.MainUI);
        }

        /// <summary>
        /// Selects which box and title OnShow shows; NONE is handled like PurpleBox.
        /// </summary>
        public enum ShowType
        {
            NONE,
            RedBox,
            PurpleBox,
            Puzzle
        }

        /// <summary>
        /// Parameter object passed through ShowUI to OnShow.
        /// </summary>
        public class RewardList
        {
            public ShowType m_ShowType;

            public string m_Reason;

            public bool hasAddToBag;

            // 奖品列表
            public List<RewardData> m_DataList = new List<RewardData>();
        }

        /// <summary>
        /// One reward; m_ItemType and m_Pid come from the same pid in ShowPanel.
        /// </summary>
        public class RewardData
        {
            // 道具类型
            public EItemType m_ItemType;

            // 对应id
            public long m_Id;

            //对用pid
            public int m_Pid;

            // 数量
            public int m_Amount;
        }
    }
}
