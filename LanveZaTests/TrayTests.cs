/*
 * Checks TrayForm's link-history menu and Util.GetVersionStringFromFile, and provides Close for
 * other tests that show a TrayForm. After seven links are reported, the private history menu, read
 * by reflection, must list the five newest file names newest first. The item for older history
 * must follow them, and the newest link must appear as the first item's tooltip.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LanveZa;
using Xunit;

namespace LanveZaTests
{
    public class TrayTests
    {
        [Fact]
        public void HistoryMenuHoldsTheNewestLinksNewestFirst()
        {
            ModelCalls.Reset();
            using (var tray = new TrayForm())
            {
                tray.Show();
                for (int i = 1; i <= 7; i++)
                {
                    tray.OnSharedLinkCreated(@"\\localhost\docs\f" + i + ".txt", Model.ModelResult.Success, "https://dropbox.example/s/docs/f" + i + ".txt");
                }
                var menu = (ToolStripMenuItem)typeof(TrayForm).GetField("ItemSharedLinkHist", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);
                var links = menu.DropDownItems.OfType<ToolStripMenuItem>().Select(item => item.Text).ToArray();
                // Seven links were reported but only f7 to f3 are expected, followed by the
                // older-history item.
                Assert.Equal(new[] { "f7.txt", "f6.txt", "f5.txt", "f4.txt", "f3.txt", LanveZa.Properties.Resources.TrayMenuOpenSharedLinkOldHist }, links);
                Assert.Equal("https://dropbox.example/s/docs/f7.txt", menu.DropDownItems[0].ToolTipText);
                Close(tray);
            }
        }

        [Fact]
        public void VersionStringComesFromTheFirstLineOfTheVersionFile()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "2.1.3\nnext line");
            // The test expects only the first line to count, with the dot between its second and
            // third parts dropped: 2.1.3 gives 2.13, while 2.1 stays 2.1.
            Assert.Equal("2.13", Util.GetVersionStringFromFile(file));
            File.WriteAllText(file, "2.1");
            Assert.Equal("2.1", Util.GetVersionStringFromFile(file));
            File.Delete(file);
            // Once the file is deleted, an empty string is expected rather than an exception.
            Assert.Equal("", Util.GetVersionStringFromFile(file));
        }

        // Closed as the program closes it (the icon hidden), after Mono has closed the balloon by a
        // timer of the form's thread; left open, icon and balloon fail when finalized.
        public static void Close(Form tray)
        {
            // Calling DoEvents every 50 ms for two seconds runs pending messages and timers on
            // this thread.
            for (var until = DateTime.Now.AddSeconds(2); DateTime.Now < until; Thread.Sleep(50))
            {
                Application.DoEvents();
            }
            tray.Close();
            // A final DoEvents handles the messages raised by closing before the caller disposes
            // the form.
            Application.DoEvents();
        }
    }
}
