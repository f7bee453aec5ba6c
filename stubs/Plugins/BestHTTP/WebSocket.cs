// Stand-in for BestHTTP's WebSocket: a client on .NET's ClientWebSocket whose events come on the player loop.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);

    public class WebSocket
    {
        readonly ClientWebSocket socket = new ClientWebSocket();
        readonly object sendLock = new object();
        Task sendChain = Task.CompletedTask;
        bool closing;

        public Uri Uri { get; }
        public bool StartPingThread { get; set; }
        public bool IsOpen { get; private set; }

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketBinaryDelegate OnBinary;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;
        public OnWebSocketErrorDescriptionDelegate OnErrorDesc;

        public WebSocket(Uri uri)
        {
            Uri = uri;
        }

        public void Open()
        {
            // Only keep-alive frames go out here, and nothing closes a link that stays silent,
            // unlike BestHTTP's ping thread, which can close it after its no-message limit.
            socket.Options.KeepAliveInterval = StartPingThread ? TimeSpan.FromSeconds(1) : TimeSpan.Zero;
            Task.Run(Run);
        }

        public void Send(byte[] buffer) => Enqueue(() => socket.SendAsync(buffer, WebSocketMessageType.Binary, true, CancellationToken.None));

        public void Send(string message) => Enqueue(() => socket.SendAsync(System.Text.Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None));

        public void Close()
        {
            if (!IsOpen) return;
            IsOpen = false;
            closing = true;
            Enqueue(() => socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Bye!", CancellationToken.None));
        }

        // Sends go out one after another; a failed send is reported by the receive loop when the link breaks.
        void Enqueue(Func<Task> send)
        {
            if (!IsOpen && !closing) return;
            lock (sendLock)
                sendChain = sendChain.ContinueWith(_ => send()).Unwrap().ContinueWith(t => { _ = t.Exception; });
        }

        async Task Run()
        {
            try
            {
                await socket.ConnectAsync(Uri, CancellationToken.None);
                UnityEngine.PlayerLoop.Post(() =>
                {
                    IsOpen = true;
                    OnOpen?.Invoke(this);
                });
                var buffer = new byte[16 * 1024];
                var message = new MemoryStream();
                while (true)
                {
                    var r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        if (socket.State == WebSocketState.CloseReceived)
                            await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        var code = (ushort)(r.CloseStatus ?? WebSocketCloseStatus.Empty);
                        var text = r.CloseStatusDescription;
                        UnityEngine.PlayerLoop.Post(() =>
                        {
                            IsOpen = false;
                            OnClosed?.Invoke(this, code, text);
                        });
                        return;
                    }
                    message.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    var data = message.ToArray();
                    message.SetLength(0);
                    if (r.MessageType == WebSocketMessageType.Binary)
                        UnityEngine.PlayerLoop.Post(() => OnBinary?.Invoke(this, data));
                    else
                        UnityEngine.PlayerLoop.Post(() => OnMessage?.Invoke(this, System.Text.Encoding.UTF8.GetString(data)));
                }
            }
            catch (Exception ex)
            {
                UnityEngine.PlayerLoop.Post(() =>
                {
                    IsOpen = false;
                    OnError?.Invoke(this, ex);
                    OnErrorDesc?.Invoke(this, ex.Message);
                });
            }
        }
    }
}
