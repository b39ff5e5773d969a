/*
 * Wraps a NASServer for tests. The constructor creates a temporary folder with one subfolder per
 * share, picks a free loopback port and registers the one test account. Start creates and starts
 * the server, and Dispose stops it and deletes the folder. The server reads Settings on each
 * request, so shares' sync flags can change during a test, but the port must be settled before
 * Start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NASStub;

namespace LanveZaTests
{
    // The NAS stand-in on a free port, its shares in a scratch folder; it speaks https.
    public sealed class StubNas : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        public readonly NASSettings Settings = new NASSettings();
        public string Host { get { return "localhost:" + Settings.Port; } }
        NASServer server;
        /// <summary>
        /// Static, so cert-sync runs at most once per test process.
        /// </summary>
        static bool trusted;

        public StubNas(params string[] shares)
        {
            foreach (var share in shares)
            {
                Directory.CreateDirectory(Path.Combine(Root, share));
            }
            // Port 0 lets the OS pick a free port. The probe is stopped at once so that NASServer
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Settings.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Settings.ShareRoot = Root;
            Settings.Accounts["alice"] = "secret";
        }

        public StubNas Start()
        {
            server = new NASServer(Settings);
            if (!trusted)
            {
                // The stand-in's certificate is trusted as the README has the user trust it.
                Process.Start("cert-sync", "--quiet --user \"" + Path.Combine(NASServer.CertificateFolder, "localhost.pem") + "\"").WaitForExit();
                trusted = true;
            }
            server.Start();
            return this;
        }

        public void Dispose()
        {
            // server is null if Start was never called.
            server?.Stop();
            Directory.Delete(Root, true);
        }
    }
}
