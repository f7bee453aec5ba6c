using System;
using System.Collections.Generic;
using System.Linq;
using PAccount;
using UnityEngine;

namespace IxroLia
{
    /// <summary>Request-queue helpers of NetSender: building the login and bag-sync requests, merge rules, waiting and bad-network panels.</summary>
    public static class NetHelper
    {
        public static LoginRequest GetLoginRequest(Action<STC_AccountLogin_MSG, BackReason> callback)
        {
            LoginRequest req = new LoginRequest(callback);
            CTS_AccountLogin_MSG msg = (CTS_AccountLogin_MSG)req.baseMessage.MessageData;
            msg.Uuid = SDKData.Instance.SDKUserId;
            msg.Version = UpdateManager.getInstance().updatePot.clientVersion;
            msg.Platform = Application.platform == RuntimePlatform.IPhonePlayer ? EPlatform.Iphone : EPlatform.AndroidPhone;
            msg.Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            MsgSender.LoginInProgress = true;
            return req;
        }

        public static SynBagRequest GetSynBagRequest(Action<PItem.STC_Get_All_Bag_MSG, BackReason> callback)
        {
            return new SynBagRequest(callback);
        }

        /// <summary>Takes the first cached request that must go alone out of the cache.</summary>
        public static bool CheckNoMergeProtocol(List<ProtocolRequest> cache, out ProtocolRequest request)
        {
            request = cache.Find(r => r.NoMerge());
            if (request == null)
            {
                return false;
            }
            cache.Remove(request);
            return true;
        }

        /// <summary>
        /// Fills the outgoing list from itself and the cache, without repeats, by Priority (smaller
        /// first), up to max; whatever does not fit stays in the cache.
        /// </summary>
        public static void NoRepeatAdd(List<ProtocolRequest> cache, List<ProtocolRequest> list, int max)
        {
            List<ProtocolRequest> all = list.Concat(cache).Distinct().OrderBy(r => r.Priority()).ToList();
            list.Clear();
            list.AddRange(all.Take(max));
            cache.Clear();
            cache.AddRange(all.Skip(max));
        }

        public static bool IsLoginRequest(ProtocolRequest request)
        {
            return request is LoginRequest || request is AccountSuperLoginRequest;
        }

        public static bool IsOnlyLogProtocol(List<ProtocolRequest> list)
        {
            return list.Count > 0 && list.TrueForAll(r => r is GameLogRequest);
        }

        public static bool IsOnlyLoginProtocol(List<ProtocolRequest> list)
        {
            return list.Count == 1 && list[0] is LoginRequest;
        }

        public static bool IsOnlySuperLoginProtocol(List<ProtocolRequest> list)
        {
            return list.Count == 1 && list[0] is AccountSuperLoginRequest;
        }

        public static string GetName(List<ProtocolRequest> list)
        {
            return string.Join(",", list.Select(r => r.GetType().Name));
        }

        /// <summary>
        /// show: shows the waiting panel if a request of the lists wants it. Otherwise hides it
        /// unless a request still waiting in the lists wants it.
        /// </summary>
        public static void CheckWaitingPanel(bool show, List<ProtocolRequest> list, List<ProtocolRequest> list2 = null)
        {
            bool wanted = list.Exists(r => r.ShowWaiting()) || (list2 != null && list2.Exists(r => r.ShowWaiting()));
            if (show && wanted && !UIConst.IsWaiting)
            {
                UIConst.ShowWaitingPanel(true);
            }
            else if (!show && !wanted && UIConst.IsWaiting)
            {
                UIConst.ShowWaitingPanel(false);
            }
        }

        public static bool NeedShowNetBadPanel(List<ProtocolRequest> list)
        {
            return list.Exists(r => r.ShowNetBadPanel());
        }

        /// <summary>Asks the player whether to wait longer; onClosed gets the answer (false if the stage has no such panel).</summary>
        public static void ShowNetBadPanel(Action<bool> onClosed)
        {
            BadNetPanel panel = StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.BadNetPanel, null, UICollection.EUIParentType.UICanvas) as BadNetPanel;
            if (panel == null)
            {
                onClosed(false);
                return;
            }
            panel.OnClosed = onClosed;
        }
    }
}
