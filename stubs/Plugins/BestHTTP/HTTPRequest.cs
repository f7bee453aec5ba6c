// Stand-in for BestHTTP's HTTP client (HTTPRequest, HTTPResponse, HTTPManager): requests run on .NET's HttpClient, callbacks come on the player loop.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    /// <summary>
    /// The enum has only Post here, while BestHTTP's also lists Get, Head, Put, Delete, Patch and
    /// others.
    /// </summary>
    public enum HTTPMethods
    {
        Post,
    }

    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut,
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPProxy
    {
        public Uri Address { get; }
        public bool IsTransparent { get; }

        /// <summary>
        /// The credentials argument is dropped here, unlike BestHTTP, which keeps it on the proxy
        /// for authenticating with it.
        /// </summary>
        public HTTPProxy(Uri address, object credentials, bool isTransparent)
        {
            Address = address;
            IsTransparent = isTransparent;
        }
    }

    public static class HTTPManager
    {
        public static HTTPProxy Proxy { get; set; }
    }

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
        public byte[] Data { get; internal set; }
    }

    public class HTTPRequest
    {
        static readonly HttpRequestOptionsKey<TimeSpan> ConnectTimeoutKey = new HttpRequestOptionsKey<TimeSpan>("BestHTTP.ConnectTimeout");
        static HttpClient client;
        static HTTPProxy clientProxy;

        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public Uri Uri { get; }
        public HTTPMethods MethodType { get; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public byte[] RawData { get; set; }
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public HTTPRequestStates State { get; private set; } = HTTPRequestStates.Initial;
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddHeader(string name, string value) => headers.Add(new KeyValuePair<string, string>(name, value));

        public HTTPRequest Send()
        {
            // Every request goes out as POST whatever MethodType holds, while BestHTTP sends the
            // method the request was made with.
            var msg = new HttpRequestMessage(HttpMethod.Post, Uri) { Content = new ByteArrayContent(RawData ?? new byte[0]) };
            foreach (var h in headers)
                if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            msg.Options.Set(ConnectTimeoutKey, ConnectTimeout);
            var http = Client();
            var timeout = Timeout;
            State = HTTPRequestStates.Processing;
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                var state = HTTPRequestStates.Finished;
                Exception error = null;
                using (var cts = new CancellationTokenSource(timeout))
                {
                    try
                    {
                        using (var reply = await http.SendAsync(msg, cts.Token))
                            response = new HTTPResponse { StatusCode = (int)reply.StatusCode, Data = await reply.Content.ReadAsByteArrayAsync(cts.Token) };
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        state = IsConnectTimeout(ex) ? HTTPRequestStates.ConnectionTimedOut
                            : cts.IsCancellationRequested ? HTTPRequestStates.TimedOut : HTTPRequestStates.Error;
                    }
                }
                msg.Dispose();
                UnityEngine.PlayerLoop.Post(() =>
                {
                    State = state;
                    Response = response;
                    Exception = error;
                    Callback?.Invoke(this, response);
                });
            });
            return this;
        }

        static bool IsConnectTimeout(Exception ex)
        {
            for (; ex != null; ex = ex.InnerException)
                if (ex is ConnectTimeoutException) return true;
            return false;
        }

        // One client per proxy setting; each connection attempt is bounded by its request's ConnectTimeout.
        static HttpClient Client()
        {
            var proxy = HTTPManager.Proxy;
            if (client == null || proxy != clientProxy)
            {
                clientProxy = proxy;
                var handler = new SocketsHttpHandler
                {
                    UseProxy = proxy != null,
                    Proxy = proxy == null ? null : new WebProxy(proxy.Address),
                    ConnectCallback = Connect,
                };
                client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
            }
            return client;
        }

        static async ValueTask<System.IO.Stream> Connect(SocketsHttpConnectionContext context, CancellationToken token)
        {
            var limit = context.InitialRequestMessage.Options.TryGetValue(ConnectTimeoutKey, out var t) ? t : TimeSpan.FromSeconds(20);
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                cts.CancelAfter(limit);
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, cts.Token);
                    return new NetworkStream(socket, true);
                }
                catch (OperationCanceledException) when (!token.IsCancellationRequested)
                {
                    socket.Dispose();
                    throw new ConnectTimeoutException();
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
        }

        sealed class ConnectTimeoutException : Exception
        {
            public ConnectTimeoutException() : base("Connection timed out") { }
        }
    }
}
