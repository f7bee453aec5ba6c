/*
 * Popup for the month card that shows its benefit texts, reward icons, price and discount, and one
 * action button chosen from the card state. RefreshData pulls MonthCardActData and the shop's
 * month card entry, marks the panel as opened, then redraws buttons, rewards and numbers in that
 * order. Buying goes through the shop, whose success event reloads the activity data and closes
 * the panel. Claiming sends its own request and shows the reward panel. The info reply and day
 * changes seen in OnFrameUpdate both lead back to RefreshData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace IxroLia
{
    public class MonthCardPanel : BaseUIPanel
    {
        private ShopYueKaData yueKaData;
        private int diamonCount;
        private MonthCardActData actData;
        /// <summary>
        /// Server time of the last refresh; OnFrameUpdate refreshes again once a day boundary has
        /// passed since this time.
        /// </summary>
        private long updateLastGetTime;

        private Image closeBtn;
        List<Text> des;
        string[] rewards;
        Transform items;
        List<Transform> numList;
        private List<Image> btns;
        private Transform disPriceNum;
        private Transform priceNum;
        private Text price;
        private Text costTxt;
        HorizontalLayoutGroup costTextParent;

        private string numType1 = "number_c_0";
        private string numType2 = "number_l_0";
        private string numType3 = "number_g_0";

        /// <summary>
        /// RefreshReward's loop bound uses &lt;=, so up to four reward entries, indices 0 to 3, are
        /// filled.
        /// </summary>
        private int maxItemCount = 3;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout()
        {
            numList = new List<Transform>();
            des = new List<Text>();
            btns = new List<Image>();
            closeBtn = GetUIComponentByPath<Image>("bg/closedBtn");
            // des holds eleven labels: indices 0 to 8 are three groups of three, 9 is a fixed
            // line, and 10 is the remaining-days line set in RefreshBtnData.
            des.Add(GetUIComponentByPath<Text>("des/des1/des1"));
            des.Add(GetUIComponentByPath<Text>("des/des1/des2"));
            des.Add(GetUIComponentByPath<Text>("des/des1/des3"));
            des.Add(GetUIComponentByPath<Text>("des/des2/des1"));
            des.Add(GetUIComponentByPath<Text>("des/des2/des2"));
            des.Add(GetUIComponentByPath<Text>("des/des2/des3"));
            des.Add(GetUIComponentByPath<Text>("des/des3/des1"));
            des.Add(GetUIComponentByPath<Text>("des/des3/des2"));
            des.Add(GetUIComponentByPath<Text>("des/des3/des3"));
            des.Add(GetUIComponentByPath<Text>("des4"));
            des.Add(GetUIComponentByPath<Text>("des5"));
            items = GetUIComponentByPath<Transform>("Reward/Items");
            numList.Add(GetUIComponentByPath<Transform>("des/des1/num0"));
            numList.Add(GetUIComponentByPath<Transform>("des/des1/num1"));
            numList.Add(GetUIComponentByPath<Transform>("des/des2/num2"));
            numList.Add(GetUIComponentByPath<Transform>("des/des2/num3"));
            numList.Add(GetUIComponentByPath<Transform>("des/des3/num4"));
            numList.Add(GetUIComponentByPath<Transform>("des/des3/num5"));
            // Button order matters, because ShowBtn indexes the list as 0 discount buy, 1 buy, 2
            // claim and 3 already claimed.
            btns.Add(GetUIComponentByPath<Image>("btns/discountBuyBtn"));
            btns.Add(GetUIComponentByPath<Image>("btns/buyBtn"));
            btns.Add(GetUIComponentByPath<Image>("btns/receiveBtn"));
            btns.Add(GetUIComponentByPath<Image>("btns/hasReceiveBtn"));

            disPriceNum = GetUIComponentByPath<Transform>("btns/discountBuyBtn/price/num");
            priceNum = GetUIComponentByPath<Transform>("btns/buyBtn/price/num");
            price = GetUIComponentByPath<Text>("btns/discountBuyBtn/Text");
            costTxt = GetUIComponentByPath<Text>("btns/discountBuyBtn/discount/dis/Text");
            costTextParent = GetUIComponentByPath<HorizontalLayoutGroup>("btns/discountBuyBtn/discount/dis");

      

        }

        protected override void OnShow(object param = null)
        {
            // Each of the first three language strings must split on '&' into at least three
            // parts, one for each label in its group.
            string[] values = PackagedLanguage.MonthCardDes_1_toString().Split('&');
            des[0].text = values[0];
            des[1].text = values[1];
            des[2].text = values[2];
            values = PackagedLanguage.MonthCardDes_2_toString().Split('&');
            des[3].text = values[0];
            des[4].text = values[1];
            des[5].text = values[2];
            values = PackagedLanguage.MonthCardDes_3_toString().Split('&');
            des[6].text = values[0];
            des[7].text = values[1];
            des[8].text = values[2];
            des[9].text = PackagedLanguage.MonthCardDes_4_toString();
            RefreshData();
        }

        protected void RegistUIEvent()
        {

            EventTriggerListener.BindClicked(closeBtn.gameObject, OnClose);
            EventTriggerListener.BindClicked(btns[0].gameObject, DiscountBuyBtnClick);
            EventTriggerListener.BindClicked(btns[1].gameObject, BuyBtnClick);
            EventTriggerListener.BindClicked(btns[2].gameObject, ReceiveBtnClick);
            // Both handlers are removed again in OnDestroy.
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshMonthCardBtn, RefreshData);
            Singleton.Instance.AddClientHandler<int>(UIEventDefine.RefreshShopItem, BuyShopSuccess);
        }


        private void DiscountBuyBtnClick(GameObject go)
        {
            yueKaData = SingletonBase<ShopService>.Instance.yueKaData;
            // Both buy buttons pay for the same shop entry; they differ only in which card state
            // shows them.
            SingletonBase<ShopService>.Instance.PreparePay(yueKaData.tt);
        }
        private void BuyBtnClick(GameObject go)
        {
            yueKaData = SingletonBase<ShopService>.Instance.yueKaData;
            SingletonBase<ShopService>.Instance.PreparePay(yueKaData.tt);
        }

        private void ReceiveBtnClick(GameObject go)
        {
            Active_MonthCardGet_Request  request = new Active_MonthCardGet_Request(ReceiveData);
            PShop.CTS_YUEKA_GET_MSG data = (PShop.CTS_YUEKA_GET_MSG)request.baseMessage.MessageData;
            data.NoUse = 1;
            MsgSender.Instance.Send(request, false);
        }

        private void ReceiveData(PShop.STC_YUEKA_GET_MSG msg, BackReason reason)
        {
            // A transport failure shows a tip and closes the panel, while a server error code only
            // shows its tip and leaves the panel open.
            if(reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                OnClose(mRoot);
                return;
            }
            if (msg.Result != 0)
            {
                UITool.ShowErrorTip(msg.Result);
                return;
            }
            // Storing the new claim time recomputes the claim flag before the panel is redrawn.
            actData.SetLastGetTime(msg.LastGetTime/1000);
            string title = "月卡";
            OnClose(mRoot);
            OpenRewardPanel.ShowOpenRewardPanel(msg.Award, title);
            RefreshData();
        }

        private void RefreshData()
        {
            actData = ActData.Get<MonthCardActData>();
            yueKaData = SingletonBase<ShopService>.Instance.yueKaData;

            // Once the player has had a card, the purchase count is raised to at least 1 before
            // SelectTT, so the selection never sees zero.
            if (actData.yueKaEndTime != 0)
            {
                if(yueKaData.boughtTimes ==0 )
                {
                    yueKaData.boughtTimes = 1;
                }
                yueKaData.SelectTT();
            }
            updateLastGetTime = TimeUtil.GetSyncEndServerTime();
            // Marking the panel as opened turns HasReward off for players without an active card.
            actData.SetLIsOpenPanel(true);
          
            // RefreshReward must run before RefreshNumData, because it sets diamonCount from the
            // reward with id 10.
            RefreshBtnData();
            RefreshReward();
            RefreshNumData();
        }

        private void RefreshReward()
        {
            // The config is a comma list of id:count pairs. For example, "10:300,38:30" shows 300
            // and stores it in diamonCount, then shows 30 with the minutes suffix for id 38.
            rewards = PackagedParam.YUE_KA_AWARD().Split(',');
            for (int i = 0; i < rewards.Length && i <= maxItemCount; i++)
            {
                string[] item = rewards[i].Split(':');
                items.GetChild(i).Find("count").GetComponent<Text>().text = item[1];
                ConfItem conItme = ConfItem.Get(int.Parse(item[0]));
                UITool.ChangeImage(items.GetChild(i).Find("icon").GetComponent<Image>(), conItme.minIcon);
                items.GetChild(i).Find("limit").gameObject.SetActive(!(conItme.timeIcon == string.Empty));
                if (int.Parse(item[0]) == 10)
                {
                    diamonCount = int.Parse(item[1]);
                }
                if(int.Parse(item[0])==38)
                {
                    items.GetChild(i).Find("count").GetComponent<Text>().text = items.GetChild(i).Find("count").GetComponent<Text>().text + "分钟";
                }
            }
        }

        private void RefreshNumData()
        {
            int bigMagic = 0;
            int moneyCount = 0;
            if (yueKaData == null)
                return;
            // Counts for ids 10 and 38 come from the shop entry's parallel ItemIds and ItemCounts
            // lists; an id that is absent leaves its count at 0.
            for (int i = 0; i < yueKaData.tt.ItemIds.Count; i++)
            {
                if (yueKaData.tt.ItemIds[i] == 10)
                {
                    moneyCount = yueKaData.tt.ItemCounts[i];
                }
                else if (yueKaData.tt.ItemIds[i] == 38)
                {
                    bigMagic = yueKaData.tt.ItemCounts[i];
                }
            }
            UITool.ChangeNum(numList[0], moneyCount.ToString(), numType2);
            UITool.ChangeNum(numList[1], bigMagic.ToString(), numType1);
            UITool.ChangeNum(numList[2], diamonCount.ToString(), numType2);
            // Example: diamonCount 100, YUE_KA_TIME 30 and moneyCount 300 give 100 * 30 + 300 =
            // 3300.
            int totalde = diamonCount * PackagedParam.YUE_KA_TIME() + moneyCount;
            UITool.ChangeNum(numList[3], totalde.ToString(), numType2);
            // The mail cost config must hold at least two comma-separated parts.
            string[] valies = PackagedParam.YUE_KA_MAIL_COST().Split(',');
            UITool.ChangeNum(numList[4], valies[0], numType1);
            UITool.ChangeNum(numList[5], valies[1], numType2);

            // Prices are divided by 100 for display, so 3000 shows as 30.
            UITool.ChangeNum(disPriceNum,(1.0f * yueKaData.tt.Price / 100).ToString(), numType3);
            UITool.ChangeNum(priceNum,(1.0f * yueKaData.tt.Price / 100).ToString(), numType3);
            price.text = (1.0f * yueKaData.tt.OriginallPrice / 100).ToString()+"元";
            // Discount is divided by 10, so 80 shows as 8; a zero discount shows 10.
            if (yueKaData.tt.Discount ==0)
            {
                costTxt.text = "10";
            }
            else
            {
                costTxt.text = (1.0f * yueKaData.tt.Discount / 10).ToString();
            }
            // The layout group is laid out again so the width of the new discount text takes
            // effect.
            costTextParent.SetLayoutVertical();
            costTextParent.SetLayoutHorizontal();
        }

        private void RefreshBtnData()
        {
            long curTime = TimeUtil.GetSyncEndServerTime();

            // Button choice: no end time shows discount buy, and an ended card shows buy. An
            // active card shows claim when IsCrossDay holds for the last claim time, and the
            // claimed button otherwise.
            if (actData.yueKaEndTime == 0)
            {
                des[10].gameObject.SetActive(false);
                ShowBtn(0);
            }
            else if (curTime >= actData.yueKaEndTime)
            {
                des[10].gameObject.SetActive(false);
                ShowBtn(1);
            }
            else {
                if (curTime < actData.yueKaEndTime && TimeUtil.IsCrossDay(actData.lastGetTime))
                {
                    des[10].gameObject.SetActive(true);
                    // The remaining-days value passed to the format is FormatRemainTimeDay's
                    // result plus 1.
                    des[10].text = string.Format(PackagedLanguage.MonthCardDes_5_toString(), UITool.FormatRemainTimeDay(actData.yueKaEndTime - curTime) + 1f);
                    ShowBtn(2);
                }
                else
                {
                    des[10].gameObject.SetActive(true);
                    des[10].text = string.Format(PackagedLanguage.MonthCardDes_5_toString(), UITool.FormatRemainTimeDay(actData.yueKaEndTime - curTime) + 1f);
                    ShowBtn(3);
                }
            }
        }

        private void ShowBtn(int type)
        {
            foreach (Image btn in btns)
            {
                btn.gameObject.SetActive(false);
            }
            // All buttons are hidden first, so exactly one stays visible.
            btns[type].gameObject.SetActive(true);
        }

        private void BuyShopSuccess(int id)
        {
            // yueKaData is the entry set by RefreshData or by a buy click.
            if(id == yueKaData.tt.Id)
            {
                MsgSender.Instance.Send(actData.LoadData());
                OnClose(mRoot);
            }
        }

        protected override void OnDestroy()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshMonthCardBtn, RefreshData);
            Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.RefreshShopItem, BuyShopSuccess);
            base.OnDestroy();
        }

        private void OnClose(GameObject go)
        {
            // 702 is the same panel id that the month card button opens.
            mUIManager.HideUI(702, UICollection.EUIParentType.UICanvas);
        }

        public override void OnFrameUpdate(float delta)
        {
            // RefreshData resets updateLastGetTime, so this fires once per day change rather than
            // every frame.
            if (TimeUtil.IsCrossDay(updateLastGetTime))
            {
                RefreshData();
            }
        }
        
        protected override void OnHide()
        {
            base.OnHide();
        }
    }
}
