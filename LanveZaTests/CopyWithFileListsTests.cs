/*
 * Runs CopyWithFileLists.exe under mono from the test output folder and checks its effect on disk
 * and its standard output. The install test builds a nested source tree under a unique name,
 * installs it and reads the list file the tool writes. It then uninstalls from that list and
 * checks what is left. The other test checks the messages for too few arguments and for an unknown
 * mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace LanveZaTests
{
    // CopyWithFileLists.exe started with mono as the installer runs it; relative paths are taken
    // from the exe's folder.
    public class CopyWithFileListsTests
    {
        readonly string folder = AppDomain.CurrentDomain.BaseDirectory;

        string Run(string arguments)
        {
            // The exe path is quoted so that a folder with spaces stays one argument. The
            // remaining arguments are passed through unchanged.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "CopyWithFileLists.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(info))
            {
                // Output is read to the end before WaitForExit, because waiting first could block
                // if the child fills the redirected pipe.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void InstallCopiesTheTreeAndUninstallRemovesItAgain()
        {
            // A fresh GUID prefix keeps each run's source, destination and list file apart from
            // leftovers of earlier runs.
            var name = Guid.NewGuid().ToString("N");
            var src = Path.Combine(folder, name + "src");
            var dst = Path.Combine(folder, name + "dst");
            Directory.CreateDirectory(Path.Combine(src, "a", "b"));
            File.WriteAllText(Path.Combine(src, "top.txt"), "1");
            File.WriteAllText(Path.Combine(src, "a", "mid.txt"), "2");
            File.WriteAllText(Path.Combine(src, "a", "b", "deep.txt"), "3");

            Run("/install " + name + "src " + name + "dst " + name + ".txt");

            Assert.Equal("3", File.ReadAllText(Path.Combine(dst, "a", "b", "deep.txt")));
            // Blank lines are dropped. Exactly three entries must remain, one per copied file, and
            // each must name an existing file.
            var listed = File.ReadAllLines(Path.Combine(folder, name + ".txt")).Where(line => line != "").ToArray();
            Assert.Equal(3, listed.Length);
            Assert.All(listed, path => Assert.True(File.Exists(path)));

            Run("/uninstall " + name + ".txt");

            // After uninstall the listed files and the destination folder must be gone, while the
            // source tree stays in place.
            Assert.All(listed, path => Assert.False(File.Exists(path)));
            Assert.False(Directory.Exists(dst));
            Assert.True(File.Exists(Path.Combine(src, "a", "b", "deep.txt")));
            Directory.Delete(src, true);
            File.Delete(Path.Combine(folder, name + ".txt"));
        }

        [Fact]
        public void MissingArgumentsAndUnknownModeAreReported()
        {
            // Trim removes the line ending of the tool's output. Both no arguments and two
            // arguments count as too few.
            Assert.Equal("Invalid Arguments", Run("").Trim());
            Assert.Equal("Invalid Arguments", Run("/install src dst").Trim());
            Assert.Equal("Invalid Mode", Run("/copy src dst list").Trim());
        }
    }
}
