/*
 * Queues game protocol requests and sends them to the server as batched HTTP POST requests. Send
 * checks each call and picks one path: hold the batch while offline, cache it while a batch is in
 * flight or an SDK login runs, send a login, log upload or bag sync request first, or merge it
 * with cached protocols. Each HTTPRequest is mapped to its batch in req2ProtocolsDict, so
 * OnRequestCallback can find the protocols a reply belongs to. The server error code sorts the
 * reply into success, plain failure, retry or no action. SendOnEnd then builds the next batch from
 * cacheProtocols.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;

namespace IxroLia
{
    public class NetSender : SingletonBase<NetSender>
    {
        /// <summary>
        /// Header name sent with every request; its value is replaced with the SDK user id just
        /// before each send.
        /// </summary>
        private const string HEADER_KEY = "accept_agent";
        /// <summary>
        /// These defaults are overwritten in the constructor; the connect and request timeouts are
        /// read as seconds through TimeSpan.FromSeconds.
        /// </summary>
        private int NO_NET_WAIT_TIME = 3;
        private int DEFAULT_CONNECT_TIMEOUT = 3;
        private int DEFAULT_TIMEOUT = 5;
        private int DEFAULT_RETRY_TIME = 3;
        private int DEFAULT_MAX_PROTOCOL_COUNT = 5;
        private string headerValue = "unity_playgame";
        /// <summary>
        /// Server endpoint, filled lazily by GetUri from PlayerPrefs "LoginedServer" and reused
        /// afterwards; it is public, so assigning or nulling it changes the target of later
        /// batches.
        /// </summary>
        public Uri PingPoint;
        /// <summary>
        /// Sequence number serialized into every batch; it is incremented before each send and
        /// replaced with the server's MaxSeq on error code 9.
        /// </summary>
        private int requestNo = 0;

        /// <summary>
        /// True while a batch is out or the no-network timer is pending; while it is set, Send
        /// caches new protocols instead of sending them.
        /// </summary>
        private bool sending = false;
        /// <summary>
        /// Retries left for the current batch; OnlySend resets it to DEFAULT_RETRY_TIME and each
        /// ReSend uses one.
        /// </summary>
        private int currRetryTime = 0;
        /// <summary>
        /// Set when a batch is held for lack of network and cleared when any response arrives;
        /// while set, an Error state counts as a timeout and failing a login does not flush the
        /// cache.
        /// </summary>
        private bool isSendAfterNoNet = false;

        /// <summary>
        /// Protocols waiting for the next batch; SendOnEnd drains them after a batch finishes.
        /// </summary>
        private List<ProtocolRequest> cacheProtocols = new List<ProtocolRequest>();
        /// <summary>
        /// The batch most recently sent, or whose reply is being handled; the reply callbacks read
        /// it.
        /// </summary>
        private List<ProtocolRequest> sendedList = new List<ProtocolRequest>();
        /// <summary>
        /// The filtered copy of sendedList that ReSend sends again.
        /// </summary>
        private List<ProtocolRequest> reSendList = new List<ProtocolRequest>();

        /// <summary>
        /// Each in-flight request is paired with its batch; the pair is removed when the callback
        /// runs, and ClearAllRequestProtocols empties the map so later replies are ignored.
        /// </summary>
        private Dictionary<HTTPRequest, List<ProtocolRequest>> req2ProtocolsDict = new Dictionary<HTTPRequest, List<ProtocolRequest>>();
        /// <summary>
        /// Batches that arrived while offline; when noNetTask fires, all of them are failed
        /// together.
        /// </summary>
        private Queue<List<ProtocolRequest>> noNetQueue = new Queue<List<ProtocolRequest>>();

        private CoroutineTask noNetTask;

        /// <summary>
        /// Multicast hook run on each batch just before it is serialized; a handler can change the
        /// list, and emptying it cancels the send.
        /// </summary>
        private Action<List<ProtocolRequest>> BeforeMsgSendAction;

        /// <summary>
        /// One-shot flag: the next Send that reaches the refresh branch clears it after sending a
        /// bag sync or merging.
        /// </summary>
        public bool RefreshData = false;
        /// <summary>
        /// When true, stored game logs are uploaded before other protocols.
        /// </summary>
        public bool CheckLog = true;

        #region CQT interface

        /// <summary>
        /// Replaces the field defaults with packaged configuration values.
        /// </summary>
        public NetSender()
        {
            NO_NET_WAIT_TIME = PackagedParam.NET_NONET_WAIT_TIME();
            DEFAULT_CONNECT_TIMEOUT = PackagedParam.NET_CONNECT_TIMEOUT_TIME();
            DEFAULT_TIMEOUT = PackagedParam.NET_TIMEOUT_TIME();
            DEFAULT_RETRY_TIME = PackagedParam.NET_RECONN_TIMES();
            DEFAULT_MAX_PROTOCOL_COUNT = PackagedParam.NET_PROTOCOL_MAX_COUNT();
        }
        
        /// <summary>
        /// 单个协议
        /// </summary>
        /// <param name="protocol"></param>
        public void Send(ProtocolRequest protocol)
        {
            // Wrapped in a fresh list because later steps add to, remove from and store the list
            // they get.
            List<ProtocolRequest> newList = new List<ProtocolRequest>();
            newList.Add(protocol);
            Send(newList);
        }

        /// <summary>
        /// 多个协议
        /// </summary>
        /// <param name="newList"></param>
        public void Send(List<ProtocolRequest> newList)
        {
            bool bNetWork = NetworkState.IsNetReachable();
            if (!bNetWork)//网络情况不好 缓存优化处理
            {
                OnNoNetwork(newList);
                return;
            }

            // Protocols cached here go out through SendOnEnd once the current batch completes.
            if (sending || SDKData.Instance.sdkLogining)
            {
                CacheProtocols(newList);
                return;
            }

            // Until login succeeds, only a login batch goes straight out; anything else is cached
            // behind a login request.
            if (!DBCache.Inst.IsLogin)
            {
                DoFirstLogin(newList);
                return;
            }

            // With this switch set the batch is dropped: it is not cached and gets no success or
            // failure callback.
            if (MsgSender.sendSwitch)
            {
                return; 
            }

            // Pending logs go out as their own request and the other protocols are cached behind
            // it.
            if (CheckLog && DBGameLogManager.Instance.LogCount > 0)  //上传日志协议 : 先处理日志 放在协议队列首位
            {
                TrySendLog(newList);
                return;
            }

            if (RefreshData)
            {
                // Reaching here with CheckLog true already means LogCount is 0, so the sync path
                // runs whenever CheckLog is set; with CheckLog false the batch is merged as usual.
                if (CheckLog && DBGameLogManager.Instance.LogCount == 0) //处理背包相关协议  合并时会判断协议情况 延迟发送后续请求
                {
                    DoRefreshData();
                    CacheProtocols(newList);
                }
                else //常规合并处理 组合或单独发送
                {
                    MergeSend(newList);
                }
                // Cleared on both paths, so a refresh request triggers one sync only.
                RefreshData = false;//重置
                return;
            }

            //常规合并处理 组合或单独发送
            MergeSend(newList);
        }

        /// <summary>
        /// If the cache holds a protocol that NetHelper marks as not mergeable, that protocol goes
        /// out alone and the new ones are cached. Otherwise cached protocols are folded into the
        /// new list, up to the maximum count, and sent.
        /// </summary>
        private void MergeSend(List<ProtocolRequest> newList)
        {
            ProtocolRequest noMergeRequest;
            bool bExist = NetHelper.CheckNoMergeProtocol(cacheProtocols, out noMergeRequest);
            if (bExist && noMergeRequest!=null )
            {
                OnlySendNoMergeRequest(noMergeRequest ,newList);
                return;
            }

            MergeProtocols(newList);
            OnlySend(newList);
        }

        /// <summary>
        /// Every fresh batch gets the full retry budget; ReSend skips this method, so the counter
        /// only runs down across retries of the same batch.
        /// </summary>
        private void OnlySend(List<ProtocolRequest> newList)
        {
            ResetRetryTime();
            MakeHttpRequsetToSend(newList);
        }

        /// <summary>
        /// Runs after a timeout or a retryable server error, using the list built by SerReSendList.
        /// With DEFAULT_RETRY_TIME 3, successive calls log attempts 1, 2 and 3 while currRetryTime
        /// goes 3, 2, 1, 0; the fourth call sees 0 and goes to SelectRetry.
        /// </summary>
        private void ReSend()
        {
            if (reSendList.Count <= 0)
            {
                SetSendState(false);
                return;
            }

            if (currRetryTime <= 0)
            {
                //重试超限，等下次刷新再发
                SelectRetry();
                return;
            }

            bool bNetWork = NetworkState.IsNetReachable();
            // While offline the retry batch joins the no-network queue and uses up no retry.
            if (!bNetWork)//网络情况不好 缓存优化处理
            {
                OnNoNetwork(reSendList);
                return;
            }

            int nowCount = (DEFAULT_RETRY_TIME - currRetryTime) + 1;
            Logger.Log("协议第 " + nowCount + " 次重试开始！");
            MakeHttpRequsetToSend(reSendList);
            currRetryTime--;
        }

        /// <summary>
        /// Called after a batch finishes; an empty list makes MergeSend build the next batch only
        /// from the cache, and an empty cache ends the chain.
        /// </summary>
        private void SendOnEnd() {

            if (cacheProtocols.Count <= 0)
                return;
            List<ProtocolRequest> newList = new List<ProtocolRequest>();
            MergeSend(newList);

        }
        #endregion

        /// <summary>
        /// 正式发送之前
        /// </summary>
        public void AddBeforeSendAction(Action<List<ProtocolRequest>> action)
        {
            // Handlers only accumulate; nothing here removes them.
            BeforeMsgSendAction += action;
        }

        /// <summary>
        /// Runs the hook, numbers the batch, records it as sendedList, builds the request, sets
        /// sending and sends it. Any exception fails the whole batch with OnUnknow and releases
        /// sending.
        /// </summary>
        private void MakeHttpRequsetToSend(List<ProtocolRequest> newList)
        {
            try
            {
                if (BeforeMsgSendAction != null)
                {
                    BeforeMsgSendAction(newList);
                }

                // The hook left nothing to send, so sending is released at once.
                if (newList.Count == 0)
                {
                    SetSendState(false);
                    return;
                }

                AddRequestNo();
                sendedList = newList;
                HTTPRequest request = GetHttpRequest(newList);
                if (request == null)
                {
                    Logger.LogError("构造 HttpRequest 异常");
                    return;
                }
                SetSendState(true);
                request.Send();

                string info = NetHelper.GetName(newList);
                Logger.Log("已发送 http 请求 序号为 : " + requestNo + " 内容为 : (" + info + ")");
            }
            catch (Exception ex)
            {
                FailHandle(newList, BackReason.OnUnknow);
                SetSendState(false);
                Logger.LogError("发送 Http 请求异常 : " + ex.Message + "|" + ex.StackTrace);
            }
        }

        #region NetMsg Send
        /// <summary>
        /// Standalone POST to the given URL with a fixed three-byte body and the normal timeouts
        /// and header. It is not registered in req2ProtocolsDict, so OnRequestCallback never sees
        /// it; its own callback only logs.
        /// </summary>
        public void ForTestSend(string url)
        {
            Uri uri = new Uri(url);
            HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (HTTPRequest r, HTTPResponse q) =>
            {
                Debug.LogError(" ForTestSend Back!! ");
            });
            request.RawData = new byte[] { 1, 2, 3 };
            request.ConnectTimeout = TimeSpan.FromSeconds(DEFAULT_CONNECT_TIMEOUT);
            request.Timeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT);
            headerValue = SDKData.Instance.SDKUserId;
            request.AddHeader(HEADER_KEY, headerValue);
            request.Send();
        }

        /// <summary>
        /// The body holds the batch and the current requestNo. Every request reports to
        /// OnRequestCallback, which uses the map entry to find its batch.
        /// </summary>
        private HTTPRequest GetHttpRequest(List<ProtocolRequest> newList)
        {
            Uri uri = GetUri();
            HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, OnRequestCallback);
            request.RawData = EncodeTool.SerializeCommands(newList, requestNo);
            request.ConnectTimeout = TimeSpan.FromSeconds(DEFAULT_CONNECT_TIMEOUT);
            request.Timeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT);

            req2ProtocolsDict.Add(request, newList);
            headerValue = SDKData.Instance.SDKUserId;
            request.AddHeader(HEADER_KEY, headerValue);
            return request;
        }

        /// <summary>
        /// Only the first call reads PlayerPrefs; later calls return the cached PingPoint.
        /// </summary>
        private Uri GetUri()
        {
            if (PingPoint == null)
            {
                string url = PlayerPrefs.GetString("LoginedServer");
                if (string.IsNullOrEmpty(url))
                {
                    Debug.LogError("没有正确获取服务器 Http 地址！");
                }
                PingPoint = new Uri(url);
            }
            return PingPoint;
        }
        /// <summary>
        /// Drops every cached, sent and in-flight batch without failure callbacks; replies to
        /// earlier requests then take the not-found branch in OnRequestCallback, which only
        /// releases sending.
        /// </summary>
        public void ClearAllRequestProtocols()
        {
            reSendList.Clear();
            sendedList.Clear();
            cacheProtocols.Clear();
            req2ProtocolsDict.Clear();
        }
        #endregion

        #region utility

        private void AddRequestNo()
        {
            requestNo++;
        }

        /// <summary>
        /// Empty lists are ignored; protocols are appended in order and the waiting panel is
        /// updated.
        /// </summary>
        private void CacheProtocols(List<ProtocolRequest> protocols)
        {
            if (protocols.Count <= 0)
                return;

            NetHelper.CheckWaitingPanel(true, protocols);           
            cacheProtocols.AddRange(protocols);
        }

        /// <summary>
        /// A list longer than the maximum count is first appended to the cache; then, if the cache
        /// is not empty, NetHelper.NoRepeatAdd fills the outgoing list from it within that count.
        /// </summary>
        private void MergeProtocols(List<ProtocolRequest> protocols)
        {
            int length = protocols.Count;
            //大于协议个数限制
            if (length > DEFAULT_MAX_PROTOCOL_COUNT)
            {
                CacheProtocols(protocols);
            }

            if (cacheProtocols.Count > 0)
            {
                NetHelper.NoRepeatAdd(cacheProtocols, protocols, DEFAULT_MAX_PROTOCOL_COUNT);
            }
        }

        
        /// <summary>
        /// 离线处理
        /// </summary>
        /// <param name="newList"></param>
        private void OnNoNetwork(List<ProtocolRequest> newList)
        {
            isSendAfterNoNet = true;
            NetHelper.CheckWaitingPanel(true, newList);
            noNetQueue.Enqueue(newList);
            noNetTask = CreateNoNetTask();
        }

        private CoroutineTask CreateNoNetTask()
        {
            // Only one no-network timer runs at a time.
            if (null != noNetTask)
            {
                TaskManager.Instance.StopTask(noNetTask, true);
            }

            // Sending stays set during the wait, so Send calls made then are cached instead of
            // sent.
            SetSendState(true);
            
            noNetTask = TaskManager.Instance.CreateTimeTask(NO_NET_WAIT_TIME, (x) =>
            {
                while (noNetQueue.Count > 0)
                {
                    List<ProtocolRequest> toFail = noNetQueue.Dequeue();
                    Logger.Log("删除协议 进行失败处理 名称 : " + NetHelper.GetName(toFail));
                    FailHandle(toFail, BackReason.OnTimeOutNoRetry);
                }
                SetSendState(false);
                // isSendAfterNoNet stays set here; only a later response clears it.
                SendOnEnd();
            });
            return noNetTask;
        }

        /// <summary>
        /// The new protocols go into the cache behind the request, which is sent alone in a
        /// one-item list.
        /// </summary>
        private void OnlySendNoMergeRequest(ProtocolRequest noMergeRequest, List<ProtocolRequest> otherProtocols)
        {
            if (otherProtocols.Count > 0)
            {
                CacheProtocols(otherProtocols);
            }

            var cachedList = new List<ProtocolRequest>();
            cachedList.Add(noMergeRequest);
            OnlySend(cachedList);
        }

        /// <summary>
        /// A batch made only of logs is sent as it is. Otherwise one GameLogRequest is built from
        /// the stored logs and sent alone, log requests are removed from the batch, and the rest is
        /// cached.
        /// </summary>
        private void TrySendLog(List<ProtocolRequest> protocols)
        {

            if (NetHelper.IsOnlyLogProtocol(protocols))
            {
                OnlySend(protocols);
                return;
            }

            GameLogRequest req = DBGameLogManager.Instance.BuildMsg();
            CachePro(req);

            //发送Log的话就不合并协议了
            OnlySend(cachedRequest);

            int length = protocols.Count;
            //剔除日志
            for (int i = 0; i < length; i++)
            {
                if (protocols[i] is GameLogRequest)
                {
                    protocols.RemoveAt(i);
                    i--;
                    length--;
                }
            }

            if (length > 0)
            {
                CacheProtocols(protocols);
            }
        }

        /// <summary>
        /// A batch made only of login or super-login protocols goes straight out; otherwise a login
        /// request is placed in front of it.
        /// </summary>
        private void DoFirstLogin(List<ProtocolRequest> protocols)
        {
            if ((NetHelper.IsOnlyLoginProtocol(protocols)) || 
                (NetHelper.IsOnlySuperLoginProtocol(protocols)))
            {                
                OnlySend(protocols);
                return;
            }

            LoginRequest req = NetHelper.GetLoginRequest(OnLoginCallback);
            // Without an SDK login or a login request, the SDK token is refreshed and sending is
            // released. The protocols are cached so they can go out later.
            if ((!SDKData.Instance.sdkLogined) || (req == null))
            {
                CacheProtocols(protocols);
                SDKData.Instance.sdkLogining = true;
                PluginUser.getInstance().refreshToken();
                SetSendState(false);
                return;
            }

            // The login request is sent alone; the batch waits in the cache and goes out through
            // SendOnEnd after the login reply.
            CachePro(req);
            //登陆的话就不合并协议了
            OnlySend(cachedRequest);
            CacheProtocols(protocols);
        }

        /// <summary>
        /// Shared one-item list used to send single log, login and sync requests; CachePro puts the
        /// new request in slot 0 of the same list.
        /// </summary>
        private static List<ProtocolRequest> cachedRequest = new List<ProtocolRequest>(1);
        private static void CachePro(ProtocolRequest cacheReq)
        {
            if (cachedRequest.Count == 0)
            {               
                cachedRequest.Add(cacheReq);
            }
            else
            {
                cachedRequest[0] = cacheReq;
            }
        }


        /// <summary>
        /// On success the server's account data is applied and the login is logged to the SDK; a
        /// failure is only logged, and cached protocols stay where they are.
        /// </summary>
        private void OnLoginCallback(PAccount.STC_AccountLogin_MSG msg, BackReason backReason)
        {
            if (backReason != BackReason.OnSuccess)
            {
                Debug.LogError(string.Format("登录失败 error,errorCode = {0}", backReason));
                return;
            }
            Support.AppyServerData(msg, backReason);
            SDKLogUtil.getInstance().LogLoginSuccess();
        }

        /// <summary>
        /// If NetHelper returns no request, nothing is sent; the caller still caches the batch.
        /// </summary>
        private void DoRefreshData()
        {
            SynBagRequest req = NetHelper.GetSynBagRequest(OnSynBagCallback);
            if (req != null)
            {
                CachePro(req);
                OnlySend(cachedRequest);
            }
        }
        /// <summary>
        /// The server's bag items and diamond count are applied only when no game logs are pending;
        /// otherwise the reply is ignored.
        /// </summary>
        private void OnSynBagCallback(PItem.STC_Get_All_Bag_MSG msg, BackReason backReason)
        {
            if (backReason != BackReason.OnSuccess)
            {
                Debug.LogError("STC_Get_All_Bag_MSG Error ");
                return;
            }

            if (DBGameLogManager.Instance.LogCount == 0)//包裹同步
            {
                Support.SynServerItems(msg.BagItems);
                //货币同步
                Bag.Inst.SetItemData(EItemType.FakeDiamond, (int)msg.Diamond, true);
                Bag.Inst.SaveWaitListNow();
            }
        }
        

        #endregion

        #region 机制 & 事件 处理
        /// <summary>
        /// The flag and the waiting panel are updated together: while sending, the panel checks
        /// both the sent batch and the cache, and afterwards only the cache.
        /// </summary>
        private void SetSendState(bool value)
        {
            sending = value;
            if (value)
                NetHelper.CheckWaitingPanel(true, sendedList, cacheProtocols);
            else
                NetHelper.CheckWaitingPanel(false, cacheProtocols);
        }

        private void ResetRetryTime()
        {
            currRetryTime = DEFAULT_RETRY_TIME;
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not skip items; protocols whose NeedReSend returns
        /// false are failed and removed, and the same list object becomes reSendList.
        /// </summary>
        private void SerReSendList(List<ProtocolRequest> sendedList)
        {
            for (int i = sendedList.Count - 1; i >= 0; i--)
            {
                if (!sendedList[i].NeedReSend())//Check 不是接受方可处理
                {
                    FailHandle(sendedList[i], BackReason.OnTimeOutNoRetry);
                    sendedList.RemoveAt(i);
                }
            }
            reSendList = sendedList;
        }

        /// <summary>
        /// NetHelper decides whether the player is asked to keep waiting; otherwise the batch is
        /// failed at once.
        /// </summary>
        private void SelectRetry()
        {
            if (NetHelper.NeedShowNetBadPanel(reSendList))
            {
                NetHelper.ShowNetBadPanel(OnNetBadPanelCallback);
            }
            else
            {
                OnReSendFailNoRetry();
            }
        }

        /// <summary>
        /// 重试超限后玩家的选择
        /// </summary>
        /// <param name="result"></param>
        private void OnNetBadPanelCallback(bool result)
        {
            // Choosing to wait restores the full retry budget and resends the same reSendList;
            // declining fails it.
            if (result)
            {
                //等待更久
                ResetRetryTime();
                ReSend();
                return;
            }

            //重试超限
            OnReSendFailNoRetry();
        }

        /// <summary>
        /// 重试超限
        /// </summary>
        private void OnReSendFailNoRetry()
        {
            Logger.Log("删除协议 进行失败处理 名称 : " + NetHelper.GetName(reSendList));
            FailHandle(reSendList, BackReason.OnTimeOutNoRetry);//该批协议清0
            SetSendState(false);

            SendOnEnd();
        }

        /// <summary>
        /// Failing a login request also fails every cached protocol, unless the batch was held for
        /// lack of network. The cache is copied and cleared first, so a login inside it finds the
        /// cache empty and nothing is failed twice; OnFailure on the login itself comes last.
        /// </summary>
        private void FailHandle(ProtocolRequest protocol, BackReason reason)
        {
            if (NetHelper.IsLoginRequest(protocol))//只有login不能重发可能导致缓存区大量数据被删除
            {
                if (!isSendAfterNoNet)//因为无网络而被搁置的协议不统一处理 只处理login 的
                {
                    List<ProtocolRequest> failList = new List<ProtocolRequest>(cacheProtocols);
                    cacheProtocols.Clear();
                    FailHandle(failList, reason);
                }
            }
            protocol.OnFailure(false, reason);
        }

        private void FailHandle(List<ProtocolRequest> protocolList, BackReason reason)
        {
            for (int i = 0; i < protocolList.Count; i++)
            {
                ProtocolRequest protocol = protocolList[i];
                FailHandle(protocol, reason);
            }
        }
        /// <summary>
        /// Each protocol's OnSuccess runs in batch order.
        /// </summary>
        private void SuccessHandle(List<ProtocolRequest> protocolList)
        {
            for (int i = 0; i < protocolList.Count; i++)
            {
                ProtocolRequest protocol = protocolList[i];
                protocol.OnSuccess();
            }

        }

        #endregion

        #region Call Back
        /// <summary>
        /// 每次发送一个 Http 都会注册一个回调 由该回调统一处理
        /// </summary>
        public bool ContainsRequest(HTTPRequest request)
        {
            return req2ProtocolsDict.ContainsKey(request);
        }

        /// <summary>
        /// The dictionary indexer throws if the key is missing, so OnRequestCallback checks
        /// ContainsRequest first.
        /// </summary>
        private List<ProtocolRequest> GetAndRemoveProtocols(HTTPRequest request)
        {
            List<ProtocolRequest> list = req2ProtocolsDict[request];
            req2ProtocolsDict.Remove(request);
            return list;
        }

        private void RemoveProtocols(HTTPRequest request)
        {
            req2ProtocolsDict[request] = null;
            req2ProtocolsDict.Remove(request);
        }

        /// <summary>
        /// A request no longer in the map only releases sending. Without a response, a timeout
        /// state retries the filtered batch and any other state fails it with OnUnknow. Any
        /// response clears isSendAfterNoNet and is passed to OnServerBackHandler.
        /// </summary>
        private void OnRequestCallback(HTTPRequest request, HTTPResponse response)
        {
            if (!ContainsRequest(request))
            {
                Logger.Log("协议已经清空，不需回调");
                SetSendState(false);
                return;
            }

            // 通用异常处理
            sendedList = GetAndRemoveProtocols(request);
            if (response == null)
            {
                Logger.LogError("http请求 编号 : " + requestNo + " 名称 : " + NetHelper.GetName(sendedList) + " 失败，原因 : 未获得返回！" + request.State.ToString());
                
                // For example, a batch sent just after an offline period that ends in the Error
                // state is retried as if it had timed out.
                bool bTimeout = (isSendAfterNoNet && (request.State == HTTPRequestStates.Error));
                
                if (CheckTimeOut(request.State) || bTimeout)
                {
                    SerReSendList(sendedList);
                    ReSend();
                }
                else
                {
                    FailHandle(sendedList, BackReason.OnUnknow);
                    SetSendState(false);
                }
                return;
            }

            isSendAfterNoNet = false;
            OnServerBackHandler(response);
        }

        /// <summary>
        /// The checks run in a fixed order (success, plain failure, retry, no action), so an error
        /// code listed in more than one check is handled by the first. A reply that cannot be
        /// decoded fails the batch with OnUnknow.
        /// </summary>
        private void OnServerBackHandler(HTTPResponse response)
        {
            PAccount.STC_Protocol_MSG replyMsg = EncodeTool.DeserializeResponse(response.Data);
            if (replyMsg != null)
            {
                BackReason replyReason = ResultCodesExtension.AsReplyReason(replyMsg.ErrorCode);
                if (CheckSuccess(replyMsg, replyReason))
                {
                    SuccessHandle(sendedList);
                    SetSendState(false);
                    SendOnEnd();
                }
                else if (CheckNormalFailed(replyMsg, replyReason))
                {
                    FailHandle(sendedList, replyReason);
                    SetSendState(false);
                }
                else if (CheckReSendFailed(replyMsg, replyReason))
                {
                    SerReSendList(sendedList);
                    ReSend();
                }
                else if (CheckNoCallBackFailed(replyMsg, replyReason))
                {
                    SetSendState(false);
                }
                else
                {
                    Logger.LogError("异常情况：" + replyReason + "，服务器返回的错误码 : " + replyMsg.ErrorCode + " 上行协议 : " + NetHelper.GetName(sendedList));
                    SetSendState(false);
                }
                return;
            }

            Logger.LogError("下行读取不完整 解析失败， 上行协议 : " + NetHelper.GetName(sendedList));
            FailHandle(sendedList, BackReason.OnUnknow);
            SetSendState(false);
        }


        private bool CheckTimeOut(HTTPRequestStates state)
        {
            if (state == HTTPRequestStates.TimedOut || state == HTTPRequestStates.ConnectionTimedOut)
            {
                return true;
            }
            return false;
        }

        #region OnServerBackHandler Sub Logic
        /// <summary>
        /// Success needs error code 0 and one response per sent protocol. On a count mismatch it
        /// returns false, and code 0 matches no case in the later checks, so the reply lands in the
        /// final branch: logged, sending released, no callbacks.
        /// </summary>
        private bool CheckSuccess(PAccount.STC_Protocol_MSG replyMsg, BackReason replyReason)
        {
            if (replyMsg.ErrorCode != 0)
            {
                return false;
            }
            else if (sendedList.Count != replyMsg.ResponseAll.Count)//Check 服务器没有回传响应 注意
            {
                Logger.LogError(string.Format("请求和返回消息数量不同,request = {0},response = {1}", sendedList.Count, replyMsg.ResponseAll.Count));
                return false;
            }

            UpdateReply(replyMsg, replyReason);
            Logger.Log(" http 请求成功 并正确得到响应 : No." + requestNo);
            return true;
        }
        /// <summary>
        /// Responses are paired with protocols by index; CheckSuccess has already checked that the
        /// counts match.
        /// </summary>
        private void UpdateReply(PAccount.STC_Protocol_MSG msg, BackReason reason)
        {
            for (int i = 0; i < sendedList.Count; i++)
            {
                sendedList[i].PopulateReplyFromGenericMessage(msg.ResponseAll[i], reason);
            }
        }

        // 服务器返回失败 本次发送失败 无后续动作
        private bool CheckNormalFailed(PAccount.STC_Protocol_MSG replyMsg, BackReason replyReason)
        {
            // Codes 2 and 3 clear IsLogin, so the next Send goes through DoFirstLogin; 1182 drops
            // the local tables and clears the user in memory. Codes not listed return false.
            switch (replyMsg.ErrorCode)
            {
                case 3:
                    DBCache.Inst.IsLogin = false;

                    Logger.Log("token失效" + "  userId : " + DBCache.Inst.user.UserId + " reason : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 2:
                    DBCache.Inst.IsLogin = false;

                    Logger.LogError("查无此人" + "  userId : " + DBCache.Inst.user.UserId + " 服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 8:
                    Logger.LogError("消息分发异常" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 5:
                    Logger.LogError("消息解析异常" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 1:
                    Logger.LogError("服务器维护" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 4://数据不同步
                    Logger.LogError("数据不同步" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 1004: //顶号
                    // This assignment only changes the local parameter used in the log; the caller
                    // fails the batch with its own replyReason.
                    replyReason = BackReason.ERROR2;
                    Logger.LogError("顶号" +  "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    SocialSession.GetInst().Close();
                    SubStage currStage = StageManager.getInstance().CurrentStage;

                    StageManager.getInstance().CurrentStage.UIManager.ShowUI(502, PackagedErrorCode.ACC_BE_LOGIN_toString(), UICollection.EUIParentType.UICanvas);
                    break;

                case 1006://账号冲突
                    Logger.LogError("账号冲突！---请删档后重试！");
                    break;
                case 1182:
                    DBHelper.Inst.DropAllTable(false);

                    //全清内存
                    DBCache.Inst.user.Clear();
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI(502, PackagedLanguage.GM_FORBID_SYNC_TIP_toString(), UICollection.EUIParentType.UICanvas);
                    break;

                default:
                    return false;
            }
            return true;
        }

        // 服务器返回失败 需要本地重新发送上次未回传成功的协议 如果在最后一次发送抛错要处理
        private bool CheckReSendFailed(PAccount.STC_Protocol_MSG replyMsg, BackReason replyReason)
        {
            // Codes 7 and 9 send the filtered batch again; any other code returns false.
            switch (replyMsg.ErrorCode)
            {
                case 7:
                    Logger.LogError("未获得锁" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    break;
                case 9://消息序号不对
                    Logger.LogError("消息序号异常" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    Logger.LogError(string.Format("原来的序号为：{0}，服务器认为的序号：{1}", requestNo, replyMsg.MaxSeq));
                    // Adopting the server's number means the retry carries MaxSeq + 1: with
                    // requestNo 40 and MaxSeq 37, the resent batch is numbered 38.
                    requestNo = replyMsg.MaxSeq;

                    break;

                default:
                    return false;
            }
            return true;
        }

        // 此类情况发生时 上一次Http发送 都认为是一次发送成功而已 无需处理
        private bool CheckNoCallBackFailed(PAccount.STC_Protocol_MSG replyMsg, BackReason replyReason)
        {
            // The batch gets neither a success nor a failure callback; only a message panel is
            // shown.
            switch (replyMsg.ErrorCode)
            {
                case 1006:
                    replyReason = BackReason.ERROR4;

                    Logger.LogError("LOGIN_ERROR_4(不知道是什么)" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI(502, PackagedErrorCode.LOGIN_ERROR_4_toString(), UICollection.EUIParentType.UICanvas);
                    break;
                case 10:
                    Logger.LogError("版本过低" + "  服务器返回的错误码 : " + replyReason + " 上行协议 : " + NetHelper.GetName(sendedList));
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI(502, PackagedErrorCode.RES_VERSION_LOW_toString(), UICollection.EUIParentType.UICanvas);
                    break;              

                default:
                    return false;
            }
            return true;
        }
        #endregion

        #endregion


    }
}
