/*
 * Shows the star tournament leaderboard as a pop-up. Each time it opens, it sends a rank request
 * that carries the player's level. The reply is turned into StarTournamentData entries, stored in
 * the shared StarActData, sorted and fed into a recycled scroll view. The player's own entry is
 * found by user id; it is highlighted in the list and also drawn in a separate pinned record under
 * "bg2/going", which is hidden once the list is scrolled past the player's row. Every frame the
 * pinned record's visibility is updated, and once per second the remaining activity time is
 * redrawn until it reaches zero.
 */
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    // 寻宝大赛
    public class StarTournamentPanel : BaseUIPanel
    {
        /// <summary>
        /// Shared activity store fetched once in OnInit. The rank reply clears and refills it, and
        /// Refresh reads the sorted list back from it.
        /// </summary>
        StarActData actData;
        // 关闭
        private Image close;

        // 剩余时间
        private Text time;

        // 时间描述
        private Text timeDes;

        private const string LEFT = "剩余时间：";
        private const string REWARD = "领奖时间：";

        // 进行中面板
        private GameObject going;

        private GameObject helpBtn;

        // 我的数据信息
        public StarTournamentRecord myStar;

        private StarTournamentData mstar;

        private Vector3 basePos;

        private ExScrollView scrollView;

        private List<StarTournamentData> dataList;

        GameWaittingPanel waittingPanel;

        /// <summary>
        /// Time.time after which the next countdown redraw is due. Starting at 0 makes the first
        /// frame redraw at once, and each redraw pushes it one second ahead.
        /// </summary>
        private float timeInterval = 0;
        /// <summary>
        /// Set once the activity time runs out. From then on, OnFrameUpdate skips the countdown on
        /// every frame.
        /// </summary>
        private bool over = false;
        /// <summary>
        /// Content scroll offset above which the pinned own record is hidden. It is float.MaxValue
        /// when the player is not on the list, so the record stays visible.
        /// </summary>
        private float hideHeight;

        private RectTransform contentRect;

        private Material grayMaterial = new Material(Shader.Find("Sprites/Gray"));
        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        // Use this for initialization
        protected override void OnInit()
        {
            base.OnInit();
            going = this.GetGameObjectByPath("bg2/going");
            myStar = this.Make<StarTournamentRecord>("bg2/going");
            // bg
            this.close = this.GetUIComponentByPath<Image>("bg2/closedBtn");
            this.time = this.GetUIComponentByPath<Text>("bg2/timeDes/value");
            this.timeDes = this.GetUIComponentByPath<Text>("bg2/timeDes/des");

            scrollView = this.Make<ExScrollView>("bg2/ScrollView");
            contentRect = this.GetUIComponentByPath<RectTransform>("bg2/ScrollView/Viewport/Content");
            var tempGO = this.GetGameObjectByPath("bg2/ScrollView/Viewport/Content/StarTournamentRecord");
            // Rows are built from the template child with a 600x106 cell and 5 units of spacing.
            // OnItemInit runs when a row is created, and OnUpdateItem runs when a row is bound to
            // a data index.
            scrollView.OnLoadInit(tempGO, 1, null, OnUpdateItem, null, OnItemInit, new Vector2(600, 106), new Vector2(0, 5), Vector2.zero);

            waittingPanel = this.Make<GameWaittingPanel>("bg2/WaittingPanel");
            // The list and the pinned record stay in the waiting state until a successful rank
            // reply arrives.
            waittingPanel.EnterWaitting(scrollView.gameObject, going.gameObject);
            helpBtn = GetGameObjectByPath("bg2/help");
            
            EventTriggerListener.BindClicked(this.close.gameObject, OnClosedBtnClicked);

            EventTriggerListener.BindClicked(helpBtn, OnHelpClicked);

            actData = ActData.Get<StarActData>();
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow(param);
            // Each show re-enters waiting and requests fresh ranks, so data from a previous
            // opening is replaced rather than reused.
            waittingPanel.EnterWaitting(scrollView.gameObject, going.gameObject);
            var request = new Activity_OpenStarRank_Request(CallbackOpenStarRank);
            PActivity.CTS_StarTourRank_MSG msg = (PActivity.CTS_StarTourRank_MSG)request.baseMessage.MessageData;
            // The request carries the player's current Level item count from the bag.
            msg.Level = Bag.Inst.GetItemCount(EItemType.Level);
            MsgSender.Instance.Send(request, false);
        }

        void CallbackOpenStarRank(PActivity.STC_StarTourRank_MSG msg, BackReason reason)
        {
            // A transport failure or a server error code only shows a tip. The waiting state is
            // left in place and the list is not refreshed.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.OPEN_STAR_BAD_SERVER_toString());
            }
            else if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
            }
            else
            {
                waittingPanel.LeaveWaitting(scrollView.gameObject, going.gameObject);
                // Clearing before the loop means the store holds only this reply's entries, with
                // nothing left over from an earlier opening.
                actData.Clear();
                foreach (var item in msg.InfoList)
                {
                    StarTournamentData data = new StarTournamentData()
                    {
                        recvReward = item.RecvReward,
                        icon = item.UnionIcon,
                        union = item.UnionName,
                        starCount = item.Star,
                        name = item.Name,
                        userId = item.UserId,
                        rank = item.Rank
                    };

                    // The reward config is keyed by rank. A rank with no entry gets rewardNum -1
                    // and leaves rewardType at its default.
                    ConfActReward confReward = ConfActReward.Get(item.Rank);
                    if (confReward == null)
                    {
                        data.rewardNum = -1;
                    }
                    else
                    {
                        EItemType rewardType = (EItemType)confReward.type;
                        data.rewardType = rewardType;
                        data.rewardNum = confReward.Num;
                    }
                    actData.Add(data);
                }
                // Sort runs before Refresh so that row indices in the scroll view follow the
                // store's order.
                actData.Sort();
                Refresh();
            }
        }

        private void OnHelpClicked(GameObject go)
        {
            mUIManager.ShowUI(669, false, UICollection.EUIParentType.MainUI);
        }
        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(609, UICollection.EUIParentType.UICanvas);
        }

        // 显示带奖励的提示面板
        void ShowRewardPanel(PActivity.ItemInfo item)
        {
            var rewardArg = new RewardPanelArg(1, false);
            EItemType it = (EItemType)System.Enum.Parse(typeof(EItemType), item.ItemId);
            string numstr = StrTools.GetNumStr((int)it);
            mUIManager.ShowUI(624, rewardArg, UICollection.EUIParentType.MainUITop);
        }

        /// <summary>
        /// Binds a data entry to a recycled row. The index comes from the scroll view and must be
        /// below dataList.Count, which ResetContent sets.
        /// </summary>
        void OnUpdateItem(int index, GameObject go)
        {
            var data = dataList[index];
            var record = go.GetComponent<EventParam>().GetUI<StarTournamentRecord>();
            // Highlight is decided by reference: only the exact entry object chosen as mstar in
            // Refresh matches.
            record.Refresh(data, data == mstar);
        }

        void OnItemInit(GameObject go)
        {
            // Creates the row's StarTournamentRecord when the scroll view builds a row.
            // OnUpdateItem later reads a record back through the row's EventParam.
            var record = this.Make<StarTournamentRecord>(go);
        }
        public void Refresh()
        {
            dataList = actData.GetData();
            // On an empty or missing list nothing is reset, so mstar, hideHeight and the scroll
            // view keep whatever the previous Refresh set.
            if (dataList == null || dataList.Count == 0)
            {
                return;
            }

            // Cleared first so that a player who dropped off the list is not still highlighted
            // from an earlier reply.
            mstar = null;
            hideHeight = float.MaxValue;
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].userId.Equals(DBCache.Inst.user.UserId))
                {
                    mstar = dataList[i];
                    // The threshold comes from the row index. For example, the player at index 10
                    // gives 10 * 110 - 485 = 615, so the pinned record shows while the content
                    // offset is at most 615. At index 0 the threshold is -485.
                    hideHeight = i * 110 - 485;
                    break;
                }
            }

            myStar.Refresh(mstar, true);
            // Resizes the scroll view to the new count so that OnUpdateItem is called only for
            // valid indices.
            scrollView.ResetContent(dataList.Count, 20f);
        }

        // Update is called once per frame
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            // Runs before the over check, so the pinned record keeps tracking the scroll position
            // after the countdown ends.
            SetShowBottomItem();
            if (over)
            {
                return;
            }
            if (Time.time > timeInterval)
            {
                int timeLeft = actData.LeftActTime();
                // At zero or below, the label is fixed at 00:00 and the expiry tip is queued
                // through the stage UI manager instead of being shown directly from the frame
                // update.
                if (timeLeft <= 0)
                {
                    over = true;
                    time.text = "00:00";
                    StageManager.getInstance().CurrentStage.UIManager.AddUIAction(() =>
                    {
                        string str = PackagedLanguage.StarChallenge_OverTime_toString();
                        SimpleTipPanel.Show(str);
                    });

                    return;
                }
                
                timeDes.text = LEFT;
                time.text = UITool.FormatTimeLeft(timeLeft, ":", false);
                // Limits the label to one redraw per second of Time.time.
                timeInterval = Time.time + 1.0f;
            }
        }

        private void SetShowBottomItem()
        {
            float playY = contentRect.anchoredPosition.y;
            // Scrolling the content up raises anchoredPosition.y. Once it passes hideHeight, the
            // pinned copy is hidden.
            myStar.gameObject.SetActive(playY <= hideHeight);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }
    }
}
