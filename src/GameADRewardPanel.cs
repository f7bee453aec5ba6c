/*
 * Ad reward button inside a level. OnInit reads the reward table once, binds the button,
 * subscribes to the ad-success event and loads the item prefab. Refresh rebuilds one
 * GameADRewardItem per reward entry. Pressing the button plays an ad only while the level is
 * running and the network check passes. The success handler then adds each reward to the level's
 * prepared items and logs the ad stages.
 */
using DG.Tweening;
using POthers;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace IxroLia
{
    public class GameADRewardPanel : UIComponent.GameUIComponent
    {
        private Image playBtn;
        private Text des;
        private RectTransform realContent;
        private Vector3 realContentPos;
        private GameObject prefab;
        private List<GameADRewardItem> prefabList = new List<GameADRewardItem>();

        private Dictionary<int, int> rewardsDic = new Dictionary<int, int>();


        protected override void OnInit()
        {
            base.OnInit();
            // The reward table is read once here, so later changes in LevelManager show up only if
            // it returns the same dictionary object.
            rewardsDic = LevelManager.Instance.GetAdPlayRewardDic();
            playBtn = GetUIComponentByPath<Image>("playBtn");
            EventTriggerListener.BindClicked(playBtn.gameObject, OnPlayBtnClicked);
            Singleton.Instance.AddClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleted);
            des = GetUIComponentByPath<Text>("playBtn/Text");
            des.text= PackagedLanguage.AD_FreeGet_toString();
            realContent = GetUIComponentByPath<RectTransform>("playBtn/ScrollView/Viewport/Content");

            prefab = AssetBundleManager.GetInstance().LoadAsset("GameADRewardItem.prefab") as GameObject;

        }

        public void Refresh()
        {

            // Previous items are destroyed first, so repeated calls do not stack duplicate cells.
            for (int i = 0; i < prefabList.Count; i++)
            {
                GameObject.Destroy( prefabList[i].gameObject);

            }
            prefabList.Clear();

            foreach (var item in rewardsDic)
            {
                var go =UITool.CreateAndSetParent(prefab,realContent);
                var gameADRewardItem=Make<GameADRewardItem>(go);
                gameADRewardItem.Refresh(item.Key,item.Value);
                prefabList.Add(gameADRewardItem);
            }
        }

        private void OnPlayBtnClicked(GameObject go)
        {
            // Presses outside the running state or without network do nothing.
            if (!LevelManager.Instance.OnlyInRunningState())
            {
                return;
            }
            if(!ADManager.Instance.CheckNet())
            {
                return;
            }
           SDKUtil.ShowAD(EADType.GameAdreward);
             // Ad log stage "0" marks the request; "1" and "2" follow when the reward is granted.
             SDKLogUtil.getInstance().LogAdvertisement(((int)EADType.GameAdreward).ToString(), "","0" , "");
        }



        private void OnADCompleted(EADType index)
        {
            Logger.Log("广告播放完成，发放奖励");
            // The handler receives every ad-success event, so rewards are granted only for this
            // panel's ad type.
            if (index == EADType.GameAdreward)
            {

                SDKLogUtil.getInstance().LogAdvertisement(((int)EADType.GameAdreward).ToString(), "","1" , "");


                foreach (var item in rewardsDic)
                {
                    // Each entry adds its key as a prepared item Value times: {5:2, 7:1} adds item
                    // 5 twice and item 7 once.
                    for (int i = 0; i < item.Value; i++)
                    {
                        var id = (EItemType)item.Key;
                        LevelManager.Instance.AddPrepareItem(id);
                    }

                }
                // 设置关卡状态为投掷状态
                LevelManager.Instance.SetState(Level_State.THROW);
                GameEventManager.Instance.Fire(GameEvent.UPDATE_ADBUBBLE_STATUS, 1);
                string str = "";
                // Builds the log detail as "(key,value)  " per entry; for the example above that
                // is "(5,2)  (7,1)  ".
                foreach (var item in rewardsDic)
                {
                    str += "(";
                    str += item.Key.ToString();
                    str += ",";
                    str += item.Value.ToString();
                    str += ")  ";
                }

            SDKLogUtil.getInstance().LogAdvertisement(((int)EADType.GameAdreward).ToString(), "","2" , str);
            }

        }
    }
}
