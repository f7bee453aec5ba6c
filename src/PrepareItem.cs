/*
 * Runs one booster slot on the pre-level screen. SetItemType binds the item's config, icon and
 * diamond price. OnShow optionally resets to the buy view and then calls UpdateCount, which reads
 * the owned count from RealBagUtil and switches between the owned and buy views. UpdateCount also
 * starts a one-second countdown when some owned items are time-limited. Clicking selects or
 * deselects an owned item, or opens UI 531 for buying when none are owned. TryThorwItemInGame
 * stops the countdown and, if the slot is selected, hands one item to the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class PrepareItem : GameUIComponent
    {
        private Image       m_Icon;
        private GameObject  m_Selected;
        private GameObject  m_LimitedGo;
        private Text        m_LimitText;
        private GameObject  m_BuyInfoGo;
        private Text        m_BuyCost;
        private GameObject  m_CountGo;
        private GameObject  m_AddGo;
        private Text        m_HaveCount;
        private GameObject  m_HaveGo;

        /// <summary>
        /// Source of expiry times for time-limited items, read by the countdown.
        /// </summary>
        private DBLimitItemMgr mgr;

        public EItemType m_ItemType;
        private int m_OriginalId;
        private ConfItem m_Conf;
        /// <summary>
        /// Owned count from the last UpdateCount; OnSelectClick uses it to choose between selecting
        /// and buying.
        /// </summary>
        private int m_TotalCount;

        private CoroutineTask m_Task;
        private const float m_WaitTime = 1f;

        protected override void OnInit()
        {
            base.OnInit();
            m_Icon = GetUIComponentByPath<Image>("imgItem");
            m_Selected = GetGameObjectByPath("Select");        
            m_LimitedGo = GetGameObjectByPath("Limit");
            m_LimitText = GetUIComponentByPath<Text>("Limit/Text");
            m_BuyInfoGo = GetGameObjectByPath("BuyInfo");
            m_BuyCost = GetUIComponentByPath<Text>("BuyInfo/Text");
            m_CountGo = GetGameObjectByPath("Count");
            m_AddGo = GetGameObjectByPath("Count/Add");
            m_HaveGo = GetGameObjectByPath("Have");
            m_HaveCount = GetUIComponentByPath<Text>("Count/Num");

            mgr = DBCache.Inst.limitItem;

            EventTriggerListener.BindClicked(gameObject, OnClickedItem);
        }
        public void SetItemType(EItemType type)
        {
            m_ItemType = type;
            m_OriginalId = (int)m_ItemType;
            var cfg = ConfItem.Get((int)type);
            m_Conf = cfg;
            if(cfg != null)
            {
                UITool.ChangeImage(m_Icon, cfg.minIcon);
                // Only costWay 10 is supported. For any other way an error is logged and the price
                // text keeps its previous value.
                if(cfg.costWay != 10)
                {
                    Logger.LogError("EarnMoneyVersion don't support except diamond type!");
                }
                else
                {
                    m_BuyCost.text = cfg.cost.ToString();
                }
            }
            else
            {
                Logger.LogError("ConfItem Type is null:"+type);
            }
        }

        public void OnShow(bool reset)
        {
            if(reset)
            {
                ResetItem();
            }
            UpdateCount();
        }


        /// <summary>
        /// Buy view: the count group, add button and price info are shown, and the selection,
        /// limit, owned marker and number are hidden. Hiding the Select marker also clears a
        /// selection.
        /// </summary>
        private void ResetItem()
        {
            m_CountGo.SetActive(true);
            m_BuyInfoGo.SetActive(true);
            m_LimitedGo.SetActive(false);
            m_Selected.SetActive(false);
            m_AddGo.SetActive(true);
            m_HaveCount.gameObject.SetActive(false);
            m_HaveGo.SetActive(false);
        }
        private void UpdateCount()
        {
            m_TotalCount = RealBagUtil.GetItemCount(m_ItemType);
            if(m_TotalCount>0)
            {
                // Counts of 100 or more show as "99+", so 42 shows "42" and 150 shows "99+".
                if(m_TotalCount <100)
                {
                    m_HaveCount.text = m_TotalCount.ToString();
                }else{
                    m_HaveCount.text = "99+";
                }
                var leftCnt = RealBagUtil.GetLimitItemCount(m_ItemType);
                // The count group and owned marker show only while the slot is not selected.
                m_CountGo.SetActive(!m_Selected.activeSelf);
                m_HaveGo.SetActive(!m_Selected.activeSelf);
                m_AddGo.SetActive(false);
                m_HaveCount.gameObject.SetActive(true);
                m_BuyInfoGo.SetActive(false);
                if(leftCnt>0)
                {
                    m_LimitedGo.SetActive(true);
                    // Any earlier countdown is stopped first, so repeated calls do not stack
                    // countdowns.
                    if(m_Task != null){
                        TaskManager.Instance.StopTask(m_Task);
                    }
                    m_Task = TaskManager.Instance.CreateTask(ShowLimitTime());
                }
                else
                {
                    if(m_LimitedGo.activeSelf){
                        m_LimitedGo.SetActive(false);
                    }
                }
            }
            else
            {
                // With no items left the slot returns to the buy view, which also drops a
                // selection.
                ResetItem();
            }
        }

        private IEnumerator ShowLimitTime()
        {
            while(true)
            {
                // A non-negative result is the remaining seconds; a negative one means the limited
                // items have expired.
                var leftTime = mgr.GetExpireTime(m_OriginalId);
                if(leftTime >= 0){     
                    SetLimitTimeStr(leftTime);
                    yield return TaskManager.Instance.GetWaitForSecond(m_WaitTime);
                }
                else
                {
                    // ResetItem clears the selection before UpdateCount recounts, so after expiry
                    // the slot shows its counts again unselected. The tip then names the item.
                    ResetItem();
                    UpdateCount();
                    ShowTip();
                    yield break;
                }
            }
        }
        private void SetLimitTimeStr(int seconds)
        {
            m_LimitText.text = UITool.FormatTimeLeft(seconds, ":", false);
        }
        public override void Dispose()
        {
            Logger.LogRed("OnHide");
            if(m_Task !=null){
                TaskManager.Instance.StopTask(m_Task);
            }
        }

        #region UIEvent
        private void OnClickedItem(GameObject go)
        {
            // The Select marker's active state serves as the selection state throughout this
            // class.
            if(!m_Selected.activeSelf)
            {
                OnSelectClick();
            }
            else
            {
                OnUnSelectClick();
            }
        }

        // tryput into game
        public void TryThorwItemInGame(string reason = null)
        {
            // throw when selected
            Dispose();
            // Dispose has already stopped this slot's countdown, even when the slot is not
            // selected. A selected slot then adds its item to the level, records one use for the
            // game task and removes one from the bag with the given reason.
            if(m_Selected.activeSelf)
            {
                LevelManager.Instance.AddPrepareItem(this.m_ItemType);
                DBGameTaskMgr.Inst.TaskOutProp(m_ItemType, 1);
                RealBagUtil.UseItem(this.m_ItemType,1,reason);
            }
        }

        /// <summary>
        /// m_TotalCount comes from the last UpdateCount, not from a fresh bag read.
        /// </summary>
        public void OnSelectClick()
        {
            // 道具有使用次数
            if(m_TotalCount > 0)
            {
                // Selecting hides every count, limit and price view, and logs the operation with
                // "1".
                m_Selected.SetActive(true);
                m_CountGo.SetActive(false);
                m_HaveGo.SetActive(false);
                m_LimitedGo.SetActive(false);
                m_BuyInfoGo.SetActive(false);
                SDKLogUtil.getInstance().LogUserOperate("itemIcon", (int)m_ItemType, "1");
            }
            else // buy
            {
                // 打开商城界面（选中购买物品）
                var stageId = StageManager.getInstance().CurrentStage.stageId;
                // The shop opens with the item type as parameter: on MainUI from LEVEL2_STAGE, or
                // on UI2 during GAMEPLAY. In any other stage the click does nothing.
                if(stageId == StageManager.LEVEL2_STAGE)
                {
                    LogicHandler.mUIManager.ShowUI(531, m_ItemType, UICollection.EUIParentType.MainUI);
                }
                else if(stageId == StageManager.GAMEPLAY)
                {
                    LogicHandler.mUIManager.ShowUI(531, m_ItemType, UICollection.EUIParentType.UI2);
                }
            }
        }
        public void OnUnSelectClick()
        {
            // The marker is cleared before UpdateCount because UpdateCount reads it to decide
            // whether to show the count and owned views.
            m_Selected.SetActive(false);
            UpdateCount();
            SDKLogUtil.getInstance().LogUserOperate("itemIcon", (int)m_ItemType, "2");
        }
        #endregion UIEvent

        #region Dialog

        private void ShowTip()
        {
            // Formats the localized expiry message with the configured item name.
            SimpleTipPanel.Show(string.Format(PackagedLanguage.Item_time_01_toString(),m_Conf.itemName));
        }
        #endregion
    }
}
