using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// The game's front to NetSender. A request sent with immediately = true (login, action logs)
    /// goes to NetSender at once; the others sent during one frame go to it together at the end
    /// of the frame, so they can leave as one HTTP batch.
    /// </summary>
    public class MsgSender
    {
        public static readonly MsgSender Instance = new MsgSender();

        /// <summary>Set when a login or super login is sent; its response clears it.</summary>
        public static bool LoginInProgress = false;

        /// <summary>While true NetSender drops every send (set after the server refused the action log).</summary>
        public static bool sendSwitch = false;

        private readonly List<ProtocolRequest> pending = new List<ProtocolRequest>();

        public void Send(ProtocolRequest request, bool immediately = false)
        {
            if (request == null)
            {
                return;
            }
            Send(new List<ProtocolRequest> { request }, immediately);
        }

        public void Send(List<ProtocolRequest> requests, bool immediately = false)
        {
            foreach (ProtocolRequest r in requests)
            {
                if (NetHelper.IsLoginRequest(r))
                {
                    LoginInProgress = true;
                }
            }
            if (immediately)
            {
                NetSender.Instance.Send(new List<ProtocolRequest>(requests));
                return;
            }
            bool first = pending.Count == 0;
            pending.AddRange(requests);
            if (first && pending.Count > 0)
            {
                TaskManager.Instance.CreateUnStopTask(SendAtEndOfFrame());
            }
        }

        private IEnumerator SendAtEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            List<ProtocolRequest> list = new List<ProtocolRequest>(pending);
            pending.Clear();
            NetSender.Instance.Send(list);
        }
    }
}
