/*
 * Tests the updater by serving a folder over HTTP. RunUpdate writes an AutoUpdate.xml listing the
 * given files into the folder, starts the server on it, and runs UpdateApplication until its
 * lblMsg report has enough lines. The tests then check the files copied into AppPath and the
 * report text.
 */
using System.IO;
using Update;
using Xunit;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class UpdaterTests
    {
        /// <summary>
        /// Runs the updater form against AutoUpdate.xml listing files, until its report has a line
        /// for each; the restart of a main program that is not there fails instead of exiting.
        /// </summary>
        static string RunUpdate(string folder, params string[] files)
        {
            string xml = "<Source>";
            // Files a and b give <Source><File name="a" /><File name="b" /></Source>.
            foreach (var file in files) xml += "<File name=\"" + file + "\" />";
            File.WriteAllText(Path.Combine(folder, "AutoUpdate.xml"), xml + "</Source>");
            var server = TestHelper.StartHttpServer(folder);
            try
            {
                string report = "";
                TestHelper.RunForm(() => new UpdateApplication(false, true) { m_mainProgramName = "absent-main.exe" },
                    f => (report = TestHelper.Find<System.Windows.Forms.Control>(f, "lblMsg").Text).Split('\n').Length > files.Length + 1);
                return report;
            }
            finally
            {
                // The server is killed even when RunForm throws.
                server.Kill();
            }
        }

        [Fact]
        public void DownloadsEachListedFileIntoItsFolder()
        {
            string folder = TestHelper.NewFolder();
            File.WriteAllText(Path.Combine(folder, "upd-a.txt"), "first");
            File.WriteAllText(Path.Combine(folder, "upd-b.txt"), "second");

            string report = RunUpdate(folder, "upd-a.txt", "upd-b.txt");

            Assert.Equal("first", File.ReadAllText(Path.Combine(TestHelper.AppPath, "upd-a.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(TestHelper.AppPath, "upd-b.txt")));
            // The first line of the report is the overall outcome.
            Assert.StartsWith("更新成功", report);
            Assert.Contains("upd-a.txt\t更新成功", report);
            Assert.Contains("upd-b.txt\t更新成功", report);
        }

        [Fact]
        public void FileTheServerLacksFailsTheUpdate()
        {
            string folder = TestHelper.NewFolder();
            File.WriteAllText(Path.Combine(folder, "upd-c.txt"), "third");

            // upd-missing.txt is listed but not written into the folder, so the server cannot
            // supply it.
            string report = RunUpdate(folder, "upd-c.txt", "upd-missing.txt");

            Assert.StartsWith("更新失败", report);
            Assert.Contains("upd-c.txt\t更新成功", report);
            Assert.Contains("upd-missing.txt", report);
            // A download that failed leaves no file behind in AppPath.
            Assert.False(File.Exists(Path.Combine(TestHelper.AppPath, "upd-missing.txt")));
        }
    }
}
