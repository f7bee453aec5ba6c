using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>Runs the stand-in game server and the Player (the game as it starts) as processes.</summary>
    public sealed class GameServer : IDisposable
    {
        Process process;
        public int Port { get; private set; }
        public readonly System.Text.StringBuilder Log = new System.Text.StringBuilder();
        public string Url => "http://127.0.0.1:" + Port + "/game";

        /// <summary>Starts the server; settings are its environment variables, e.g. ("GAME_SERVER_SIGN7_DAYS", "0").</summary>
        // A free port can be taken again before the server binds it (by the server of a test running beside this one):
        // the server is started until it says it listens, on a new port each time its own start fails.
        public GameServer(params (string name, string value)[] settings)
        {
            for (int attempt = 0; attempt < 5; attempt++)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                Port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                process = GameRun.Start("GameServer", Port.ToString(), info => { foreach (var (name, value) in settings) info.Environment[name] = value; });
                process.OutputDataReceived += (s, e) => { lock (Log) Log.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { lock (Log) Log.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                for (int i = 0; i < 100 && !process.HasExited; i++)
                {
                    lock (Log) if (Log.ToString().Contains("GameServer on http://127.0.0.1:" + Port + "/")) return;
                    Thread.Sleep(100);
                }
                Dispose();
            }
            throw new InvalidOperationException("the game server did not start");
        }

        public void Dispose()
        {
            try { process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
        }
    }

    public static class GameRun
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        internal static Process Start(string project, string args, Action<ProcessStartInfo> env)
        {
            var here = new DirectoryInfo(AppContext.BaseDirectory);
            // GAME_BUILD_DIR: the --artifacts-path the projects were built with, if any.
            string built = Environment.GetEnvironmentVariable("GAME_BUILD_DIR");
            string dll = built == null ? Path.Combine(Root, "stubs", project, "bin", here.Parent.Name, "net10.0", project + ".dll")
                : Path.Combine(built, "bin", project, here.Name, project + ".dll");
            var info = new ProcessStartInfo("dotnet", dll + " " + args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            env?.Invoke(info);
            return Process.Start(info);
        }

        /// <summary>A new user who has won level 1 on this server: the next Play with the returned dir enters the main hall.</summary>
        public static string KnownUser(GameServer server)
        {
            string dir = NewDataDir();
            Play(dir, server, LevelJobTests.WinFirstLevel);
            return dir;
        }

        /// <summary>Levels 2 up to below this one are won (3 stars) in the saved data: the next start sends the wins to the server and plays on at this level.</summary>
        public static void WonLevelsBelow(string dir, int level)
        {
            foreach (string db in Directory.GetFiles(dir, "privenia_tap_db_*.db"))
                using (var c = new SQLite.SQLiteConnection(db))
                {
                    // Unsent action logs (DBGameLogManager, operation 5 = a level won), numbered past the ones sent.
                    for (int l = 2; l < level; l++)
                        c.Execute("insert into tb_gameLog (Id, OpType, Param1, Param2, Param3, Param4) values (?, 5, ?, 3, 0, 0)", 100000 + l, l);
                    c.Execute("update tb_bag set Amount = ? where Id = 17", level);
                }
        }

        /// <summary>Plays these lines in the main hall of a known user on a server of its own.</summary>
        public static string InHall(params string[] lines)
        {
            using var server = new GameServer();
            string dir = KnownUser(server);
            var all = new string[lines.Length + 1];
            all[0] = "wait 8";
            lines.CopyTo(all, 1);
            return Play(dir, server, all);
        }

        /// <summary>A fresh folder for one player's saved data (PlayerPrefs, database, SDK user).</summary>
        public static string NewDataDir() => Directory.CreateTempSubdirectory("ixrolia").FullName;

        /// <summary>Runs the Player with these input lines (a final quit is added) and returns what it printed.</summary>
        public static string Play(string dataDir, GameServer server, params string[] lines)
        {
            using var p = Start("Player", "", info =>
            {
                info.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataDir;
                // Without a server the game is pointed at a port where nothing listens.
                info.Environment["GAME_SERVER_URL"] = server?.Url ?? "http://127.0.0.1:9/game";
            });
            var output = new System.Text.StringBuilder();
            p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            foreach (var line in lines) p.StandardInput.WriteLine(line);
            p.StandardInput.WriteLine("quit");
            if (!p.WaitForExit(180000)) { p.Kill(true); throw new TimeoutException("the player did not quit:\n" + output); }
            p.WaitForExit();
            lock (output) return output.ToString();
        }
    }
}
