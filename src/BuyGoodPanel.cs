/*
 * Popup for buying one item type, passed as the OnShow parameter, either with its configured
 * currency or by watching an ad. OnShow loads the item's ConfItem row, fills icon, price and
 * description via Refresh, and logs the panel opening. The buy button checks the balance, grants
 * one item, deducts the cost and broadcasts UI events before closing. The ad button starts an ad
 * whose type comes from PackagedParam lists; the completion event requests the reward, and the
 * item-added event grants one item, broadcasts and closes.
 */
using POthers;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 购买物品的面板,这里面写了非常具体的业务逻辑处理
    /// </summary>
    public class BuyGoodPanel : BaseUIPanel
    {
        /// <summary>
        /// Set on each OnShow; every handler reads these.
        /// </summary>
        private ConfItem itemConfig;
        private EItemType itemType;

        private Image closedBtn;
        private Image itemIcon;
        private Text itemDes;
        private Image buyBtn;
        private Image buyCostIcon;
        private Text buyCostCount;

        private Image adPlayBtn;
        private Image adCamera;
        private Image adCountBg;
        private Text adCountDes;
        const string adPlayBtnName = "base_btn_lv01";
        const string adPlayBtnGrayName = "base_btn_hui01";
        const string adCameraName = "yiyuan_icon_cx";
        const string adCameraGrayName = "yiyuan_icon_hs";

        /// <summary>
        /// Ad type started by the last ad button click, used to ignore completion events meant for
        /// other ads.
        /// </summary>
        EADType adType;
        /// <summary>
        /// Sub-type sent with the panel open and close operation logs.
        /// </summary>
        private int operateSubType = 0;
        protected override void OnInit()
        {
            base.OnInit();
            closedBtn = GetUIComponentByPath<Image>("bg/closedBtn");
            itemIcon = GetUIComponentByPath<Image>("bgMiddle/icon");//底下信息
            itemDes = GetUIComponentByPath<Text>("des");//底下信息
            buyBtn = GetUIComponentByPath<Image>("buyBtn");//底下信息
            buyCostIcon = GetUIComponentByPath<Image>("buyBtn/icon");//底下信息
            buyCostCount = GetUIComponentByPath<Text>("buyBtn/icon/value");//底下信息

            adPlayBtn = GetUIComponentByPath<Image>("adPlayBtn");
            adCamera = GetUIComponentByPath<Image>("adPlayBtn/Coin");
            adCountBg = GetUIComponentByPath<Image>("adPlayBtn/countBg");
            adCountDes = GetUIComponentByPath<Text>("adPlayBtn/countBg/Text");

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(buyBtn.gameObject, OnBuyBtnClicked);
            EventTriggerListener.BindClicked(adPlayBtn.gameObject, OnADPlayBtnClicked);

            // Registered once here and removed only in OnDestroy, not per show or hide.
            Singleton.Instance.AddClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleteEvent);
            Singleton.Instance.AddClientHandler(UIEventDefine.ADAddItemSucess, OnADAddItemSucessEvent);
            Singleton.Instance.AddClientHandler(UIEventDefine.ADAddItemInfoSucess, OnADAddItemInfoSucess);
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow(param);
            // The parameter must be a boxed EItemType; its int value is the ConfItem id looked up
            // next.
            itemType = (EItemType)param;
            itemConfig = ConfItem.Get((int)itemType);
            // A missing row stops before Refresh and before the open log, leaving the previous
            // item's display.
            if (itemConfig == null) {
                Logger.LogError("没有从ConfItem表中找到该类型的物品 : " + itemType.ToString());
                return;
            }
            Refresh();
            //界面打开
            
            switch (itemType) {
                case EItemType.Rocket:
                    operateSubType = 3;
                    break;
                case EItemType.Bomb:
                    operateSubType = 4;
                    break;
                case EItemType.DiscoBall:
                    operateSubType = 5;
                    break;
                case EItemType.BeforePlayThreeStep:
                    operateSubType = 6;
                    break;
                case EItemType.Hammer:
                    operateSubType = 7;
                    break;
                case EItemType.Anvil:
                    operateSubType = 8;
                    break;
                case EItemType.BoxingGlove:
                    operateSubType = 9;
                    break;
                case EItemType.Dice:
                    operateSubType = 10;
                    break;
                default:
                    break;
            }
            // Types not listed in the switch leave operateSubType at its previous value, which is
            // 0 before any listed type is shown. The same value is logged with 2 in OnHide.
            SDKLogUtil.getInstance().LogUserOperate("panel", operateSubType, "1");
        }

        private void Refresh()
        {
            buyCostCount.text = itemConfig.cost.ToString();
            // costWay is read as an item type; only Coins and FakeDiamond get their own icon, and
            // any other cost type keeps the sprite already shown.
            EItemType costItemType = (EItemType)itemConfig.costWay;
            int costItemCount = Bag.Inst.GetItemCount(costItemType);
            switch (costItemType) {
                case EItemType.Coins:
                    UITool.ChangeImage(buyCostIcon, "icon_gold_small");
                    break;
                case EItemType.FakeDiamond:
                    UITool.ChangeImage(buyCostIcon, "icon_diamond_small");
                    break;
            }
            UITool.ChangeImage(itemIcon, itemConfig.minIcon);
            ConfLanguage languageConfig = ConfLanguage.Get(itemConfig.describe);

            // Without a language row, neither the description nor the ad button is refreshed.
            if (languageConfig == null) {
                Logger.LogError("languageConfig为null");
                return;
            }
            itemDes.text = languageConfig.desStr;
            RefreshADBtn();
        }

        private void RefreshADBtn()
        {
            int leftCount = ADAddItemManager.Instance.GetADItemLeftCount(itemType);
            // With uses left, the button is bright and shows the count. At 0 or below it is
            // greyed, the count is hidden, and raycastTarget is off so it no longer takes clicks.
            if (leftCount > 0) {
                UITool.ChangeImage(adPlayBtn, adPlayBtnName);
                UITool.ChangeImage(adCamera, adCameraName);
                adCountBg.gameObject.SetActive(true);
                adCountDes.text = leftCount.ToString();
                adPlayBtn.raycastTarget = true;
            }
            else {
                UITool.ChangeImage(adPlayBtn, adPlayBtnGrayName);
                UITool.ChangeImage(adCamera, adCameraGrayName);
                adCountBg.gameObject.SetActive(false);
                adPlayBtn.raycastTarget = false;
            }
        }
        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId);
        }

        private void OnBuyBtnClicked(GameObject go)
        {
            int needCost = itemConfig.cost;
            EItemType costType = (EItemType)itemConfig.costWay;
            int curItemCount = Bag.Inst.GetItemCount(costType);
            // Only Coins and FakeDiamond are balance-checked; e.g. a cost of 50 coins with 40 held
            // shows a tip and returns. Other currencies are deducted without a check.
            if (costType == EItemType.Coins) {
                if (curItemCount < needCost) {
                    SimpleTipPanel.Show(PackagedErrorCode.COIN_NO_ENOUGH_toString());
                    return;
                }
            }
            else if (costType == EItemType.FakeDiamond) {
                if (curItemCount < needCost) {
                    SimpleTipPanel.Show("钻石不足，无法购买");
                    return;
                }
            }
            // The grant and the deduction are tagged with the same string, built from the item
            // type name.
            string str = "购买_" + itemType.ToString();
            RealBagUtil.SaveItemNoId(itemType, itemConfig.id, 1, str);
            DBGameLogManager.Instance.AddBuyItemLog(itemConfig.id, 1);
            Bag.Inst.ReduceItemCount(costType, needCost, str);
            PlaySound();
            // Events go out after the bag has changed, so listeners read the new counts.
            TriggerEvent(costType);
            SimpleTipPanel.Show("购买成功");
            mUIManager.HideUI(mUIId);
        }

        private void TriggerEvent(EItemType costType)
        {
            // Which refresh events fire depends on the current stage; PurchaseProps fires in every
            // stage.
            if (StageManager.getInstance().CurrentStage.stageId == StageManager.LEVEL2_STAGE) {
                if (costType == EItemType.Coins) {
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateCoin);
                }
                else {
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateDiamond, false);
                }
                Singleton.Instance.TriggerHandler(UIEventDefine.BodyStrengthRefresh);
            }
            else if (StageManager.getInstance().CurrentStage.stageId == StageManager.GAMEPLAY) {
                Singleton.Instance.TriggerHandler(UIEventDefine.BodyStrengthRefresh);
                Singleton.Instance.TriggerHandler(UIEventDefine.PurchasePropsInGame, itemType);
                // The prop count change is fired only for items with a non-zero index from
                // PropManager.
                if (PropManager.GetItemIndex(itemType) != 0) {
                    GameEventManager.Instance.Fire(GameEvent.ITEM_PROP_COUNT_CHANGED, PropManager.GetItemIndex(itemType));
                }
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.PurchaseProps, itemType);

        }

        private void PlaySound()
        {
            //播放购买道具音效:锤子、铲子、拳套、火箭、炸弹、直线消除、格式化、骰子							
            switch (itemType) {
                // The seven listed prop types share one purchase sound, the three life bottles
                // share another, and every other type plays nothing.
                case EItemType.Hammer:
                case EItemType.Anvil:
                case EItemType.BoxingGlove:
                case EItemType.Rocket:
                case EItemType.Bomb:
                case EItemType.DiscoBall:
                case EItemType.Dice:

                    SoundManager.Instance.Play(SoundType.Play_BuyProp, PlayMode.PlayOneShot);
                    break;
                case EItemType.LowLifeBottle://购买体力的音效：咕咚咕咚咕咚咕咚
                case EItemType.MidLifeBottle:
                case EItemType.HighLifeBottle:
                    SoundManager.Instance.Play(SoundType.Main_BuyLife_fly, PlayMode.PlayOneShot);
                    break;
            }
        }
        protected override void OnHide()
        {
            SDKLogUtil.getInstance().LogUserOperate("panel", operateSubType, "2");
            base.OnHide();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleteEvent);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.ADAddItemSucess, OnADAddItemSucessEvent);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.ADAddItemInfoSucess, OnADAddItemInfoSucess);
        }

        private void OnADPlayBtnClicked(GameObject go)
        {

            if (!NetworkState.IsNetReachable()) {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return;
            }
            // adType is stored before the ad starts so OnADCompleteEvent can match its completion.
            // The log with 0 marks the start, followed by 1 on completion and 2 once the item is
            // added.
            adType = GetEADTypeByItemType();
            SDKUtil.ShowAD(adType);
            SDKLogUtil.getInstance().LogAdvertisement(((int)adType).ToString(), SDKConst.AD_NORMAL, "0", SDKConst.AD_VIDEO_TYPE_SHOPITEM, ((int)itemType).ToString());

        }
        private EADType GetEADTypeByItemType()
        {

            // Each match is a number, a colon and digits; group 2 is the one- or two-digit number
            // before the colon, which is compared with the item type's int value. E.g. in a
            // hypothetical list 12:3,7:1 the candidates are 12 and 7.
            Regex re = new Regex(@"(([0-9]{1,2}):([0-9]){1,2})");
            MatchCollection matches = re.Matches(PackagedParam.AD_ITEM_GAMEBEFORE());
            int itemTypeInt = (int)itemType;
            foreach (Match match in matches) {
                int adItemType = int.Parse(match.Groups[2].Value);
                if (itemTypeInt == adItemType) {
                    // The before-game list is checked first, so an item in both lists gets
                    // GameBeforeAditem; an item in neither gets UnknowType.
                    return EADType.GameBeforeAditem;
                }
            }
            MatchCollection matches1 = re.Matches(PackagedParam.AD_ITEM_GAMEMIDDLE());
            foreach (Match match in matches1) {
                int adItemType = int.Parse(match.Groups[2].Value);
                if (itemTypeInt == adItemType) {
                    return EADType.GameMidAditem;
                }
            }
            return EADType.UnknowType;
        }


        void OnADCompleteEvent(EADType type)
        {
            // Completions of any other ad type are ignored. GameBeforeAditem requests the reward
            // with 0, and anything else with 1.
            if (type == adType) {
                ADAddItemManager.Instance.RequestADItemReward(itemType, type == EADType.GameBeforeAditem ? 0 : 1);
                SDKLogUtil.getInstance().LogAdvertisement(((int)adType).ToString(), SDKConst.AD_NORMAL, "1", SDKConst.AD_VIDEO_TYPE_SHOPITEM, ((int)itemType).ToString());
            }
        }

        void OnADAddItemSucessEvent()
        {
            // Grants one item at no cost, so unlike a purchase no coin or diamond update is fired.
            RealBagUtil.SaveItemNoId(itemType, itemConfig.id, 1, "AdAddItem");
            if (StageManager.getInstance().CurrentStage.stageId == StageManager.GAMEPLAY) {
                Singleton.Instance.TriggerHandler(UIEventDefine.PurchasePropsInGame, itemType);
                if (PropManager.GetItemIndex(itemType) != 0) {
                    GameEventManager.Instance.Fire(GameEvent.ITEM_PROP_COUNT_CHANGED, PropManager.GetItemIndex(itemType));
                }
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.PurchaseProps, itemType);
            SimpleTipPanel.Show("观看成功");
            // Refresh still runs after hiding, updating the ad count shown on the panel.
            mUIManager.HideUI(mUIId);
            Refresh();
            SDKLogUtil.getInstance().LogAdvertisement(((int)adType).ToString(), SDKConst.AD_NORMAL, "2", SDKConst.AD_VIDEO_TYPE_SHOPITEM, ((int)itemType).ToString());
        }
        public void OnADAddItemInfoSucess()
        {
            // Redraws the whole panel, ad button included.
            Refresh();
        }
    }
}
