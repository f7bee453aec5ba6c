/*
 * Drives one row of a task list: it shows progress, the go, claim or claimed buttons, and the
 * reward icons, and it sends claim requests. Refresh fills the row from a DBGameTask and reuses a
 * pool of GameTaskIcon objects for the rewards. Claiming checks the network and progress, then
 * sends a daily or game quest reward message or a red gift request. A successful reply marks the
 * task claimed and refreshes the row.
 */
using System;
using System.Collections.Generic;
using PQuest;
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class GameTaskData {
        public int id;
        public int num;
    }

    public class GameTaskOneRecord : GameUIComponent {
        GameObject goBtn;
        GameObject claimBtn;
        GameObject alreadyclaimGo;
        Text taskDes;
        RectTransform realContent;
        Slider progressSilider;
        Text progressText;
        string[] itemIdArray;
        string[] itemCountArray;
        GameObject prefab;
        /// <summary>
        /// Icons created so far; Refresh reuses them by index and hides any left over.
        /// </summary>
        List<GameTaskIcon> prefabPool = new List<GameTaskIcon>();
        /// <summary>
        /// The task last passed to Refresh; the click handlers and replies read it.
        /// </summary>
        public DBGameTask task;
        public void Init()
        {
            goBtn = GetGameObjectByPath("GoBtn");
            claimBtn = GetGameObjectByPath("claimBtn");
            alreadyclaimGo = GetGameObjectByPath("claimedImage");
            taskDes = GetUIComponentByPath<Text>("des");
            realContent = GetUIComponentByPath<RectTransform>("ScrollView/Viewport/Content");
            progressSilider = GetUIComponentByPath<Slider>("Slider");
            progressText = GetUIComponentByPath<Text>("Slider/value");
            prefab = GetGameObjectByPath("ScrollView/Viewport/Content/CommonIconItem");
            EventTriggerListener.BindClicked(goBtn, OnGoBtnClicked);
            EventTriggerListener.BindClicked(claimBtn.gameObject, OnClaimBtnClicked);
        }

        /// <summary>
        /// GoalValue and CurValue are strings and are parsed as integers on every refresh.
        /// </summary>
        public void Refresh(DBGameTask task)
        {
            this.task = task;
            int targetValue = int.Parse(task.GoalValue);
            int curProgress = int.Parse(task.CurValue);
            // With ClaimFlag 0, the row shows the go button while the task is unfinished and the
            // claim button once finished. Any other flag shows only the claimed image.
            if (task.ClaimFlag == 0)
            {
                alreadyclaimGo.SetActive(false);
                if (!task.finished)
                {
                    goBtn.SetActive(true);
                    claimBtn.SetActive(false);
                }
                else
                {
                    goBtn.SetActive(false);
                    claimBtn.SetActive(true);
                }
            }
            else
            {
                alreadyclaimGo.SetActive(true);
                goBtn.SetActive(false);
                claimBtn.SetActive(false);
            }
            string text;
            float value = 0;
            // Progress is capped at the goal: 7 of 5 shows "5/5" and a full bar, while 3 of 5
            // shows "3/5" and 0.6. A goal of 0 also takes this branch, so it never divides by
            // zero.
            if (curProgress >= targetValue)
            {
                value = 1;
                text = string.Format("{0}/{1}", targetValue, targetValue);
            }
            else
            {
                text = string.Format("{0}/{1}", curProgress, targetValue);
                value = (float)curProgress / targetValue;
            }
            taskDes.text = task.TaskDes;
            progressText.text = text;
            progressSilider.value = value;

            //奖励
            List<GameTaskData> itemDatas = new List<GameTaskData>();
            // The red gift entry is added first, so it takes the first icon slot.
            if (task.isRedGift)
            {
                GameTaskData redData = new GameTaskData();
                redData.id = -1;
                itemDatas.Add(redData);
            }
            if (!string.IsNullOrEmpty(task.AwardKeys))
            {
                // Ids and counts are paired by position; "101,102" with "5,1" gives item 101 x5
                // and item 102 x1.
                itemIdArray = task.AwardKeys.Split(',');
                itemCountArray = task.AwardNum.Split(',');
                // On a length mismatch the method returns before the icon loop, so the icons from
                // the last refresh stay as they were.
                if (itemIdArray.Length != itemCountArray.Length)
                {
                    Logger.LogError(string.Format("id{0}配置的奖励物品和数量不对应。", task.Id));
                    return;
                }
                for (int i = 0; i < itemIdArray.Length; ++i)
                {
                    GameTaskData d = new GameTaskData();
                    d.id = int.Parse(itemIdArray[i]);
                    d.num = int.Parse(itemCountArray[i]);
                    itemDatas.Add(d);
                }
            }
            int index = 0;
            for (; index < itemDatas.Count; ++index)
            {
                // Existing pool icons are reused first; a new one is copied from the template
                // under Content only when the list is longer than the pool.
                if (index < prefabPool.Count)
                {
                    prefabPool[index].gameObject.SetActive(true);
                    prefabPool[index].SetItemInfo(itemDatas[index]);
                }
                else
                {
                    GameObject go = UITool.CreateAndSetParent(prefab, realContent);
                    GameTaskIcon icon = Make<GameTaskIcon>(go);
                    icon.Init();
                    icon.SetItemInfo(itemDatas[index]);
                    prefabPool.Add(icon);
                }
            }
            // Hides the pool icons past the current reward count, so a list that shrinks from 3 to
            // 1 hides two icons.
            for (; index < prefabPool.Count; ++index)
            {
                prefabPool[index].gameObject.SetActive(false);
            }
        }

        void OnGoBtnClicked(GameObject go)
        {
            // Task type 11 opens an advert through SDKUtil.ShowAD. Every other type sets the
            // current level to the Level item count with a Normal entry type and shows UI id 530
            // on the MainUI parent.
            if (task.TaskType == 11) {
                SDKUtil.ShowAD(POthers.EADType.Quest);
            } else {
                LevelManager.Instance.SetCurLevel((int)Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
                StageManager.getInstance().CurrentStage.UIManager.ShowUI(530, null, UICollection.EUIParentType.MainUI);
            }
        }

        void OnClaimBtnClicked(GameObject go)
        {
            // The tutorial step runs before any check, so it fires even when the claim is then
            // refused.
            TutorialUtil.TryNext<TutorialOnceLimitedTask>(1);
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_04_toString());
                return;
            }
            int targetvalue = int.Parse(task.GoalValue);
            int curvalue = int.Parse(task.CurValue);
            // The claimed and progress checks are repeated here with fresh parses, so a stale
            // button still cannot send a request.
            if(task.ClaimFlag == 1)
            {
                SimpleTipPanel.Show(PackagedErrorCode.LIMIT_TASK_GETED_toString());
                return;
            }
            if (targetvalue > curvalue)
            {
                SimpleTipPanel.Show(PackagedErrorCode.LIMIT_TASK_CANTGET_toString());
                return;
            }
            // Red gift tasks go to RedGiftManager. Otherwise daily tasks send a daily quest reward
            // message answered by OnClaimResponse, and other tasks send a game quest reward
            // message answered by OnClaimResponse2.
            if (!task.isRedGift)
            {
                if (task.isDayTask)
                {
                    ZJBTaskGetRewardRequest cls = new ZJBTaskGetRewardRequest(this.OnClaimResponse);
                    CTS_DailyQuestReward_MSG msg = cls.baseMessage.MessageData as CTS_DailyQuestReward_MSG;
                    msg.QuestSn = task.Id;
                    MsgSender.Instance.Send(cls);
                }
                else
                {
                    ZBJGameTaskGetRewardRequest cls = new ZBJGameTaskGetRewardRequest(this.OnClaimResponse2);
                    CTS_GameQuestReward_MSG msg = cls.baseMessage.MessageData as CTS_GameQuestReward_MSG;
                    msg.QuestSn = task.Id;
                    MsgSender.Instance.Send(cls);
                }
            }
            else
            {
                RedGiftManager.Instance.OnRequestGetRedGift(POthers.EADType.Quest, PHongBao.HongBaoType.Quest, new List<int>() { task.Id });
            }
            

            int curLevel = (int)Bag.Inst.GetItemCount(EItemType.Level);
            // Logged when the request is sent without waiting for the reply, and only when the
            // Level item count is exactly 6.
            if (curLevel == 6) {
                SDKLogUtil.getInstance().LogGuide("Level", curLevel.ToString(), "2");
            }
        }

        private void OnClaimResponse(STC_DailyQuestReward_MSG msg)
        {
            // A nonzero error code shows the error tip and leaves the task and the row unchanged.
            if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }

            //--sdk
            SDKLogUtil.getInstance().LogActivityOperate(6, "2", task.Id.ToString(), "");
            String from = "限时任务";
            OpenRewardPanel.ShowOpenRewardPanel(msg.Rewards,from);
            OnAlreadyGet();
        }

        private void OnClaimResponse2(STC_GameQuestReward_MSG msg)
        {
            if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            //--sdk
            SDKLogUtil.getInstance().LogActivityOperate(6, "2", task.Id.ToString(), "");
            String from = "限时任务";
            OpenRewardPanel.ShowOpenRewardPanel(msg.Rewards,from);
            OnAlreadyGet();
        }

        /// <summary>
        /// Marks the task claimed and finished locally and then refreshes the row, which switches
        /// it to the claimed image. It then raises the limited task claim event for other
        /// listeners.
        /// </summary>
        public void OnAlreadyGet()
        {
            task.ClaimFlag = 1;
            task.finished = true;
            Refresh(task);
            Singleton.Instance.TriggerHandler(UIEventDefine.LimitedTaskClaimTask);
        }

        public Transform GetClaimBtn()
        {
            return claimBtn.transform;
        }
    }
}
