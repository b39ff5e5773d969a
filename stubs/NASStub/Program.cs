// Starts the NAS stand-in (see NASServer.cs) until it is stopped (Ctrl+C).
// NASStub.exe [--port 443] [--root /localhost] [--account user:password]... [--sync share,share]
//             [--stopped share,share] [--upload-delay seconds] [--serial STUB0001] [--serial-after-login]
using System;
using System.Collections.Generic;
using System.Threading;

namespace NASStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            var settings = new NASSettings();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": settings.Port = int.Parse(args[++i]); break;
                    case "--root": settings.ShareRoot = args[++i]; break;
                    case "--account":
                        var pair = args[++i].Split(new[] { ':' }, 2);
                        settings.Accounts[pair[0]] = pair.Length > 1 ? pair[1] : "";
                        break;
                    case "--sync": settings.SyncShares = new HashSet<string>(args[++i].Split(',')); break;
                    case "--stopped": settings.StoppedShares = new HashSet<string>(args[++i].Split(',')); break;
                    case "--upload-delay": settings.UploadDelay = int.Parse(args[++i]); break;
                    case "--serial": settings.SerialNumber = args[++i]; break;
                    case "--serial-after-login": settings.SerialAfterLogin = true; break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            var server = new NASServer(settings);
            server.Start();
            Console.WriteLine("NAS stand-in on port {0}, shares in {1}", settings.Port, settings.ShareRoot);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
