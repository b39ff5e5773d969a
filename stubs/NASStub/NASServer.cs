// Stand-in for the NAS device: a small HTTPS server that answers the JSON-RPC requests that
// NASAPI sends to https://<host>/nasapi/. Its shares are the folders of one local folder;
// every answer is computed from the request and the settings below. Not the device's firmware.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace NASStub
{
    public class NASSettings
    {
        public int Port = 443;
        public string ShareRoot = "/localhost";
        // user name → password
        public Dictionary<string, string> Accounts = new Dictionary<string, string>();
        // shares that sync with Dropbox; null: every share
        public HashSet<string> SyncShares = null;
        // shares whose Dropbox sync is set up but stopped: TestConnect says available,
        // GetShareUrl answers that sync is unavailable
        public HashSet<string> StoppedShares = new HashSet<string>();
        // a file changed less than this many seconds ago is not uploaded yet
        public int UploadDelay = 0;
        public string SerialNumber = "STUB0001";
        public bool SerialAfterLogin = false;
    }

    public class NASServer
    {
        class RpcError : Exception
        {
            public readonly int Code;
            public readonly string Data;
            public RpcError(int code, string message, string data = null) : base(message) { Code = code; Data = data; }
        }

        readonly NASSettings settings;
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();   // sid → user

        public NASServer(NASSettings settings)
        {
            this.settings = settings;
            listener.Prefixes.Add(string.Format("https://*:{0}/nasapi/", settings.Port));
            MakeCertificate();
        }

        // Like a device on its first start, the stand-in makes itself a self-signed certificate for
        // localhost (with openssl). Mono's HttpListener serves https on a port with the certificate
        // and key it finds for that port in this folder; `cert-sync --user localhost.pem` makes the
        // user's Mono programs trust it.
        public static readonly string CertificateFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");

        void MakeCertificate()
        {
            var pem = Path.Combine(CertificateFolder, "localhost.pem");
            var key = Path.Combine(CertificateFolder, "localhost.key");
            Directory.CreateDirectory(CertificateFolder);
            if (!File.Exists(pem))
                OpenSsl(string.Format("req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost -keyout \"{0}\" -out \"{1}\"", key, pem));
            OpenSsl(string.Format("x509 -outform DER -in \"{0}\" -out \"{1}\"", pem, Path.Combine(CertificateFolder, settings.Port + ".cer")));
            OpenSsl(string.Format("rsa -outform PVK -pvk-none -in \"{0}\" -out \"{1}\"", key, Path.Combine(CertificateFolder, settings.Port + ".pvk")));
        }

        static void OpenSsl(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("openssl " + arguments + ": " + error);
            }
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;   // stopped
            }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var reply = Handle(body);
            var bytes = Encoding.UTF8.GetBytes(reply.ToString());
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public JObject Handle(string body)
        {
            var reply = new JObject { ["jsonrpc"] = "2.0" };
            try
            {
                var query = JObject.Parse(body);
                reply["id"] = query["id"];
                var p = query["params"] as JObject ?? new JObject();
                reply["result"] = Call((string)query["method"], p);
            }
            catch (RpcError e)
            {
                reply["error"] = new JObject { ["code"] = e.Code, ["message"] = e.Message, ["data"] = e.Data };
            }
            catch (Exception e)
            {
                reply["error"] = new JObject { ["code"] = -32700, ["message"] = e.Message };
            }
            return reply;
        }

        JToken Call(string method, JObject p)
        {
            switch (method)
            {
                case "GetNasFeature":
                    if ((string)p["key"] != "SUPPORT_DROPBOX")
                        throw new RpcError(-32602, "Unknown feature");
                    return new JObject { ["key"] = "SUPPORT_DROPBOX", ["value"] = 1 };
                case "Auth.Login":
                    return Login((string)p["username"], (string)p["password"]);
                case "GetPortalInfo":
                    return PortalInfo(settings.SerialAfterLogin ? "" : settings.SerialNumber);
                case "GetPortalInfoAuthNeed":
                    User(p);
                    return PortalInfo(settings.SerialNumber);
                case "Dropbox.TestConnect":
                    User(p);
                    return new JObject { ["is_available"] = Syncs((string)p["share_folder"]) ? 1 : 0 };
                case "Dropbox.GetShareUrl":
                    User(p);
                    return ShareUrl((string)p["share_folder"], (string)p["file_path"]);
                case "Share.GetList":
                    User(p);
                    return ShareList((int?)p["offset"] ?? 0);
                default:
                    throw new RpcError(-32601, "Method not found");
            }
        }

        JObject Login(string user, string password)
        {
            string known;
            if (user == null || !settings.Accounts.TryGetValue(user, out known) || known != password)
                throw new RpcError(-32001, "Invalid user name or password");
            var sid = Guid.NewGuid().ToString("N");
            lock (sessions) { sessions[sid] = user; }
            return new JObject { ["sid"] = sid, ["uid"] = 1000 + settings.Accounts.Keys.ToList().IndexOf(user) };
        }

        string User(JObject p)
        {
            string user;
            lock (sessions)
            {
                if (sessions.TryGetValue((string)p["sid"] ?? "", out user))
                    return user;
            }
            throw new RpcError(-32002, "Invalid session");
        }

        JObject PortalInfo(string serial)
        {
            return new JObject
            {
                ["serial_number"] = serial,
                ["hostname"] = Environment.MachineName,
                ["product_name"] = "NAS stand-in",
                ["is_initial_setting_completed"] = 1,
            };
        }

        string[] Shares()
        {
            return Directory.GetDirectories(settings.ShareRoot).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        bool Syncs(string share)
        {
            return share != null && Shares().Contains(share) && (settings.SyncShares == null || settings.SyncShares.Contains(share));
        }

        JObject ShareUrl(string share, string filePath)
        {
            if (!Syncs(share) || settings.StoppedShares.Contains(share))
                throw new RpcError(-32003, "Dropbox sync unavailable", "Sync unavailable: " + share);
            filePath = (filePath ?? "").TrimStart('/');
            var local = Path.Combine(settings.ShareRoot, share, filePath);
            if (!File.Exists(local) || File.GetLastWriteTimeUtc(local) > DateTime.UtcNow.AddSeconds(-settings.UploadDelay))
                throw new RpcError(-32004, "File not in Dropbox", "Upload pending: " + filePath);
            return new JObject { ["share_url"] = "https://dropbox.example/s/" + Uri.EscapeDataString(share) + "/" + string.Join("/", filePath.Split('/').Select(Uri.EscapeDataString)) };
        }

        JObject ShareList(int offset)
        {
            var shares = Shares();
            var page = new JArray(shares.Skip(offset).Select((name, i) => new JObject { ["share_id"] = offset + i + 1, ["name"] = name }));
            return new JObject { ["count"] = shares.Length, ["length"] = page.Count, ["offset"] = offset, ["shares"] = page };
        }
    }
}
