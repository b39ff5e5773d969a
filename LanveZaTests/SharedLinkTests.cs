/*
 * Checks Model.CreateSharedLink end to end against a StubNas. A file in a registered share must
 * give Progress first and then Success with the link the server builds. A missing file and a share
 * with stopped sync must map to their failure results. A link reported to TrayForm must survive a
 * settings save and load in the history.
 */
using System;
using System.IO;
using System.Linq;
using LanveZa;
using Xunit;

namespace LanveZaTests
{
    public class SharedLinkTests
    {
        static string NasPath(StubNas nas, string pathInShare)
        {
            // Builds a UNC path from the server's host:port and a backslash path inside a share.
            // For example, Host localhost:5000 with docs\a.txt gives \\localhost:5000\docs\a.txt.
            return @"\\" + nas.Host + @"\" + pathInShare;
        }

        [Fact]
        public void LinkForANestedFileOfARegisteredShareIsReportedAfterProgress()
        {
            ModelCalls.Reset();
            using (var nas = new StubNas("docs").Start())
            {
                Directory.CreateDirectory(Path.Combine(nas.Root, "docs", "mydocs"));
                File.WriteAllText(Path.Combine(nas.Root, "docs", "mydocs", "a.txt"), "a");
                Assert.Equal(Model.ModelResult.Success, ModelCalls.Register(nas.Host, "docs", "alice", "secret").Item1);

                var messages = ModelCalls.CreateSharedLink(NasPath(nas, @"docs\mydocs\a.txt"));

                Assert.Equal(Model.ModelResult.Progress, messages[0].Item1);
                // The expected link shows the nested path in slash form, with share and path
                // escaped as the server builds them.
                Assert.Equal(Tuple.Create(Model.ModelResult.Success, "https://dropbox.example/s/docs/mydocs/a.txt"), messages.Last());
            }
        }

        [Fact]
        public void UploadAndSyncErrorsOfTheNasMapToTheirResults()
        {
            ModelCalls.Reset();
            using (var nas = new StubNas("docs", "stopped").Start())
            {
                Assert.Equal(Model.ModelResult.Success, ModelCalls.Register(nas.Host, "docs", "alice", "secret").Item1);
                Assert.Equal(Model.ModelResult.Success, ModelCalls.Register(nas.Host, "stopped", "alice", "secret").Item1);
                File.WriteAllText(Path.Combine(nas.Root, "stopped", "b.txt"), "b");
                // Marking the share stopped only after registering still lets registration pass,
                // because the server's sync test ignores StoppedShares and only the link request
                // checks it.
                nas.Settings.StoppedShares.Add("stopped");

                // missing.txt does not exist, so the server refuses the link as not yet uploaded.
                Assert.Equal(Model.ModelResult.Failed_DROPBOX_SYNC_UPLOAD, ModelCalls.CreateSharedLink(NasPath(nas, @"docs\missing.txt")).Last().Item1);
                Assert.Equal(Model.ModelResult.Failed_DROPBOX_SYNC_UNAVAILABLE, ModelCalls.CreateSharedLink(NasPath(nas, @"stopped\b.txt")).Last().Item1);
            }
        }

        [Fact]
        public void LinkReportedToTheTrayIsInTheHistoryAfterSaveAndLoad()
        {
            ModelCalls.Reset();
            using (var tray = new TrayForm())
            {
                tray.Show();
                tray.OnSharedLinkCreated(@"\\localhost\docs\a.txt", Model.ModelResult.Success, "https://dropbox.example/s/docs/a.txt");
                TrayTests.Close(tray);
            }

            // Reset between save and load empties the pools, so the history checked below can only
            // come from the saved settings.
            Model.GetInstance.SaveSettings();
            ModelCalls.Reset();
            Model.GetInstance.LoadSettings();

            Assert.Equal(new[] { Tuple.Create(@"\\localhost\docs\a.txt", "https://dropbox.example/s/docs/a.txt") }, Model.GetInstance.sharedLinkPool.Data);
        }
    }
}
