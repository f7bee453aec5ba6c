/*
 * Popup that lists the ad hub rewards in a grid and shows either a play button or a gray one with
 * a cooldown timer. It also runs the flow of watching an ad and then claiming its reward. It reads
 * the shared ADHubActData, refreshes on show and on the RefreshADHubPanel event, and reuses pooled
 * item views. Play checks the network first. When the current gear gives lives it goes through
 * ADManager.CheckLife with ShowAD as the confirm action; otherwise it calls ShowAD directly. The
 * ad-completed event sends a claim for curGear, and the reply updates the shared data and redraws.
 * Handlers are added in OnInit and removed in OnDestroy.
 */
using System.Collections.Generic;
using POthers;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ADHubPanel : BaseUIPanel
    {
        //UI
        private Image closedBtn;
        private Image playBtn;
        private Image playBtnGray;
        private Text cdTime;
        private RectTransform realContent;
        private GameObject prefab;

        //data
        private List<ADRewardItem> prefabPool = new List<ADRewardItem>();
        private int prefabHeight = 125; //预设高度
        private ADHubActData cacheADHubData;
        /// <summary>
        /// Time.time at which the next countdown update runs. It starts at 0, so the first frame
        /// updates.
        /// </summary>
        private float timeInterval;

        protected override void OnInit()
        {
            closedBtn = GetUIComponentByPath<Image>("closedBtn");
            playBtn = GetUIComponentByPath<Image>("bg/play/playBtn/playBtn");
            playBtnGray = GetUIComponentByPath<Image>("bg/playBtnGray");
            cdTime = GetUIComponentByPath<Text>("bg/cdTime");
            realContent = GetUIComponentByPath<RectTransform>("bg2/ScrollView/Viewport/Content");
            prefab = AssetBundleManager.GetInstance().LoadAsset("ADRewardItem.prefab") as GameObject;
            cacheADHubData = ActivityManager.Instance.GetData<ADHubActData>();

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(playBtn.gameObject, OnPlayBtnClicked);
            EventTriggerListener.BindClicked(playBtnGray.gameObject, OnPlayBtnGrayClicked);
            
            Singleton.Instance.AddClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleteEvent);
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshADHubPanel, Refresh);
        }

        protected override void OnShow(object param = null)
        {
            Refresh();
        }

        private void Refresh()
        {
            RefreshReward();
            RefreshPlayBtn();

        }

        private void RefreshReward()
        {
            List<ADRewardData> datas = cacheADHubData.rewardList;
            // With enough pooled views, the first datas.Count are refreshed and the rest hidden.
            // Otherwise every pooled view is reused and new ones are created for the remaining
            // data.
            if (prefabPool.Count >= datas.Count)
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    prefabPool[i].gameObject.SetActive(true);
                    prefabPool[i].Refresh(datas[i]);
                }
                for (int i = datas.Count ; i < prefabPool.Count; i++)
                {
                    prefabPool[i].gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < prefabPool.Count; i++)
                {
                    prefabPool[i].gameObject.SetActive(true);
                    prefabPool[i].Refresh(datas[i]);
                }

                for (int i = prefabPool.Count; i < datas.Count; i++)
                {
                    GameObject go = UITool.CreateAndSetParent(prefab, realContent);
                    ADRewardItem item = Make<ADRewardItem>(go);
                    item.Refresh(datas[i]);
                    prefabPool.Add(item);
                }
            }
            
            // Content height counts rows of four, rounded up. Example: 9 items give 2 full rows
            // plus 1 left over, so 3 rows and 375 pixels, with the width fixed at 600.
            int h = (datas.Count) % 4;
            int sizeY = (datas.Count) / 4;
            int realCount = (h == 0) ? sizeY : (sizeY + 1);
            realContent.sizeDelta = new Vector2(600, this.prefabHeight * realCount);
        }

        private void RefreshPlayBtn()
        {
            bool isCooling = cacheADHubData.LeftCDTime() > 0;
            bool isPlayMax = cacheADHubData.IsPlayMax();
            // The grandparent of the play button is what gets toggled. The play and gray buttons
            // are never visible together, and the countdown shows only while cooling with gears
            // left.
            playBtn.transform.parent.parent.gameObject.SetActive(!isCooling && !isPlayMax);
            playBtnGray.gameObject.SetActive(isCooling || isPlayMax);
            cdTime.gameObject.SetActive(isCooling && !isPlayMax);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADCompleteEvent);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshADHubPanel, Refresh);
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        public void OnPlayBtnClicked(GameObject go)
        {
            if (!ADManager.Instance.CheckNet())
            {
                return;
            }

            if (cacheADHubData.CurGearRewardContainLife())
            {
                // ShowAD is passed as the confirm callback of the box that CheckLife shows when
                // lives are full.
                ADManager.Instance.CheckLife( ShowAD, null);
                return;
            }

            ShowAD();
        }

        private void ShowAD()
        {
            // The cooldown is tested here as well, so the CheckLife confirm path is covered too.
            if (cacheADHubData.LeftCDTime() > 0)
            {
                SimpleTipPanel.Show(PackagedLanguage.AD_Hub_CD_Tip_toString());
                return;
            }
            
            SDKUtil.ShowAD(EADType.Adhub);
            SDKLogUtil.getInstance().LogAdvertisement("4","","0","","");
        }
        
        private void OnADCompleteEvent(EADType index)
        {
            if (index == EADType.Adhub)
            {
                SDKLogUtil.getInstance().LogAdvertisement("4","","1","","");
                if (!NetworkState.IsNetReachable())
                {
                    SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                    return;
                }
                
                ADRewardGetRequest request = new ADRewardGetRequest(OnADRewardGetResponse);
                POthers.CTS_Ad_Reward_MSG reqMsg = (CTS_Ad_Reward_MSG) request.baseMessage.MessageData;
                // Claims the gear that is current when the ad finishes.
                reqMsg.Idx = cacheADHubData.curGear;
                MsgSender.Instance.Send(request);
            }
        }

        private void OnADRewardGetResponse(POthers.STC_Ad_Reward_MSG msg)
        {
            if (msg == null || msg.ErrorCode != 0)
            {
                return;
            }
            string str = "ADHub";
            OpenRewardPanel.ShowOpenRewardPanel(msg.Reward, str);
            // The shared data is replaced from the reply, so the next gear and the cooldown show
            // without another UI request.
            cacheADHubData.UpdateRewardList(msg.Data, msg.Cd,msg.Lasttimeoftoday);
            Refresh();

            string rewardStr = "";
            foreach (PDef.DItem dItem in msg.Reward)
            {
                rewardStr += "(";
                rewardStr += dItem.Pid.ToString();
                rewardStr += ",";
                rewardStr += dItem.ItemNum.ToString();
                rewardStr += ")  ";
            }    

            // curGear is read after UpdateRewardList, so the log carries the gear after this
            // claim.
            SDKLogUtil.getInstance().LogAdvertisement("4",cacheADHubData.curGear.ToString(),"2",rewardStr,"");
        }

        private void OnPlayBtnGrayClicked(GameObject go)
        {
            string str = cacheADHubData.IsPlayMax() ? PackagedLanguage.AD_Hub_Play_Max_toString() : PackagedLanguage.AD_Hub_CD_Tip_toString();
            SimpleTipPanel.Show(str);
        }
        
        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId);
        }

        /// <summary>
        /// A tap on a reward item acts like whichever of the two buttons is visible.
        /// </summary>
        public void OnRewardItemClicked()
        {
            if (playBtnGray.gameObject.activeInHierarchy)
            {
                OnPlayBtnGrayClicked(null);
                return;
            }
            
            OnPlayBtnClicked(null);
        }

        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);

            // timeInterval starts at 0 and grows by 1 each pass. The body therefore runs every
            // frame until it passes Time.time, and then about once per second.
            if (Time.time > timeInterval)
            {

                // When the cooldown has passed, the buttons are refreshed and the countdown is
                // hidden, so this branch stops firing. Otherwise the countdown text is written
                // again.
                if (cacheADHubData.LeftCDTime() < 0 && cdTime.gameObject.activeInHierarchy)
                {
                    RefreshPlayBtn();
                }
                else
                {
                    cdTime.text = UITool.FormatTimeLeftWithOurHour(cacheADHubData.LeftCDTime());
                }
                timeInterval += 1f;
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
        }
    }
}
