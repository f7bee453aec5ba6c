/*
 * Provides a network-failure tip panel and a throttled reachability check. If no server address
 * has been stored in PlayerPrefs, the panel's confirm button quits the app. Otherwise it hides UI
 * 648, shows UI 2, and after a timer either starts SDK login or shows UI 648 again with a
 * no-network message. NetworkState keeps Application.internetReachability for a short interval so
 * frequent callers share one reading.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class NetTipPanel : BaseUIPanel
    {
        private Text des;
        private Image confirmBtn;

        /// <summary>
        /// Delay passed to TaskManager.CreateTimeTask before the network is checked again.
        /// </summary>
        private int time = 3;

        public static bool FIRST_LOGIN = false;

        public NetTipPanel() { }

        /// <summary>
        /// True when no server address has ever been stored under "LoginedServer".
        /// </summary>
        private bool bFirstLogin
        {
            get
            {
                string str = UnityEngine.PlayerPrefs.GetString("LoginedServer");
                return string.IsNullOrEmpty(str);
            }
        }

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            des = GetUIComponentByPath<Text>("bgMiddle/Text");
            confirmBtn = GetUIComponentByPath<Image>("confirmBtn");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(confirmBtn.gameObject, onConfirmBtnClicked);
        }

        private void onConfirmBtnClicked(GameObject go)
        {
            if (bFirstLogin)
            {
                Application.Quit();
            }else
            {
                StageManager.getInstance().CurrentStage.UIManager.HideUI(648, UICollection.EUIParentType.UICanvas);
                StageManager.getInstance().CurrentStage.UIManager.ShowUI(2, null, UICollection.EUIParentType.UICanvas);
                TaskManager.Instance.CreateTimeTask(time, CheckNetWork);
            }
        }

        /// <summary>
        /// Hides UI 2 first, then retries SDK login or shows the no-network message again.
        /// </summary>
        private void CheckNetWork(bool b)
        {
            StageManager.getInstance().CurrentStage.UIManager.HideUI(2, UICollection.EUIParentType.UICanvas);

            if (NetworkState.IsNetReachable())
            {
                SDKUtil.SDKLogin();
            }
            else
            {
                StageManager.getInstance().CurrentStage.UIManager.ShowUI(648, PackagedErrorCode.LOGIN_NO_NET_toString(), UICollection.EUIParentType.UICanvas);
            }
        }

        /// <summary>
        /// The message text is replaced only when a parameter is given; a null parameter keeps the
        /// previous text.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            if (null == param)
                return;

            des.text = param.ToString();
        }
    }

    public static class NetworkState
    {
        private static NetworkReachability networkReachability = NetworkReachability.NotReachable;

        private const float INTERVAL = .1f;
        private static float lastTime = 0;

        /// <summary>
        /// A new reading is taken only after more than INTERVAL seconds of real time. Calls at 1.00
        /// s and 1.05 s share one reading and a call at 1.15 s refreshes it. Calls in the first 0.1
        /// s after startup see the initial NotReachable.
        /// </summary>
        public static bool IsNetReachable()
        {
        
            if (Time.realtimeSinceStartup - lastTime > INTERVAL)
            {
                lastTime =  Time.realtimeSinceStartup;
                networkReachability = GetNetState();
            }

            return NetworkReachability.NotReachable != networkReachability;
        }

        /// <summary>
        /// Tests a reachability value the caller already has, without touching the cached reading.
        /// </summary>
        public static bool IsNetReachable(NetworkReachability state)
        {
            return NetworkReachability.NotReachable != state;
        }

        public static NetworkReachability GetNetState()
        {
            return  Application.internetReachability;
        }
    }

}
