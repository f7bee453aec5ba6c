/*
 * One scroll entry for a level range from ConfStageFullStarAward: it shows the range's star
 * progress, a gift button in one of three states, and an expand arrow. InitData must run before
 * any click, since the handlers read m_Data and call the delegates it stores. Tapping the
 * background toggles expansion through the owner's down delegate. Tapping an unfinished gift asks
 * the owner to pop its reward preview, while dragging over that gift hides the preview and blocks
 * it until the drag ends. Claiming sends a range-award request whose response marks the range
 * claimed locally and switches the entry to its claimed look.
 */
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class CollectStarsItem : GameUIComponent, ICollectStarScrollItem
    {
        public int Index { get; set; }

        public RectTransform RectTransform
        {
            get
            {
                return this.gameObject.transform as RectTransform;
            }
        }

        private Button m_CanNotRewardBtn;
        private Button m_RewardBtn;
        private Button m_HaveGetBtn;

        private Button m_ClickBtn;

        private Text m_LevelText;
        private Text m_ProgressText;
        private Slider m_Slider;

        private ConfStageFullStarAward m_Data;
        /// <summary>
        /// Height supplied by the owner in InitData; this class only stores it.
        /// </summary>
        private float m_RealHeight = 0f;
        public float RealHeight { get { return m_RealHeight; } set { m_RealHeight = value; } }
        
        public delegate void downDelegate(CollectStarsItem item, int minLevel, int maxLevel, Vector3 localPosition, bool down);
        private downDelegate m_DownAction;

        public delegate void popRewardDelegate(int id,int itemCount, Vector3 position, GameObject obj);
        private popRewardDelegate m_PopRewardAction;

        public delegate void updatePopRewardDelegate(bool isShow);
        private updatePopRewardDelegate m_UpdatePopRewardDelegate;

        /// <summary>
        /// Expanded state; InitData resets it to collapsed.
        /// </summary>
        private bool m_down;

        private Image m_DownImage;
        private Image m_SliderImage;

        /// <summary>
        /// False during a drag that starts on the locked gift, so the click that may end a drag
        /// does not pop the preview.
        /// </summary>
        private bool m_IsCanShowItems;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            m_LevelText = this.GetUIComponentByPath<Text>("Text");
            m_ProgressText = this.GetUIComponentByPath<Text>("Slider/Text");
            m_Slider = this.GetUIComponentByPath<Slider>("Slider");
            m_DownImage = this.GetUIComponentByPath<Image>("down");
            m_SliderImage = this.GetUIComponentByPath<Image>("Slider/Fill Area/Fill");

            m_CanNotRewardBtn = this.GetUIComponentByPath<Button>("gift/cannotGet");
            m_RewardBtn = this.GetUIComponentByPath<Button>("gift/canGet"); 
            m_HaveGetBtn = this.GetUIComponentByPath<Button>("gift/haveGet");

            m_ClickBtn = this.GetUIComponentByPath<Button>("bg");
        }

        protected void RegistUIEvent()
        {
            // Only the locked gift opens a preview; the claimable one sends the claim and the
            // claimed one shows a tip.
            m_CanNotRewardBtn.onClick.AddListener(OnShowItems);
            m_RewardBtn.onClick.AddListener(OnGoClicked);
            m_HaveGetBtn.onClick.AddListener(OnHaveGetClicked);

            m_ClickBtn.onClick.AddListener(OnGoDown);

            // Drag hooks sit on the locked gift only, as it is the button that pops a preview.
            EventTriggerListener.BindOnBeginDrag(m_CanNotRewardBtn.gameObject, OnBeginDrag);
            EventTriggerListener.BindOnEndDrag(m_CanNotRewardBtn.gameObject, OnEndDrag);
        }

        public void UpdateUI(bool isCanGet, bool isGet)
        {
            // isGet wins: a claimed range shows only the claimed button whatever isCanGet is;
            // otherwise isCanGet picks claimable over locked.
            m_CanNotRewardBtn.gameObject.SetActive(!isCanGet && !isGet);
            m_RewardBtn.gameObject.SetActive(isCanGet && !isGet);
            m_HaveGetBtn.gameObject.SetActive(isGet);
            if (isGet)
            {
                UITool.ChangeImage(m_ClickBtn.GetComponent<Image>(), "xxsj_kuang1");
            }
            else
            {
                UITool.ChangeImage(m_ClickBtn.GetComponent<Image>(), "xxsj_kuang4");
            }
        }

        public void UpdateUI()
        {
            bool isGet = IsGetReward();
            // Claimable here just means full star; passing isGet alongside it lets an already
            // claimed range override it.
            bool isCanGet = IsStarItemCanReward();
            UpdateUI(isCanGet, isGet);
        }

        private void OnShowItems()
        {
            // Full ranges never preview, even while their gift is claimable.
            if (!IsFullStar() && m_IsCanShowItems)
            {
                m_PopRewardAction(m_Data.id, GetRewardItemCount(m_Data.id), this.gameObject.transform.position, m_CanNotRewardBtn.gameObject);
            }
        }

        void OnBeginDrag(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
        {
            m_IsCanShowItems = false;
            // Both drag edges hide any open preview; only the end re-enables it.
            m_UpdatePopRewardDelegate(false);
        }

        void OnEndDrag(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
        {
            m_IsCanShowItems = true;
            m_UpdatePopRewardDelegate(false);
        }

        private void OnGoClicked()
        {
            // No request is sent offline; a tip is shown instead.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                return;
            }
            SendCmd(null);
        }

        private void OnHaveGetClicked()
        {
            SimpleTipPanel.Show(PackagedErrorCode.LIMIT_TASK_GETED_toString());
        }

        protected void SendCmd(object param = null)
        {
            StagePhaseAwardGetRequest request = new StagePhaseAwardGetRequest(OnStagePhaseAwardGetRequestCallback);
            PStage.CTS_StagePhaseAwardGet_MSG msg = (PStage.CTS_StagePhaseAwardGet_MSG)request.baseMessage.MessageData;
            // The range id identifies the claim; the server's answer arrives in the callback
            // below.
            msg.StagePhaseId = m_Data.id;
            MsgSender.Instance.Send(request);
        }

        void OnStagePhaseAwardGetRequestCallback(PStage.STC_StagePhaseAwardGet_MSG msg, BackReason reason)
        {
            // A null message returns before the refresh trigger; any other non-success reason
            // still logs and refreshes.
            if (msg == null)
                return;
            if (reason == BackReason.OnSuccess)
            {
                if (msg.ErrorCode != 0)
                {
                    ConfErrorCode errorConf = ConfErrorCode.Get((int)msg.ErrorCode);
                    if (errorConf != null)
                        SimpleTipPanel.Show(errorConf.clientStr);
                    Logger.LogWarn("OnStagePhaseAwardGetRequestCallback error code:" + msg.ErrorCode);
                    return;
                }

                // Marks the claim locally so IsGetReward and the owner's checks see it at once.
                DBCache.Inst.dbStagePhaseAwardMgr.SetItemData((int)msg.StagePhaseId, true);
                OpenRewardPanel.ShowOpenRewardPanel(msg.AwardItems, "星星收集",null);
                // Forces the claimed look directly instead of re-reading state.
                UpdateUI(false, true);
                //收集道具领取
                SDKLogUtil.getInstance().LogActivityOperate(1, "1", m_Data.minLevel.ToString(), "");
            }
            else
            {
                Logger.LogWarn("OnStagePhaseAwardGetRequestCallback error code:" + msg.ErrorCode);
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshCollectStarsBtn);
        }

        /// <summary>
        /// Counts reward slots 1 to 5 whose item and count are both non-zero; e.g. items in slots 1
        /// and 3 with slot 2's count 0 give 2. An unknown id gives 0.
        /// </summary>
        int GetRewardItemCount(int id)
        {    
            ConfStageFullStarAward data = ConfStageFullStarAward.Get(id);
            if (data != null)
            {
                int count = 0;
                if (data.rewardItem1 != 0 && data.rewardItem1Count != 0)
                {
                    count++;
                }
                if (data.rewardItem2 != 0 && data.rewardItem2Count != 0)
                {
                    count++;
                }
                if (data.rewardItem3 != 0 && data.rewardItem3Count != 0)
                {
                    count++;
                }
                if (data.rewardItem4 != 0 && data.rewardItem4Count != 0)
                {
                    count++;
                }
                if (data.rewardItem5 != 0 && data.rewardItem5Count != 0)
                {
                    count++;
                }
                return count;
            }
            return 0;
        }

        public void OnRewardCallBack()
        {

        }

        /// <summary>
        /// m_down flips first; SetDown then stores it and notifies the owner only when the range
        /// can expand.
        /// </summary>
        public void OnGoDown()
        {
            m_down = !m_down;
            SetDown(m_down, true);
        }

        public void InitData(ConfStageFullStarAward data, float height, downDelegate downAction, popRewardDelegate popRewardAction,updatePopRewardDelegate updatePopReward)
        {
            m_IsCanShowItems = true;
            m_down = false;
            m_Data = data;
            // Delegates are replaced on every InitData, so a reused entry calls only its latest
            // owner's handlers.
            RealHeight = height;
            m_DownAction = downAction;
            m_PopRewardAction = popRewardAction;
            m_UpdatePopRewardDelegate = updatePopReward;
            // The label is "min-max" followed by a fixed suffix.
            m_LevelText.text = data.minLevel + "-" + data.maxLevel + "关";
            int levelCnt = data.maxLevel - data.minLevel + 1;
            int maxStarCnt = CollectStarsPanel.ONE_LEVEL_MAX_STAR * levelCnt;
            int curStarCnt = DBStageStar.Inst.SumStarCount(data.minLevel, data.maxLevel);
            // A partial range shows "current/max" with the normal bar image; a full range shows a
            // fixed text and a different bar image.
            if (maxStarCnt != curStarCnt)
            {
                m_ProgressText.text = curStarCnt + "/" + maxStarCnt;
                UITool.ChangeImage(m_SliderImage, "xxsj_jindutiao1");
            }
            else
            {
                m_ProgressText.text = "满星";
                UITool.ChangeImage(m_SliderImage, "xxsj_jindutiao3");
            }
            
            // Float division: 12 of 30 stars gives 0.4.
            m_Slider.value = (float)curStarCnt/(float)maxStarCnt;
            m_DownImage.gameObject.SetActive(IsCanDown());
            UpdateUI();
        }

        public bool IsCanDown()
        {
            int levelCnt = m_Data.maxLevel - m_Data.minLevel + 1;
            int maxStarCnt = CollectStarsPanel.ONE_LEVEL_MAX_STAR * levelCnt;
            int curStarCnt = DBStageStar.Inst.SumStarCount(m_Data.minLevel, m_Data.maxLevel);
            // No expansion for full or empty ranges.
            if (maxStarCnt == curStarCnt || curStarCnt == 0)
            {
                return false;
            }

            Dictionary<Int32, ClientLevelInfo> infos = DBStageStar.Inst.LevelInfos;

            // Levels without an info entry are skipped, so only recorded levels below full stars
            // allow expansion.
            for (int i = m_Data.minLevel; i <= m_Data.maxLevel; i++)
            {
                if (infos.ContainsKey(i) && infos[i] != null && infos[i].Amount != CollectStarsPanel.ONE_LEVEL_MAX_STAR)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsStarItemCanReward()
        {
            return IsFullStar();
        }

        public bool IsGetReward()
        {
            return DBCache.Inst.dbStagePhaseAwardMgr.IsGet(m_Data.id);
        }

        public bool IsFullStar()
        {
            int levelCnt = m_Data.maxLevel - m_Data.minLevel + 1;
            int maxStarCnt = CollectStarsPanel.ONE_LEVEL_MAX_STAR * levelCnt;
            int curStarCnt = DBStageStar.Inst.SumStarCount(m_Data.minLevel, m_Data.maxLevel);
            return maxStarCnt == curStarCnt;
        }

        public void SetDown(bool down, bool isExecFun)
        {
            // When the range cannot expand, neither the arrow image nor the stored state changes
            // and the owner is not told.
            if (!IsCanDown())
            {
                return;
            }

            m_down = down;
            if (m_down)
            {
                UITool.ChangeImage(m_DownImage, "xxsj_zhankai2");
            }
            else
            {
                UITool.ChangeImage(m_DownImage, "xxsj_zhankai1");
            }
            // Passing isExecFun false updates the arrow only, so the owner can set the state
            // without a callback into itself.
            if (isExecFun && m_DownAction != null)
            {
                m_DownAction(this, m_Data.minLevel, m_Data.maxLevel, this.gameObject.transform.localPosition, m_down);
            }
        }

        public bool Contain(int level)
        {
            // Inclusive on both ends.
            return level >= m_Data.minLevel && level <= m_Data.maxLevel;
        }

        public ConfStageFullStarAward GetData()
        {
            return m_Data;
        }
    }
}
