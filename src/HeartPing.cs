/*
 * Keeps a heartbeat with the server and replays messages bundled into the reply. Start registers
 * the ping message pair and four server push types once, then launches loopPing as an unstoppable
 * task. The loop sends a ping each interval while the network is reachable, and stops for good
 * when ForceStop is set. OnPingCallBack resyncs server time and clears hasSend; the loop reads
 * hasSend to decide whether to back off. It also deserializes each message carried in the reply
 * and hands it to the matching feature. A fast mode, set through ChangePingInterval, uses a custom
 * interval, skips the back-off and marks outgoing pings.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using IxroLia;

/// <summary>
/// 心跳包
/// </summary>
public class HeartPing : SingletonBase<HeartPing>
{
    /// <summary>
    /// loopPing checks this only at the top of each pass, so a pass already waiting finishes its
    /// current wait before the loop ends.
    /// </summary>
    public static bool ForceStop = false;//强制停止连接

    /// <summary>
    /// Guards the message registration in Start so that it runs only on the first call.
    /// </summary>
    private bool init = false;
    private bool fast = false;
    public float PING_INTERVAL = 6;
    private CoroutineTask pingTask = null;
    /// <summary>
    /// Set when a ping goes out and cleared by the callback; while still set at the next pass the
    /// loop waits longer before sending.
    /// </summary>
    private bool hasSend = false;

    public void Start()
    {
        if (!init)
        {
            init = true;
            Support.RegMsg<PAccount.CTS_Ping_MSG, PAccount.STC_Ping_MSG>(P.Id.CtsPing, P.Id.StcPing);

            Support.RegStcMsg<PMarquee.STC_Marquee_MSG>(P.Id.StcMarquee);

            Support.RegStcMsg<PItem.STC_Diamond_MSG>(P.Id.StcDiamond);

            Support.RegStcMsg<PShop.STC_ChargeOrder_MSG>(P.Id.StcChargeOrder);

            Support.RegStcMsg<PAccount.STC_AboutRedPoint_MSG>(P.Id.StcAboutRedPoint);
        }

        // If ForceStop has ended the loop, pingTask is still set, so Start does not start a new
        // loop until StopPing clears it.
        if (pingTask == null)
        {
            pingTask = TaskManager.Instance.CreateUnStopTask(loopPing());
        }
    }

    public void ChangePingInterval(float t)
    {
        PING_INTERVAL = t;
        fast = true;
        // The loop is restarted so that the new interval applies at once instead of after the
        // current wait.
        RestartPing();
    }

    /// <summary>
    /// Unlike ChangePingInterval this does not restart the loop; the interval of 6 applies from the
    /// next wait created.
    /// </summary>
    public void ResetPingInterval()
    {
        PING_INTERVAL = 6;
        fast = false;
    }

    public void StopPing()
    {
        if (pingTask != null)
        {
            TaskManager.Instance.StopTask(pingTask);
            pingTask = null;
        }
    }

    private void RestartPing()
    {
        StopPing();

        if (pingTask == null)
        {
            pingTask = TaskManager.Instance.CreateUnStopTask(loopPing());
        }
    }

    public void SendPing()
    {
        PingRequest req = new PingRequest(OnPingCallBack);
        var msg = (PAccount.CTS_Ping_MSG)req.baseMessage.MessageData;
        msg.Notnull = 1;
        // The fast flag is sent with each ping as IsCharge.
        msg.IsCharge = fast;

        MsgSender.Instance.Send(req, false);

        hasSend = true;
    }

    private IEnumerator loopPing()
    {
        while (!ForceStop)
        {
            // 如果没有无网络连接
            if (!NetworkState.IsNetReachable())
            {
                TimeUtil.synSuccess = false;

                yield return new WaitForSeconds(PING_INTERVAL);
            }
            else
            {
                // Trace for interval 6 outside fast mode: the ping is sent and 6 s pass. If no
                // reply has cleared hasSend, the next pass waits 24 s more before sending again.
                if (hasSend && !fast)
                {
                    //等四个心跳在继续发
                    yield return new WaitForSeconds(PING_INTERVAL * 4);
                }

                SendPing();

                yield return new WaitForSeconds(PING_INTERVAL);

                // After a successful time sync each pass adds one extra second.
                if (TimeUtil.synSuccess)
                {
                    yield return new WaitForSeconds(1);
                }
            }
        }
    }

    private void OnPingCallBack(PAccount.STC_Ping_MSG msg, int backCode)
    {
        if (backCode == (int)DataResult.ConnectTimeout)
        {
            // A timeout clears hasSend so that the next pass sends without the long back-off, and
            // marks time sync as failed.
            hasSend = false;
            TimeUtil.synSuccess = false;
            return;
        }

        TimeUtil.ResetServerTime(msg.Wtime);
        hasSend = false;

        // MsgIdAll and RequestAll are parallel lists: entry i of each forms one bundled message.
        int cnt = msg.MsgIdAll.Count;
        for (int i = 0;i < cnt; i ++)
        {
            var id = msg.MsgIdAll[i];
            var data = GEngine.Message.MessageDataFactory.CreateSCMessage(id);
            var stream = new MemoryStream();
            var bData = msg.RequestAll[i].ToByteArray();
            var length = bData.Length;
            // The bytes are copied into a fresh stream and rewound to position 0 so that the
            // factory reads from the start.
            stream.Write(bData, 0, length);
            stream.Position = 0;
            data.MessageData = GEngine.Message.MessageDataFactory.DeserializeMessageData(id, stream, length);
            // A request id of 0 marks the message as not tied to any request.
            data.RequestId = 0;

            var start = "OnPingCallBack()=> msgId : " + id;
            Logger.Log(start);

            //公告
            if ( id == (int)P.Id.StcMarquee )
            {
                PMarquee.STC_Marquee_MSG messageData = (PMarquee.STC_Marquee_MSG)data.MessageData;

                var marqueeObj = new MarqueeObj();
                marqueeObj.msg = messageData.Info;
                marqueeObj.loopCount = messageData.Num;
                marqueeObj.priority = messageData.WeightType;

                MarqueeData.Instance.AddMsg(marqueeObj);
            }
            else if ( id == (int)P.Id.StcChargeOrder )
            {
                ShopService.Instance.OnChargSuccess((PShop.STC_ChargeOrder_MSG)data.MessageData);
            }
            else if ( id == (int)P.Id.StcAboutRedPoint )
            {
                PAccount.STC_AboutRedPoint_MSG messageData = (PAccount.STC_AboutRedPoint_MSG)data.MessageData;
                // Each red-point id is stored and fires HartRedPoint in turn; an empty list fires
                // nothing.
                int[] cts = new int[messageData.CtsIds.Count];
                for ( int j = 0; j < cts.Length; j++ )
                {
                    cts[j] = messageData.CtsIds[j];
                    Singleton.Instance.TriggerHandler<int>(UIEventDefine.HartRedPoint,cts[j]);
                }
            }
            else if(id == (int)P.Id.StcDiamond)
            {
                // Diamond messages are deserialized and logged but not handed to anything; any id
                // not matched above is treated the same way.
                continue;
            }
        }
    }
}
