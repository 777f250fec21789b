using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    /// <summary>The server stand-in, in this process, on a free loopback port with its own data.</summary>
    internal sealed class TestServer : IDisposable
    {
        public readonly ScsServer.Server Server;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "scs-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;

        public TestServer(string accounts = "alice secret 1 0 1024")
        {
            Directory.CreateDirectory(Data);
            File.WriteAllText(Path.Combine(Data, "accounts.txt"), accounts + "\n");
            Port = FreePort();
            Server = new ScsServer.Server(Port, Data);
            Server.Start();
        }

        /// <summary>A loopback port where nothing listens.</summary>
        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>Settings as after a first run that signed alice in with that session.</summary>
        public void SignedIn(string sid)
        {
            Settings s = Settings.Default;
            s.isFirstTime = false;
            s.tutorialStep = 3;
            s.server = "127.0.0.1";
            s.port = Port.ToString();
            s.username = s.userDisplayName = "alice";
            s.baseURL = "127.0.0.1:" + Port + "/web.php/1/alice";
            s.isLogin = sid != null;
            s.sid = sid ?? "";
            s.Save();
        }

        /// <summary>A live session of alice, made on the server as a login would.</summary>
        public string Session()
        {
            string sid = Guid.NewGuid().ToString("N");
            Server.Stored.Sessions[sid] = "alice";
            return sid;
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}
