// Stand-in for the game server: listens on 127.0.0.1, answers POST /game batches and runs the guild WebSocket at /union.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using PAccount;

namespace GameServer
{
    // What a handler sees: the caller's account (null before login) and the envelope's account block; Error fails the whole batch.
    class Ctx
    {
        public Account Acc;
        public PDef.Account Env;
        public int Error;
    }

    static partial class Handlers
    {
        public static readonly Dictionary<int, Func<Ctx, byte[], IMessage>> Http = new Dictionary<int, Func<Ctx, byte[], IMessage>>();

        static void On<T>(P.Id id, Func<Ctx, T, IMessage> f) where T : IMessage, new()
        {
            Http[(int)id] = (c, b) => f(c, Frame.Parse<T>(b));
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            Store.Port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            // GAME_SERVER_SIGN7_DAYS: days the 7-day sign-in runs (7 unless given); GAME_SERVER_BUFFS: the buff schedule,
            // entries "buffId,start,end,lowLevel,highLevel" (times ISO 8601) split by ';' (none unless given).
            if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_SIGN7_DAYS"), out int days)) Store.Sign7Days = days;
            foreach (string entry in (Environment.GetEnvironmentVariable("GAME_SERVER_BUFFS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var f = entry.Split(',');
                Store.Buffs.Add(new PFeatures.BuffActivityInfo
                {
                    BuffId = (PFeatures.ActivityBuffId)int.Parse(f[0]), StartTime = DateTimeOffset.Parse(f[1]).ToUnixTimeMilliseconds(),
                    EndTime = DateTimeOffset.Parse(f[2]).ToUnixTimeMilliseconds(), LowLevel = int.Parse(f[3]), HighLevel = int.Parse(f[4]),
                });
            }
            Handlers.RegisterAccount();
            Handlers.RegisterFeatures();
            Guild.Register(Handlers.Http);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Store.Port + "/");
            listener.Start();
            Console.WriteLine("GameServer on http://127.0.0.1:" + Store.Port + "/game, guild socket ws://127.0.0.1:" + Store.Port + "/union");
            while (true)
            {
                var ctx = listener.GetContext();
                Task.Run(() => Serve(ctx));
            }
        }

        static async Task Serve(HttpListenerContext hc)
        {
            try
            {
                string path = hc.Request.Url.AbsolutePath;
                if (path == "/union" && hc.Request.IsWebSocketRequest)
                {
                    var ws = (await hc.AcceptWebSocketAsync(null)).WebSocket;
                    long.TryParse(hc.Request.QueryString["uid"], out long uid);
                    await Guild.Run(ws, uid);
                    return;
                }
                if (path == "/game" && hc.Request.HttpMethod == "POST")
                {
                    var ms = new MemoryStream();
                    await hc.Request.InputStream.CopyToAsync(ms);
                    byte[] reply = Batch(ms.ToArray());
                    hc.Response.ContentType = "application/octet-stream";
                    await hc.Response.OutputStream.WriteAsync(reply, 0, reply.Length);
                }
                else hc.Response.StatusCode = 404;
                hc.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                try { hc.Response.StatusCode = 500; hc.Response.Close(); } catch { }
            }
        }

        // One CTS_Protocol_MSG in, one STC_Protocol_MSG out with one response per request, in order.
        static byte[] Batch(byte[] data)
        {
            var rsp = new STC_Protocol_MSG();
            if (!Frame.Decode(data, out int id, out byte[] body) || id != (int)P.Id.CtsProtocol)
            {
                rsp.ErrorCode = 5;
                return Frame.Encode((int)P.Id.StcProtocol, rsp);
            }
            var req = Frame.Parse<CTS_Protocol_MSG>(body);
            var env = req.Account ?? new PDef.Account();
            rsp.MaxSeq = (int)env.Seq;
            lock (Store.Lock)
            {
                var ctx = new Ctx { Env = env };
                bool login = req.MsgIdAll.Contains((int)P.Id.CtsAccountLogin) || req.MsgIdAll.Contains((int)P.Id.CtsAccountSuperLogin);
                if (!login)
                {
                    long.TryParse(env.UserId, out long uid);
                    if (!Store.Accounts.TryGetValue(uid, out ctx.Acc)) rsp.ErrorCode = 2;
                    else if (ctx.Acc.Token != env.Token) rsp.ErrorCode = 3;
                }
                for (int i = 0; i < req.MsgIdAll.Count && rsp.ErrorCode == 0; i++)
                {
                    int mid = req.MsgIdAll[i];
                    IMessage answer = Handlers.Http.TryGetValue(mid, out var h) ? h(ctx, req.RequestAll[i].ToByteArray()) : null;
                    rsp.ErrorCode = ctx.Error;
                    if (answer == null && ctx.Error == 0) Console.WriteLine("no handler for " + mid);
                    rsp.MsgIdAll.Add(mid + 1);
                    rsp.ResponseAll.Add(answer == null ? ByteString.Empty : answer.ToByteString());
                }
                Console.WriteLine("batch user " + (ctx.Acc?.UserId ?? 0) + " [" + string.Join(",", req.MsgIdAll) + "] -> " + rsp.ErrorCode);
            }
            if (rsp.ErrorCode != 0) { rsp.MsgIdAll.Clear(); rsp.ResponseAll.Clear(); }
            return Frame.Encode((int)P.Id.StcProtocol, rsp);
        }
    }
}
