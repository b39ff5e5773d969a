/*
 * Starts LanveZa.exe under mono as a tray process, then runs a second process with /Close,
 * /Install or /Uninstall. The second process must exit with code 0 and the tray must then exit
 * too. Each test instance points MONO_REGISTRY_PATH at its own temporary folder, so the
 * context-menu entry written by /Install can be read there as files, and Dispose deletes that
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace LanveZaTests
{
    // LanveZa.exe started as the program runs: a tray, then a second process with an argument.
    public class SecondStartTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own registry folder.
        /// </summary>
        readonly string registry = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanveZa.exe");

        Process Start(string argument)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + argument) { UseShellExecute = false };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            return Process.Start(info);
        }

        Process StartTray()
        {
            var tray = Start("");
            // Mono's IPC server channel is a socket named after the channel.
            var socket = Path.Combine("/tmp", "LanveZa" + Environment.UserName);
            // Polls every 100 ms, for about 10 seconds at most, until the socket file appears.
            for (int i = 0; i < 100 && !File.Exists(socket); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(socket), "the tray did not start");
            Thread.Sleep(500);
            return tray;
        }

        void Run(string argument)
        {
            using (var client = Start(argument))
            {
                // A client still running after 20 seconds fails the test.
                Assert.True(client.WaitForExit(20000));
                Assert.Equal(0, client.ExitCode);
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(registry))
            {
                Directory.Delete(registry, true);
            }
        }

        [Fact]
        public void CloseEndsTheTray()
        {
            using (var tray = StartTray())
            {
                Run("/Close");
                Assert.True(tray.WaitForExit(10000));
            }
        }

        [Fact]
        public void InstallWritesAndUninstallRemovesTheContextMenuEntry()
        {
            // Mono's file-based registry keeps each key as a folder under the registry path and
            // stores the key's values in values.xml, which is read below.
            var entry = Path.Combine(registry, "ClassesRoot", "*", "shell", LanveZa.Properties.Resources.ContextMenuCreateSharedLink);
            using (var tray = StartTray())
            {
                Run("/Install");
                // /Install also ends the tray, so a fresh tray is started before /Uninstall.
                Assert.True(tray.WaitForExit(10000));
            }
            var values = File.ReadAllText(Path.Combine(entry, "command", "values.xml"));
            // The XML-escaped command value must be the quoted exe path followed by the quoted %1
            // placeholder for the clicked file.
            Assert.Contains("&quot;" + exe + "&quot; &quot;%1&quot;", values);

            using (var tray = StartTray())
            {
                Run("/Uninstall");
                Assert.True(tray.WaitForExit(10000));
            }
            Assert.False(Directory.Exists(entry));
        }
    }
}
