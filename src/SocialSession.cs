/*
 * Keeps a single WebSocket connection to the social server and relays its traffic to listeners
 * through the inherited Observer, keyed by int. Open throttles connection attempts to one per two
 * seconds of real time and unhooks the old socket before replacing it. Outgoing messages are
 * framed by SocialUtils.SerializeMsg and sent at once when connected; otherwise they are queued,
 * and one coroutine polls every second and flushes the queue in order once the socket is open.
 * Incoming binary frames are decoded and notified under their message id, while open, close and
 * error events are notified under the reserved constants below. Close drops the socket, stops the
 * coroutine and discards anything still queued.
 */
using System.Collections;
using System.Collections.Generic;
using BestHTTP.WebSocket;
using GEngine.Message;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia
{
    public class SocialSession : Observer<int, string, object>
    {
        //错误相关的事件通知，定义此处是因为 都用到了一个网络通道，故有此定义
        public const int WEBSOCKET_ONERRORDESC = 2147483647;
        public const int WEBSOCKET_ONERROR = 2147483646;
        public const int WEBSOCKET_ONCLOSED = 2147483645;
        public const int WEBSOCKET_ONOPEN = 2147483644;
        public const int WEBSOCKET_ONSUCCESS = 2147483643;

        private SocialSession()
        {
        }

        private static SocialSession inst;

        /// <summary>
        /// The constructor is private, so this lazy getter is the only way to obtain the instance;
        /// it is created on the first call.
        /// </summary>
        public static SocialSession GetInst()
        {
            if (inst == null)
            {
                inst = new SocialSession();
            }
            return inst;
        }

        /// <summary>
        /// Replaced by Open and set to null by Close, OnError and OnErrorDesc; Connected and the
        /// send paths treat null as not connected.
        /// </summary>
        private WebSocket wsocket;

        /// <summary>
        /// Non-null only while waitSocketOpen is running; EnterWaitQueue checks it so at most one
        /// flush coroutine exists.
        /// </summary>
        private CoroutineTask waitTask;
        private Queue<byte[]> waitQueue = new Queue<byte[]>();

        public long _counter;

        public bool Connected => this.wsocket != null && this.wsocket.IsOpen;

        /// <summary>
        /// Starts at negative infinity so the first Open call always passes the two-second
        /// throttle.
        /// </summary>
        private float lastValidTime = float.NegativeInfinity;

        public void Open(string host)
        {
            // An already open socket is kept, so repeated Open calls are harmless.
            if (this.wsocket != null && this.wsocket.IsOpen)
            {
                return;
            }

            // Throttle: after an attempt at 10.0 s, a call at 11.5 s returns here and a call at
            // 12.1 s proceeds. The time is stored for every attempt, successful or not.
            if (Time.realtimeSinceStartup - lastValidTime <= 2.0f)
            {
                return;
            }

            lastValidTime = Time.realtimeSinceStartup;
            Logger.LogGreen(" 正在连接公会服务器 : " + host);
            // The old socket's handlers are removed before it is closed so its late events (for
            // example OnError, which nulls wsocket) cannot act on the new socket.
            if (this.wsocket != null)
            {
                this.wsocket.OnOpen -= this.OnOpen;
                this.wsocket.OnBinary -= this.OnBinary;
                this.wsocket.OnMessage -= this.OnMessage;
                this.wsocket.OnClosed -= this.OnClosed;
                this.wsocket.OnError -= this.OnError;
                this.wsocket.OnErrorDesc -= this.OnErrorDesc;
                this.wsocket.Close();
            }
            this.wsocket = new WebSocket(new System.Uri(host)) {StartPingThread = true};
            this.wsocket.OnOpen += this.OnOpen;
            this.wsocket.OnBinary += this.OnBinary;
            this.wsocket.OnMessage += this.OnMessage;
            this.wsocket.OnClosed += this.OnClosed;
            this.wsocket.OnError += this.OnError;
            this.wsocket.OnErrorDesc += this.OnErrorDesc;
            this.wsocket.Open();
        }

        /// <summary>
        /// Both branches call SendNoEncrypt, so the SDK flag does not change what is sent.
        /// </summary>
        public void Send(P.Id msgId, IMessage msg)
        {
            if (PackagedParam.SECURITY_SDK() > 0)
            {
                this.SendNoEncrypt(msgId, msg);
            }
            else
            {
                this.SendNoEncrypt(msgId, msg);
            }
        }

        private void SendEncrypt(P.Id msgId, IMessage msg)
        {
        }

        /// <summary>
        /// Takes bytes that are already prepared and applies the same queue-or-send choice as
        /// SendNoEncrypt; msgId and msg are used only in the log lines.
        /// </summary>
        public void ResultSendEncrypt(byte[] data, P.Id msgId, IMessage msg)
        {
            if (this.wsocket == null || !this.wsocket.IsOpen)
            {
                this.EnterWaitQueue(data);
                Logger.LogYellow("tester01", "enter wait queue msgId = " + msgId + ", str = " + msg);
            }
            else
            {
                this.wsocket.Send(data);
                Logger.LogYellow("tester01", "send msgId = " + msgId + ", str = " + msg);
            }
        }

        private void SendNoEncrypt(P.Id msgId, IMessage msg)
        {
            var data = SocialUtils.SerializeMsg(msgId, msg);
            if (this.wsocket == null || !this.wsocket.IsOpen)
            {
                this.EnterWaitQueue(data);
                Logger.LogYellow("tester01", "enter wait queue msgId = " + msgId + ", str = " + msg);
            }
            else
            {
                this.wsocket.Send(data);
                Logger.LogYellow("tester01", "send msgId = " + msgId + ", str = " + msg);
            }
        }

        /// <summary>
        /// Messages added while the flush coroutine is already running just join the queue; only
        /// the first one starts a coroutine.
        /// </summary>
        private void EnterWaitQueue(byte[] data)
        {
            this.waitQueue.Enqueue(data);
            if (this.waitTask == null)
            {
                this.waitTask = TaskManager.Instance.CreateTask(this.waitSocketOpen());
            }
        }

        /// <summary>
        /// Connected is also false while wsocket is null, so this keeps waiting until some caller
        /// opens a socket. Queued frames go out in the order they were enqueued, and waitTask is
        /// cleared at the end so a later EnterWaitQueue starts a new coroutine.
        /// </summary>
        private IEnumerator waitSocketOpen()
        {
            while (!this.Connected)
            {
                yield return new WaitForSeconds(1f);
            }

            while (this.waitQueue.Count != 0)
            {
                var data = this.waitQueue.Dequeue();
                this.wsocket.Send(data);
            }

            this.waitTask = null;
        }

        public void Close()
        {
            if (this.wsocket != null)
            {
                // The socket is closed and released here whether it is connected or still
                // connecting.
                this.wsocket.Close();
                // With wsocket null, Connected reports false and the next Open builds a new
                // socket, still subject to the two-second throttle.
                this.wsocket = null;
            }

            // The queue only holds data while a flush coroutine exists, so clearing it here
            // discards every message not yet sent.
            if (this.waitTask != null)
            {
                TaskManager.Instance.StopTask(this.waitTask);
                this.waitTask = null;
                this.waitQueue.Clear();
            }
        }

        private void OnOpen(WebSocket webSocket)
        {
            KeyValues<string, object> kv = new KeyValues<string, object>
            {
                {"open", webSocket.IsOpen},
                {"socket", webSocket}
            };

            Logger.LogGreen("tester01", " websocket 连接成功");
            // Listeners get the socket and its open state under the reserved WEBSOCKET_ONOPEN key.
            this.HandleNotify(WEBSOCKET_ONOPEN, kv);
        }

        /// <summary>
        /// Both branches call OnBinaryNoDecrypt, so the SDK flag does not change how frames are
        /// decoded.
        /// </summary>
        private void OnBinary(WebSocket webSocket, byte[] data)
        {
            if (PackagedParam.SECURITY_SDK() > 0)
            {
                this.OnBinaryNoDecrypt(webSocket, data);
            }
            else
            {
                this.OnBinaryNoDecrypt(webSocket, data);
            }
        }

        private void OnBinaryDecrypt(WebSocket webSocket, byte[] data)
        {
        }

        public void ResultOnBinaryDecrypt(byte[] data)
        {
            // The socket argument is passed as null because OnBinaryNoDecrypt does not read it.
            OnBinaryNoDecrypt(null, data);
        }

        private void OnBinaryNoDecrypt(WebSocket webSocket, byte[] data)
        {
            var msg = SocialUtils.DeserializeMsg(out var msgId, data);
            KeyValues<string, object> kv = new KeyValues<string, object>
            {
                {"msg", msg}
            };
            Logger.LogYellow("tester01", "recviced msgId = " + msgId + ", str = " + msg);
            // Listeners registered for the decoded message id receive the message under the key
            // "msg".
            this.HandleNotify(msgId, kv);
        }

        private void OnMessage(WebSocket webSocket, string message)
        {
            // Text frames are only logged and reach no listener.
            Logger.Log("Social", "websocket receive message,str = " + message);
        }

        private void OnClosed(WebSocket webSocket, ushort code, string message)
        {
            KeyValues<string, object> kv = new KeyValues<string, object>
            {
                {"code", code},
                {"socket", webSocket},
                {"msg", message}
            };

            // Unlike the error handlers, wsocket is not nulled here; Connected still turns false
            // because IsOpen is false after a close.
            this.HandleNotify(WEBSOCKET_ONCLOSED, kv);
            Logger.Log("Social", "websocket closed,message = " + message + ", code = " + code);
        }

        private void OnError(WebSocket webSocket, System.Exception ex)
        {
            KeyValues<string, object> kv = new KeyValues<string, object>
            {
                {"ex", ex},
                {"socket", webSocket}
            };

            this.HandleNotify(WEBSOCKET_ONERROR, kv);
            // Nulling the socket lets the next Open create a fresh one and makes sends queue
            // instead of calling a failed socket.
            this.wsocket = null;
            Logger.Log("Social", "websocket error,ex = " + ((ex == null) ? "nul" : ex.StackTrace));
        }

        private void OnErrorDesc(WebSocket webSocket, string reason)
        {
            KeyValues<string, object> kv = new KeyValues<string, object>
            {
                {"reason", reason},
                {"socket", webSocket}
            };

            this.HandleNotify(WEBSOCKET_ONERRORDESC, kv);
            // Same reset as OnError, so a described error also leaves the session ready for a new
            // Open.
            this.wsocket = null;
            Logger.Log("tester01", "websocket error desc,reason = " + reason);
        }

        public void HandleNotify(int key, KeyValues<string, object> kv)
        {
            this.Notify(key, kv);
        }

        public void RegisterListener(int key, System.Action<KeyValues<string, object>> action, int weight = 0)
        {
            this.Register(key, action, weight);
        }

        /// <summary>
        /// The enum id is cast to int, so a listener registered by P.Id and one registered by the
        /// same int value share one key.
        /// </summary>
        public void RegisterListener(P.Id key, System.Action<KeyValues<string, object>> action, int weight = 0)
        {
            this.Register((int)key, action, weight);
        }

        public void RemoveListener(int key, System.Action<KeyValues<string, object>> action)
        {
            this.Remove(key, action);
        }

        public void RemoveListener(P.Id key, System.Action<KeyValues<string, object>> action)
        {
            this.Remove((int)key, action);
        }
    }
}
