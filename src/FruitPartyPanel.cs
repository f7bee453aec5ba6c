/*
 * A popup showing fruit party progress. It displays the current streak as text and as one of seven
 * cake images, the three reward tiers with the current one highlighted, and a countdown. The tier
 * list is taken from FruitPartyActData once at init. That list is cleared and refilled in place,
 * so each Refresh reads the current tiers. Refresh runs on every show, and OnFrameUpdate rewrites
 * the countdown once a second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    //水果活动面板
    public class FruitPartyPanel : BaseUIPanel
    {

        private FruitPartyActData actData;

        private List<FruitPartyActData.GearDetail> rewardDataList;

        private Text leftTime;
        private Image timeIcon;

        private Image fruitProgressIcon;
       
        private Button closedBtn;

        private Text streakDes;

        private string fruitProgressIconName = "fruit_cakebig{0}";

        private string fruitStreakDes = "连胜{0}关";
        private bool isUpdateTimePos = false;

        protected override void OnInit()
        {
            leftTime = GetUIComponentByPath<Text>("timeDes/leftTime");
            timeIcon = GetUIComponentByPath<Image>("timeDes/icon");
           
            fruitProgressIcon = GetUIComponentByPath<Image>("bgMiddle/progressIcon");

            closedBtn = GetUIComponentByPath<Button>("btnClose");

            streakDes = GetUIComponentByPath<Text>("bgMiddle/streakDes/des");

            actData = ActData.Get<FruitPartyActData>();
            rewardDataList = actData.gearDetailList;

            // There are exactly three reward slots, reward0 to reward2. Refresh indexes the tier
            // list by slot, so it expects at least three tiers.
            for (int i = 0; i < 3; i++)
            {
                Image rewardIcon = GetUIComponentByPath<Image>($"bgMiddle/reward{i}");
                rewardIconList.Add(rewardIcon);
                Text rewardDes = GetUIComponentByPath<Text>($"bgMiddle/reward{i}/des");
                rewardDesList.Add(rewardDes);
            }

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
        }

        /// <summary>
        /// Field initializers create these lists at construction, so they exist before OnInit fills
        /// them.
        /// </summary>
        private List<Image> rewardIconList = new List<Image>();
        private List<Text> rewardDesList = new List<Text>();


        protected override void OnShow(object param = null)
        {
            Refresh();
        }

        private void Refresh()
        {           
            int lefttime = actData.LeftActTime();
            // Once the activity has ended, the texts and images stay as they were.
            if (lefttime <= 0)
            {
                Logger.LogError("活动结束");
                return;
            }

            //更新连胜数
            int streak = Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
            streakDes.text = string.Format(fruitStreakDes, streak.ToString() );

            // Streaks above 6 share the last image, so a streak of 9 shows fruit_cakebig6.
            int showStreak = Mathf.Clamp(streak, 0, 6);

            UITool.ChangeImage(fruitProgressIcon, string.Format(fruitProgressIconName, showStreak));
            int curReward = actData.GetCurGears();
            //更新可领取奖励
            for (int i = 0; i < rewardDesList.Count; i++)
            {
                rewardDesList[i].text = string.Format(fruitStreakDes, rewardDataList[i].streak.ToString());
                // Example: with tiers 2, 4 and 6, a streak of 5 gives a current tier of 4. Slot 1
                // then shows fruit_tubiao2-1 and the others show their plain sprites.
                string spriteName = curReward == rewardDataList[i].streak? $"fruit_tubiao{i+1}-{1}" : $"fruit_tubiao{i+1}";
                UITool.ChangeImage(rewardIconList[i], spriteName);
            }
        }

        float timeInterval = 0;
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);

            int lefttime = actData.LeftActTime();

            if (lefttime <= 0)
            {
                // Runs on every frame after the end. Resetting the flag lets the icon and offset
                // return if the time left becomes positive again.
                isUpdateTimePos = false;
                leftTime.transform.DOLocalMoveX(0f, 0.01f);
                timeIcon.gameObject.SetActive(false);
                leftTime.text = "活动已结束";
            }
            else
            {
                if (Time.time > timeInterval)
                {
                    // The icon and the 23-unit offset are applied once each time the panel
                    // switches into the running state, not every second.
                    if (!isUpdateTimePos)
                    {
                        isUpdateTimePos = true;
                        timeIcon.gameObject.SetActive(true);
                        leftTime.transform.DOLocalMoveX(23f, 0.01f);
                    }
                    leftTime.text = UITool.FormatTimeLeft(lefttime, ":", true);
                    // The next text update is due one second of Time.time later.
                    timeInterval = Time.time + 1;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }
    }
}
