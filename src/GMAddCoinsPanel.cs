/*
 * Debug panel that takes a comma-separated command typed into an input field and either runs it
 * locally or sends the raw text to the server. CanClientDeal checks the first field to choose the
 * path. OnlyClientDeal then dispatches by the current stage, so local commands only act in the
 * level-select or gameplay stage. Server commands go through GMAddRequest, and the reply comes
 * back to OnGMAddRequestCallback, which shows an error tip or the granted rewards. Two extra
 * buttons send fixed command strings through the same server path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PAccount;



namespace IxroLia
{
    public class GMAddCoinsPanel : BaseUIPanel
    {

        private Image addBtn;
        private InputField input;


        Image btnAddCoins;
        Image btnAddDimands;

        protected override void OnInit()
        {
            base.OnInit();
            addBtn = GetUIComponentByPath<Image>("addBtn");
            input = GetUIComponentByPath<InputField>("inputs");


            btnAddCoins = GetUIComponentByPath<Image>("addBtn1");
            btnAddDimands = GetUIComponentByPath<Image>("addBtn2");


            EventTriggerListener.BindClicked(addBtn.gameObject, OnAddBtnClicked);

            EventTriggerListener.BindClicked(btnAddCoins.gameObject, OnAddCoinsBtnClicked);
            EventTriggerListener.BindClicked(btnAddDimands.gameObject, OnAddDimandsBtnClicked);
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        /// <summary>
        /// 按了加按钮
        /// </summary>
        private void OnAddBtnClicked(GameObject go)
        {
            // An empty input shows a tip and keeps the input unchanged.
            if (string.IsNullOrEmpty(input.text))
            {
                SimpleTipPanel.Show("请输入正确的GM指令");
                return;
            }

            string inputStr = input.text;



            string[] valueArray = inputStr.Split(',');
            if (valueArray.Length == 0)
            {
                SimpleTipPanel.Show("请输入正确的GM指令");
                return;
            }
            if (CanClientDeal(valueArray))
            {
                OnlyClientDeal(valueArray);
            }
            else
            {
                SendGMRequest(inputStr);
            }
            // The input is cleared after either path, including a local command that matched no
            // case.
            input.text = string.Empty;

        }

        /// <summary>
        /// Puts the whole unparsed command text into the protocol message, so the server does all
        /// parsing for this path.
        /// </summary>
        private void SendGMRequest(string cmd)
        {
            var req = new GMAddRequest(OnGMAddRequestCallback);
            var msg = (CTS_GM_MSG)req.baseMessage.MessageData;
            msg.Cmd = cmd;
            SingletonBase<NetSender>.Instance.Send(req);
        }



        private void OnAddCoinsBtnClicked(GameObject go)
        {
            SendGMRequest("1,1,100000");
        }

        private void OnAddDimandsBtnClicked(GameObject go)
        {
            SendGMRequest("1,10,100000");
        }


        private void OnGMAddRequestCallback(STC_GM_MSG msg, BackReason reason)
        {
            // Transport failures return silently; msg may be null on this path, so it is checked
            // only after the reason.
            if (reason != BackReason.OnSuccess)
            {
                return;
            }

            if (msg.ErrorCode != 0)
            {
                // A nonzero code is looked up in the error-code config and its client string is
                // shown as a tip.
                var confErrorCodeTemp = ConfErrorCode.Get(msg.ErrorCode);
                SimpleTipPanel.Show(confErrorCodeTemp.clientStr);
                return;
            }

            // Only replies that actually changed items open the reward panel, labelled with the
            // source "GM".
            if (msg.Updates.Count > 0)
            {
                OpenRewardPanel.ShowOpenRewardPanel(msg.Updates, "GM", null);
            }
        }


        private bool CanClientDeal(string[] values)
        {
            // The "1" command counts as local only when its second field is "38"; any other "1,…"
            // command goes to the server.
            bool xiaohao = values[0] == "1" && values.Length > 1 && values[1] == "38";
            bool loseNormal = values[0] == "3";
            bool shufflePool = values[0] == "5";
            bool speedTargetTime = values[0] == "6";
            // Every command whose first field starts with "c" is handled locally, even if no case
            // in OnLevel2Stage matches it.
            bool shareMiniProgram=values[0].StartsWith("c");

            return xiaohao || loseNormal || shufflePool|| speedTargetTime|| shareMiniProgram;
        }

        private void OnlyClientDeal(string[] values)
        {
            // In any stage other than these two, a local command does nothing.
            var type = StageManager.getInstance().CurrentStage.stageId;
            switch (type)
            {
                case StageManager.LEVEL2_STAGE:
                    OnLevel2Stage(values);
                    break;
                case StageManager.GAMEPLAY:
                    OnGamePlayStage(values);
                    break;
            }
        }



        /// <summary>
        /// Level-select commands: "1,type,num" shows UI 624 as a local reward display. The "c_"
        /// commands share a mini-program, send a test request, or set and clear the HTTP proxy.
        /// Missing or non-numeric fields make int.Parse or the array index throw.
        /// </summary>
        private void OnLevel2Stage(string[] values)
        {
            switch (values[0])
            {
                case "1":
                    var arg = new RewardPanelArg(1,false);
                    var type = int.Parse(values[1]);
                    var num = int.Parse(values[2]);
                    arg.AddReward(-1, type, num, "GM");
                    StageManager.getInstance()
                        .CurrentStage
                        .UIManager.ShowUI(624, arg, UICollection.EUIParentType.MainUITop);
                    break;
                case "c_sharewxminiprogram":
                    PluginUser.getInstance().ShareWXMiniProgram("测试标题", "测试描述", new byte[] { 123 }, DBCache.Inst.user.UserId);
                    break;
                case "c_sendhttps":
                    SingletonBase<NetSender>.Instance.ForTestSend("https://test-center.example/game");
                    break;

                case "c_1001":
                    var ipString = "http://" + values[1];
                    BestHTTP.HTTPManager.Proxy = new BestHTTP.HTTPProxy(new Uri(ipString), null, true);
                    break;
                case "c_1002":
                    BestHTTP.HTTPManager.Proxy = null;
                    break;
            }
        }

        private void OnGamePlayStage(string[] values)
        {
            switch (values[0])
            {

                case "3":
                    // "3,x,y,type" replaces the item in cell (x,y) with the special item of that
                    // type.
                    PopulateSelectedPreLevelItems(int.Parse(values[1]), int.Parse(values[2]), int.Parse(values[3]));
                    break;
                case "5":
                    // Visits every second column and row, so a 9-wide, 9-high board gets 25 cells.
                    // Each gets a random type 9, 10 or 11, because Random.Range with ints excludes
                    // the upper bound.
                    for (var i = 0; i < LevelManager.Instance.GetWdith(); i += 2)
                    {
                        for (var j= 0; j < LevelManager.Instance.GetFixedHeight(); j += 2)
                        {
                            PopulateSelectedPreLevelItems(i, j,UnityEngine.Random.Range(9,12));
                        }
                    }
                    break;
                case "6":
                    // "6" sets the remaining moves to 5 and fires the level-info event so the HUD
                    // redraws.
                    LevelManager.Instance.moveLeft =5;
                    GameEventManager.Instance.Fire(GameEvent.UPDATE_LEVEL_INFO, 0);
                    break;
            }
        }


        /// <summary>
        /// Swaps a cell's current item for a newly created special item of the given type. Empty or
        /// missing cells are skipped.
        /// </summary>
        private void PopulateSelectedPreLevelItems(int x, int y,int type)
        {
            var cell = LevelManager.Instance.cells[x][y];
            if (cell == null || cell.curItem == null)
            {
                return;
            }

            var itemtype = (ItemType)(type);
            var mt = cell.curItem.GetMatchType();
            if (mt == MatchType.None)
            {
                // Items without a colour get a random one from Yellow through Orange; the +1 is
                // needed because the int overload excludes the upper bound.
                mt =(MatchType) UnityEngine.Random.Range((int)MatchType.Yellow, (int)(MatchType.Orange + 1));
            }
            var item = LevelManager.Instance.CreateSpecialItem(itemtype, mt, cell, TileId.None);
            var temp = cell.curItem;
            // The new item is placed before the old one is destroyed, so the cell never points at
            // a destroyed item.
            cell.SetItem(item);
            if (temp != null)
            {
                temp.Destory(false);
            }
            item.SetCell(cell);
            LevelEntityManager.Instance.CheckShadow(item);
            // Afterwards the level is forced back to the running state.
            LevelManager.Instance.SetState(Level_State.RUNNING);

        }

    }
}
