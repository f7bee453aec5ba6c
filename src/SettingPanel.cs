/*
 * Drives a pop-up settings panel with voice and music toggles saved as 0/1 ints in PlayerPrefs, a
 * game-speed button and a log-off flow. OnInit resolves child nodes by path, shows the saved sound
 * flags, and binds the click handlers and two log-off result events, which OnDestroy unbinds. A
 * speed click advances the speed in GameSpeedManager. RefreshSpeedTxt then redraws the indicator
 * and starts a coroutine, tracked in _task, that shows the description for speedShowTime seconds;
 * closing the panel stops it. A log-off success event clears network, cache, database and shop
 * state before entering the login stage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace IxroLia
{
    public class SettingPanel : BaseUIPanel
    {
        private Image closedBtn;

        private Image voiceBtn;
        private GameObject voiceOpenGo;
        private GameObject voiceCloseGo;
        private Image musicBtn;
        private GameObject musicOpenGo;
        private GameObject musicCloseGo;
        private Image speedBtn;
        private GameObject speed1;
        private GameObject speed15;
        private GameObject speed2;
        private Text speedDes;

        private Image logoffBtn;

        /// <summary>
        /// Seconds the speed description stays visible after a speed change; ShowSpeedTip waits
        /// this long before hiding it.
        /// </summary>
        private float speedShowTime = 2f;

        /// <summary>
        /// The running description timer, or null when none runs; RefreshSpeedTxt and
        /// OnClosedBtnClicked stop it, and ShowSpeedTip clears it when it ends on its own.
        /// </summary>
        private CoroutineTask _task;

        /// <summary>
        /// Confirmation tips shown over the panel; OnLogOffBtnClicked opens tip, and IsOpenSecond
        /// hides both.
        /// </summary>
        public RemindTip tip;
        public RemindTip2 tip2;

        public SettingPanel() { }

        protected override void OnShow(object param)
        {
            base.OnShow(param);
            // Passes true so opening the panel syncs the indicators to the current speed but keeps
            // the description hidden and starts no timer.
            RefreshSpeedTxt(true);
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnInit()
        {
            base.OnInit();
            closedBtn = GetUIComponentByPath<Image>("closedBtn");

            voiceBtn = GetUIComponentByPath<Image>("voiceBtnBg/togBg");
            voiceOpenGo = GetGameObjectByPath("voiceBtnBg/togBg/open");
            voiceCloseGo = GetGameObjectByPath("voiceBtnBg/togBg/close");
            musicBtn = GetUIComponentByPath<Image>("musicBtnBg/togBg");
            musicOpenGo = GetGameObjectByPath("musicBtnBg/togBg/open");
            musicCloseGo = GetGameObjectByPath("musicBtnBg/togBg/close");
            
            speedBtn = GetUIComponentByPath<Image>("SpeedBtnBg/togBg");
            speed1 = GetGameObjectByPath("SpeedBtnBg/togBg/speed1");
            speed15 = GetGameObjectByPath("SpeedBtnBg/togBg/speed15");
            speed2 = GetGameObjectByPath("SpeedBtnBg/togBg/speed2");
            speedDes = GetUIComponentByPath<Text>("SpeedBtnBg/des");

            // Must run after the open/close nodes above are resolved, since it sets their
            // visibility from the saved flags.
            LoadMusicFlag();
            logoffBtn = GetUIComponentByPath<Image>("swichAccountBg");

            tip = Make<RemindTip>(GetGameObjectByPath("remindTip"));

            tip2 = Make<RemindTip2>(GetGameObjectByPath("remindTip2"));


            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(voiceBtn.gameObject, OnVoiceBtnClicked);
            EventTriggerListener.BindClicked(musicBtn.gameObject, OnMusicBtnClicked);
            EventTriggerListener.BindClicked(logoffBtn.gameObject, OnLogOffBtnClicked);
            EventTriggerListener.BindClicked(speedBtn.gameObject, OnSpeedClick);
            // Log-off results arrive as events rather than as a direct callback; OnDestroy removes
            // these same handlers.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.LogOffSuccess, OnLogOffSuccess);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.LogOffFail, OnLogOffFail);
        }

        private void RefreshSpeedTxt(bool isFist = false)
        {
            float speed = GameSpeedManager.Instance.CurSpeedTxt;
            // These are exact float comparisons: only a speed of exactly 1, 1.5 or 2 lights an
            // indicator, and any other value leaves all three hidden.
            speed1.SetActive(speed == 1);
            speed15.SetActive(speed == 1.5f);
            speed2.SetActive(speed == 2f);
            if (speed == 1)
            {
                speedDes.text = PackagedLanguage.SettingNormalSpeedTip_toString();
            }
            else
            {
                // For any speed other than 1 the tip is a format string filled with the speed, for
                // example 1.5.
                speedDes.text = string.Format(PackagedLanguage.SettingSpeedTip_toString(), speed);
            }
            // Stopping an earlier timer first means rapid clicks restart the full display period
            // instead of letting an old timer hide the text early.
            if(_task != null)
            {
                TaskManager.Instance.StopTask(_task, false);
                _task = null;
            }

            // A normal refresh starts the timed display, while the first refresh on show just
            // hides the description.
            if(!isFist)
            {
                _task = TaskManager.Instance.CreateTask(ShowSpeedTip(),null, true, true);
            }
            else
            {
                speedDes.gameObject.SetActive(false);
            }
        }

        public IEnumerator ShowSpeedTip()
        {
            speedDes.gameObject.SetActive(true);
            yield return new WaitForSeconds(speedShowTime);
            speedDes.gameObject.SetActive(false);
            // Clearing the field marks the timer as finished, so a later refresh or close does not
            // try to stop it.
            _task = null;
        }

        private void OnLogOffSuccess(string msg)
        {
            // Marks the SDK as logged out before tearing down the session.
            SDKData.Instance.sdkLogined = false;
            GoBackToLogIn();
        }

        /// <summary>
        /// 需要最先关闭二级面板
        /// </summary>
        /// <returns></returns>
        public override bool IsOpenSecond()
        {
            // If either tip is visible, both are hidden and true reports that this call handled
            // the close; the panel itself stays open.
            if(tip.gameObject.activeInHierarchy||tip2.gameObject.activeInHierarchy)
            {
                tip.gameObject.SetActive(false);
                tip2.gameObject.SetActive(false);
                return true;
            }
            return false;
        }

        private void OnLogOffFail(string msg)
        {
            SimpleTipPanel.Show("登出失败，请重试。");
        }

        private void GoBackToLogIn()
        {
            // Teardown order: stop the heartbeat and drop queued requests so nothing more is sent,
            // clear the cache before closing the database, reset shop state, then switch to the
            // login stage.
            SingletonBase<HeartPing>.Instance.StopPing();
            SingletonBase<NetSender>.Instance.ClearAllRequestProtocols();
            DBCache.Inst.ClearCache(true);
            DBHelper.Inst.CloseDB();
            SingletonBase<ShopService>.Instance.Clear();
            StageManager.getInstance().EnterStage(StageManager.LOGIN_STAGE);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // Stops the description timer before hiding, so the coroutine does not toggle the text
            // on a hidden panel.
            if (_task != null)
            {
                TaskManager.Instance.StopTask(_task, false);
                _task = null;
            }
            mUIManager.HideUI((short)UIConst.StagePanelId.SettingPanel, UICollection.EUIParentType.UICanvas);
        }

        private void LoadMusicFlag()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a flag that was never saved
            // counts as off; any nonzero value counts as on.
            bool open = PlayerPrefs.GetInt(LogOnSoundManage.instance.isMusic)!=0;
            musicOpenGo.SetActive(open);
            musicCloseGo.SetActive(!open);

            bool openVoice = PlayerPrefs.GetInt(LogOnSoundManage.instance.isVoice) != 0;
            voiceOpenGo.SetActive(openVoice);
            voiceCloseGo.SetActive(!openVoice);
        }

        private void OnVoiceBtnClicked(GameObject go)
        {
            // Reads the stored flag, shows the opposite indicator and writes the inverse as 0 or
            // 1; for example, a stored 1 shows the close node and stores 0. The sound manager is
            // then asked to reapply the setting.
            bool open = PlayerPrefs.GetInt(LogOnSoundManage.instance.isVoice) != 0;
            voiceOpenGo.SetActive(!open);
            voiceCloseGo.SetActive(open);

            if (open) {
                PlayerPrefs.SetInt(LogOnSoundManage.instance.isVoice, 0);
            } else { 
                PlayerPrefs.SetInt(LogOnSoundManage.instance.isVoice, 1);
            }
            SoundManager.Instance.ResetVoiceEnable();
        }

        private void OnMusicBtnClicked(GameObject go)
        {
            // Same read, flip and store sequence as the voice toggle, applied to the music flag.
            bool open = PlayerPrefs.GetInt(LogOnSoundManage.instance.isMusic) != 0;
            musicOpenGo.SetActive(!open);
            musicCloseGo.SetActive(open);

            if (open) {
                PlayerPrefs.SetInt(LogOnSoundManage.instance.isMusic, 0);
            }
            else
            {
                PlayerPrefs.SetInt(LogOnSoundManage.instance.isMusic, 1);
            }
            SoundManager.Instance.ResetMusicEnable();
        }

       
        private void OnLogOffBtnClicked(GameObject go)
        {
            // There are two guards before the confirmation opens. With no network, an error tip is
            // shown. Without an SDK login, a token refresh is requested and a server error tip is
            // shown. In both cases the method returns without opening the tip.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SWITCH_ACC_NO_NET_toString());
                return;
            }
            if (!SDKData.Instance.sdkLogined)
            {
                PluginUser.getInstance().refreshToken();
                SimpleTipPanel.Show(PackagedErrorCode.LOGIN_BAD_SERVER_toString());
                return;
            }
            // Pauses the current song and enables the log-on sound before showing the confirmation
            // tip.
            SoundManager.Instance.PauseSong(null, false);
            LogOnSoundManage.instance.SetLogOnSound(true);
            tip.gameObject.SetActive(true);
        }

        private void OnBindAccountBtnClicked(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SWITCH_ACC_NO_NET_toString());
            }
            PluginUser.getInstance().bind();
        }

        private void OnSpeedClick(GameObject go)
        {
            // The speed is advanced first so that RefreshSpeedTxt reads the new value and starts
            // the display timer.
            GameSpeedManager.Instance.ChangeSpeed();
            RefreshSpeedTxt();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.LogOffSuccess, OnLogOffSuccess);
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.LogOffFail, OnLogOffFail);
        }

    }

}
