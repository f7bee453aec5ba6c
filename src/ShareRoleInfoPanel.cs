/*
 * Runs a pop-up share card whose content depends on the EShareType passed to OnShow. For the
 * building source it loads a temporary screenshot from disk into buildImage. For other sources it
 * reads that type's ConfShare row to set the background, a random description image, the reward
 * hint and the guild or plain name block. Each platform button hides the close button, records the
 * platform and starts ShareUtil's rect capture, whose finish callback hands the file and platform
 * to the plugin's Share. A success event closes the panel and sends a ShareRequest, whose reply
 * records the claim time and opens the reward panel.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
using POthers;
using System;

namespace IxroLia
{
    public class ShareRoleInfoPanel : BaseUIPanel
    {
        private RawImage buildImage;

        private RawImage shareBg;
        private Image shareDes;
        private Image guildIcon;
        private Text guildRoleName;
        private Text guildName;
        private Text roleName;
        private GameObject rewardGo;
        private Image rewardIcon;
        private Text rewardCount;

        private Image weiBoBtn;
        private Image qqBtn;
        private Image weiXinBtn;
        private Image weiXinTimelineBtn;
        private Image saveBtn;
        private Image closedBtn;

        /// <summary>
        /// Set by OnShow and read by every later step: the layout, the capture file name, the
        /// reward check and the type sent in ShareRequest.
        /// </summary>
        private EShareType shareFromType;
        /// <summary>
        /// Set by the last platform button pressed and read when the capture finishes.
        /// </summary>
        private EShareAndroidPlatformType sharePlatForm;

        private Action shareFinishedCallback;
        public ShareRoleInfoPanel()
        {

        }

        protected override void OnInit()
        {
            // Node paths are relative to the panel root; Refresh and the click handlers rely on
            // these being resolved here.
            buildImage = GetUIComponentByPath<RawImage>("buildingTex");
            shareBg = GetUIComponentByPath<RawImage>("bg");
            shareDes = GetUIComponentByPath<Image>("bg/des");
            roleName = GetUIComponentByPath<Text>("bg/roleName");
            guildIcon = GetUIComponentByPath<Image>("bg/guildIcon");
            guildRoleName = GetUIComponentByPath<Text>("bg/guildIcon/roleName");
            guildName = GetUIComponentByPath<Text>("bg/guildIcon/guildName");
            rewardGo = GetGameObjectByPath("bg/rewardDes");
            rewardIcon = GetUIComponentByPath<Image>("bg/rewardDes/icon");
            rewardCount = GetUIComponentByPath<Text>("bg/rewardDes/count");
            weiBoBtn = GetUIComponentByPath<Image>("btns/weiboBtn");
            qqBtn = GetUIComponentByPath<Image>("btns/qqBtn");
            weiXinBtn = GetUIComponentByPath<Image>("btns/weixinBtn");
            weiXinTimelineBtn = GetUIComponentByPath<Image>("btns/weixin_timelineBtn");
            saveBtn = GetUIComponentByPath<Image>("saveBtn");
            closedBtn = GetUIComponentByPath<Image>("closedBtn");


            EventTriggerListener.BindClicked(weiBoBtn.gameObject, OnWeiBoBtnClicked);
            EventTriggerListener.BindClicked(qqBtn.gameObject, OnQQBtnClicked);
            EventTriggerListener.BindClicked(weiXinBtn.gameObject, OnWeiXinBtnClicked);
            EventTriggerListener.BindClicked(weiXinTimelineBtn.gameObject, OnWeiXinTimelineBtnClicked);
            EventTriggerListener.BindClicked(saveBtn.gameObject, OnSaveBtnClicked);
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);

            // Share and album-save results come back as events; OnDestroy removes all four
            // handlers.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.ShareSuccess, OnShareSuccessEvent);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.ShareFail, OnShareFailEvent);

            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SaveImageToAlbumSuccess, OnSave2AlbumSuccess);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SaveImageToAlbumFail, OnSave2AlbumFail);
        }

        protected override void OnShow(object param = null)
        {
            // Without a source type nothing is drawn, and shareFromType keeps its previous value.
            if (param == null)
            { 
                Logger.LogError("没有分享来源！！！请检查！！");
                return;
            }
            // param must hold a boxed EShareType or its underlying integer; a boxed value of any
            // other type makes this cast throw.
            shareFromType = (EShareType)param;
            Refresh();
        }

        private void Refresh()
        {
            if (shareFromType == EShareType.XFuncBuildingPanel)
            {
                buildImage.gameObject.SetActive(true);
                shareBg.gameObject.SetActive(false);
                // The texture loads asynchronously, so until it finishes buildImage shows whatever
                // texture it already had.
                TaskManager.Instance.CreateTask(GetBuildingTexture(), null, true, true);
            }
            else
            {
                buildImage.gameObject.SetActive(false);
                shareBg.gameObject.SetActive(true);
                // The config row is keyed by the integer value of the share type; a missing row
                // logs an error and stops before the reward and guild parts are drawn.
                IxroLia.ConfShare conf = IxroLia.ConfShare.Get((int)shareFromType);
                if (conf == null)
                {
                    Logger.LogError("share表没有找到数据 ！！  id+"+(int)shareFromType);
                    return;
                }
                UITool.ChangeImage(shareBg, conf.bgName);

                // The description is shown only when the array's first entry is non-empty.
                // Random.Range with int arguments excludes the maximum, so for 3 entries the index
                // is 0, 1 or 2.
                if ( conf.shareDesArray.Length>0 && !string.IsNullOrEmpty(conf.shareDesArray[0]))
                {
                    int rdmNum = UnityEngine.Random.Range(0, conf.shareDesArray.Length);
                    shareDes.enabled = true;
                    UITool.ChangeImage(shareDes, conf.shareDesArray[rdmNum]);
                }
                else
                {
                    shareDes.enabled = false;
                }
                RefreshRewardPart(conf);
                RefreshGuildPart();
            }
        }


        private void RefreshRewardPart(IxroLia.ConfShare conf)
        {
            // The reward hint needs a nonzero first reward key in config, plus a win-clear or
            // first-three-star source that CanGetShareReaward still allows today; every other case
            // hides it. Only the first key and count are shown.
            if (conf.rewardKeys.Length > 0 && conf.rewardKeys[0] != 0)
            {
                var shareData = ActivityManager.Instance.GetData<ShareData>();
                if ((shareFromType == EShareType.WinClearPanel && shareData.CanGetShareReaward(EShareType.WinClearPanel)) ||
                    (shareFromType == EShareType.FirstThreeStarPanel && shareData.CanGetShareReaward(EShareType.FirstThreeStarPanel)))
                {
                    rewardGo.SetActive(true);
                    EItemType type = (EItemType)conf.rewardKeys[0];
                    UITool.ChangeImage(rewardIcon, UITool.GetItemIconName(type));
                    rewardCount.text = conf.rewardCounts[0].ToString();
                }
                else
                {
                    rewardGo.SetActive(false);
                }
               
            }
            else
            {
                rewardGo.SetActive(false);
            }
        }

        private void RefreshGuildPart()
        {
            // The layout switches on whether the player has a union name; all positions are fixed
            // local coordinates.
            string unionName = Bag.Inst.GetItemData(EItemType.UnionName);
            if (string.IsNullOrEmpty(unionName))
            {
                guildIcon.gameObject.SetActive(false);
                roleName.enabled = true;
                roleName.transform.localPosition = new Vector3(-80, -418, 0);
                roleName.text = Bag.Inst.GetItemData(EItemType.UserName);
                // Without a guild, the description sits at y -326 above the name at y -418. With a
                // guild it moves up to y -282 to clear the guild block at y -402.
                shareDes.transform.localPosition = new Vector3(-68, -326, 0);
            }
            else
            {
                guildIcon.gameObject.SetActive(true);
                guildIcon.transform.localPosition = new Vector3(-198, -402, 0);
                roleName.enabled = false;
                shareDes.transform.localPosition = new Vector3(-68, -282, 0);
                string icon = Bag.Inst.GetItemData(EItemType.UnionIconName);
                UITool.ChangeImage(guildIcon, icon);
                guildName.text = unionName;
                guildRoleName.text = Bag.Inst.GetItemData(EItemType.UserName);
            }
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.ShareSuccess, OnShareSuccessEvent);
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.ShareFail, OnShareFailEvent);

            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.SaveImageToAlbumSuccess, OnSave2AlbumSuccess);
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.SaveImageToAlbumFail, OnSave2AlbumFail);
        }

        public void OnWeiBoBtnClicked(GameObject go)
        {
            // Hides the close button's image before capturing; CaptureScreenFinished turns it back
            // on.
            CaptureScreenBefore();
            // The platform must be set before the capture task starts, because the finish callback
            // reads it.
            sharePlatForm = EShareAndroidPlatformType.wei_bo;
            string fileName = ShareUtil.GetShareRealPath(shareFromType);
            // The capture area is the card background. The same file path is recomputed from
            // shareFromType in CaptureScreenFinished and passed to the plugin.
            ShareUtil.InitRect(shareBg.transform,fileName,CaptureScreenFinished);
            TaskManager.Instance.CreateTask(ShareUtil.CaptureScreenByRect(), null, true, true);
        }

        public void OnQQBtnClicked(GameObject go)
        {
            CaptureScreenBefore();
            sharePlatForm = EShareAndroidPlatformType.qq;
            string fileName = ShareUtil.GetShareRealPath(shareFromType);
            ShareUtil.InitRect(shareBg.transform, fileName, CaptureScreenFinished);
            TaskManager.Instance.CreateTask(ShareUtil.CaptureScreenByRect(), null, true, true);
        }

        public void OnWeiXinBtnClicked(GameObject go)
        {
            // Both weixin buttons first check that the app is installed; if it is not, they show a
            // share-failure tip and skip the capture.
            if (!ShareUtil.AndroidWeiXinInstalled())
            {
                Logger.LogError("没有安装微信！！");
                SimpleTipPanel.Show(PackagedLanguage.share_fail_toString());
                return;
            }
            CaptureScreenBefore();
            sharePlatForm = EShareAndroidPlatformType.weixin_session;
            string fileName = ShareUtil.GetShareRealPath(shareFromType);
            ShareUtil.InitRect(shareBg.transform, fileName, CaptureScreenFinished);
            TaskManager.Instance.CreateTask(ShareUtil.CaptureScreenByRect(), null, true, true);
        }

        public void OnWeiXinTimelineBtnClicked(GameObject go)
        {
            if (!ShareUtil.AndroidWeiXinInstalled())
            {
                Logger.LogError("没有安装微信！！");
                SimpleTipPanel.Show(PackagedLanguage.share_fail_toString());
                return;
            }
            CaptureScreenBefore();
            sharePlatForm = EShareAndroidPlatformType.weixin_timeline;
            string fileName = ShareUtil.GetShareRealPath(shareFromType);
            ShareUtil.InitRect(shareBg.transform, fileName, CaptureScreenFinished);
            TaskManager.Instance.CreateTask(ShareUtil.CaptureScreenByRect(), null, true, true);
        }

        private void CaptureScreenFinished()
        {
            // Restores the close button before starting the plugin share.
            CaptureScreenAfter();
            Logger.Log("截屏完成，进入回调");
            string fileName = ShareUtil.GetShareRealPath(shareFromType);
            string platForm = ShareUtil.GetShareRealPlatform(sharePlatForm);
            // The outcome of the share returns later through the ShareSuccess or ShareFail event.
            PluginUser.getInstance().Share(fileName, platForm);
        }

        private void CaptureScreenBefore()
        {
            closedBtn.enabled = false;
        }

        private void CaptureScreenAfter()
        {
            closedBtn.enabled = true;
        }

        private void OnShareSuccessEvent(string msg)
        {
            Logger.Log("分享成功了，返回消息:" + msg);
            // Closes this panel first; the reward claim below still proceeds while the panel is
            // hidden.
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            if (shareFromType == EShareType.WinClearPanel)
            {
                // For a win-clear share, also hides the share reward hint on the win-clear panel.
                WinClearPanel winClearPanel = (WinClearPanel)mUIManager.GetUIPanel((short)UIConst.StagePanelId.WinClearPanel, UICollection.EUIParentType.UICanvas);
                winClearPanel.normalPart.UnActiveShareRewardDesGo();
            }

            // When offline, shows a general tip and skips the claim, so no timestamp is recorded.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return;
            }

            ShareRequest request = new ShareRequest(OnShareResponse);
            CTS_Shared_MSG msg_send = (CTS_Shared_MSG)request.baseMessage.MessageData;
            // The type value tells the server which share source to reward.
            msg_send.Type = (int)shareFromType;
            MsgSender.Instance.Send(request);
        }

        public void OnShareResponse(STC_Shared_MSG msg, BackReason reason)
        {
            // A null msg means the call failed. A nonzero ErrorCode is only logged, and an empty
            // reward list ends silently without recording a time.
            if (msg == null)
                return;
            if (msg.ErrorCode != 0)
            {
                //领取奖励失败
                Logger.LogError("领奖失败，返回消息:" + msg.ErrorCode);
                return;
            }
            if (msg.Rewards.Count <= 0)
                return;

            ShareData shareData = ActivityManager.Instance.GetData<ShareData>();
            // Storing the server's timestamp makes CanGetShareReaward refuse this source again
            // until the next calendar day.
            shareData.UpdateTimeStamp(shareFromType, msg.Timestamp);
            string title = "分享奖励";

            OpenRewardPanel.ShowOpenRewardPanel(msg.Rewards, title, null);
        }

        private void OnShareFailEvent(string msg)
        {
            Logger.Log("分享失败了，返回消息:" + msg);
            // Failure only shows a tip; the panel stays open for another try.
            SimpleTipPanel.Show(PackagedLanguage.share_fail_toString());
        }


        private void OnSaveBtnClicked(GameObject go)
        {
            Transform trans;
            // Building shares save the screenshot image, and every other source saves the card
            // background.
            switch (shareFromType)
            {
                case EShareType.XFuncBuildingPanel:
                    trans = buildImage.transform;
                    break;
                default:
                    trans = shareBg.transform;
                    break;
            }
            // Passes an empty file name and no finish callback; Save2Album reports its result
            // through the album events.
            ShareUtil.InitRect(trans, "");
            TaskManager.Instance.CreateTask(ShareUtil.Save2Album(), null, true, true);
        }

        private void OnSave2AlbumSuccess(string msg)
        {
            SimpleTipPanel.Show(PackagedLanguage.share_save_sucess_toString());
        }

        private void OnSave2AlbumFail(string msg)
        {
            SimpleTipPanel.Show(PackagedLanguage.share_save_fail_toString());
        }

        public IEnumerator  GetBuildingTexture()
        {
            
            string texPath = ShareUtil.GetBulidingTempPath();
            // Reads the temporary building screenshot from local storage through a file URL; on
            // error it logs and leaves the texture unchanged.
            WWW w = new WWW("file://"+ texPath);
            yield return w;
            if (!string.IsNullOrEmpty(w.error))
            {
                Logger.LogError("加载楼层截屏图失败！！！");
            }
            else
            {
                buildImage.texture = w.texture;
            }
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // Hides this panel by its own UI id; the capture and share state fields are not reset.
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        public void SetShareFinishedCallback(Action callback)
        {
            shareFinishedCallback = callback;
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }


    }
}
