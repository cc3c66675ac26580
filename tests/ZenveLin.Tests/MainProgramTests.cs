/*
 * Tests the main program's background jobs and the main window. These include the tray behaviour,
 * the daily schedule that collects every workbook device, the hourly upload of failed logs to the
 * FTP folder, the auto update that restarts the program, rule file downloads, the once-per-version
 * notice and the hourly workbook refresh. Jobs that run on a timer are made due by setting their
 * private time fields back one second through reflection, and then run at once. Every shared file
 * a test changes (workbook, schedule, update config) is saved first and restored in finally.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using zenvelin;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class MainProgramTests
    {
        /// <summary>
        /// Folder where the FTP server stores uploaded files; FtpHas reads it directly.
        /// </summary>
        const string FtpRoot = "/srv/zenvelin-ftp";

        static string Workspace => Path.Combine(TestHelper.AppPath, "workspace");

        /// <summary>
        /// Creates the workspace if needed and writes the log in the program's own encoding, so the
        /// program reads it as its own.
        /// </summary>
        public static string WriteLog(string name, string content)
        {
            Directory.CreateDirectory(Workspace);
            string path = Path.Combine(Workspace, name);
            File.WriteAllText(path, content, EncodingHelper.GetEncoding());
            return path;
        }

        static bool WaitUntil(Func<bool> condition, int seconds = 60) => TestHelper.WaitUntil(condition, seconds);

        /// <summary>
        /// True when any uploaded file contains the text; each test puts a unique host name in its
        /// logs so the match is its own.
        /// </summary>
        public static bool FtpHas(string text)
        {
            return Directory.GetFiles(FtpRoot).Any(f => File.ReadAllText(f, EncodingHelper.GetEncoding()).Contains(text));
        }

        [Fact]
        public void MainWindowShowsAtFullSizeHidesToTheTrayAndComesBack()
        {
            TestHelper.OnUi(() =>
            {
                var form = TestHelper.MainWindow();
                // The tray icon is a private field of MainFormBase, read by reflection.
                var tray = (NotifyIcon)typeof(MainFormBase).GetField("notifyIcon1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(new Size(800, 470), form.ClientSize);
                // 8 pixels in from the right edge of the window without its border.
                Assert.Equal(form.Width - 8, form.Controls["PictureBox1"].Right);
                // PictureBox0 sits 2 pixels above the top edge.
                Assert.Equal(0, form.Controls["PictureBox0"].Top + 2);
                Assert.Equal(new Size(644, 442), form.LeftMainSplitterPanel.ClientSize);
                // The window region keeps (Width-4, 1) and drops (Width-1, 0), so the top-right
                // corner is cut off.
                Assert.True(form.Region.IsVisible(form.Width - 4, 1) && !form.Region.IsVisible(form.Width - 1, 0));

                // Closing only hides the window and shows the tray icon; the form still exists and
                // can be shown again.
                form.Close();
                Assert.False(form.Visible);
                Assert.True(tray.Visible);

                tray.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text.StartsWith("显示主界面")).PerformClick();
                Assert.True(form.Visible);
                Assert.False(tray.Visible);
                return true;
            });
        }

        [Fact]
        public void DueScheduleCollectsEachWorkbookDeviceAndOneNotDueDoesNothing()
        {
            string workbook = ExcelHelper.FileAllName, error = "";
            File.Copy(workbook, workbook + ".bak", true);
            // The schedule file is read first so finally can write it back.
            string schedule = Path.Combine(TestHelper.AppPath, "netAssess.xml"), shipped = File.ReadAllText(schedule);
            // A unique host name keeps this run's logs apart from logs left by earlier runs.
            string host = "Sched" + DateTime.Now.Ticks;
            var device = TestHelper.StartDevice("--host", host);
            try
            {
                ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = DevType.str_low, m_userName = "admin", m_password = "admin" }, ref error);
                // The texts of this device's logs, read as the program reads, sharing the writes of
                // the collection going on.
                Func<string[]> logs = () => Directory.GetFiles(Workspace, "127.0.0.1_23_*.txt").Select(FileHelper.ReadFileString).Where(text => text.Contains(host + "#")).ToArray();
                // Keeps the written minute current while the check runs: at second 55 it sleeps
                // (61-55)*1000 ms and lands at second 1 of the next minute.
                if (DateTime.Now.Second > 50) Thread.Sleep((61 - DateTime.Now.Second) * 1000);
                string xml = "<root><netAssess period=\"每天\" startTime=\"{0}\" endTime=\"{0}\" isStart=\"Y\" /></root>";

                // Start and end two hours ahead: not due now, so three seconds later there is no
                // log.
                File.WriteAllText(schedule, string.Format(xml, DateTime.Now.AddHours(2).ToString("HH:mm")));
                TimeAssess.Start();
                Thread.Sleep(3000);
                Assert.Empty(logs());

                // Start and end at the current minute makes the schedule due, so the workbook
                // device is collected.
                File.WriteAllText(schedule, string.Format(xml, DateTime.Now.ToString("HH:mm")));
                TimeAssess.Start();
                Assert.True(WaitUntil(() => logs().Any(text => text.Contains("Syslog logging"))));
            }
            finally
            {
                device.Kill();
                File.Copy(workbook + ".bak", workbook, true);
                File.WriteAllText(schedule, shipped);
            }
        }

        [Fact]
        public void ScheduleTimeIsDrawnFromTheWholeWindow()
        {
            // 40 draws from the 02:00 to 02:30 window.
            var times = Enumerable.Range(0, 40).Select(i => DateTimeHelper.GetRandomTime("02:00", "02:30").TimeOfDay).ToList();

            // Each draw must lie between 120 and 150 minutes, and at least one must be after 125,
            // so the draws are not all bunched at the start.
            Assert.All(times, time => Assert.InRange(time, TimeSpan.FromHours(2), TimeSpan.FromMinutes(150)));
            Assert.Contains(times, time => time > TimeSpan.FromMinutes(125));
        }

        /// <summary>
        /// The hourly job of the minute loop, its hour up: with the saved user details it sends the
        /// logs whose upload failed ("_0"; others count as sent), without them nothing.
        /// </summary>
        [Fact]
        public void HourlyUploadSendsWorkspaceLogsOnlyWithUserDetails()
        {
            string host = "Hourly" + DateTime.Now.Ticks, dottedHost = host + "d";
            // The _0 ending marks a log whose upload failed.
            string log = WriteLog("hourly-log_0.txt", "hostname " + host + "\r\nshow version\r\n");
            // A failed upload whose name has dots, as a device address gives it.
            string dotted = WriteLog("hourly-127.0.0.1_0.txt", "hostname " + dottedHost + "\r\nshow version\r\n");

            // Without the user file the hourly job sends nothing, so the log stays and FTP never
            // sees its host.
            StorageHelper.DeleteFile(Setting.m_user_ini);
            HourlyUpload();
            Thread.Sleep(3000);
            Assert.True(File.Exists(log));
            Assert.False(FtpHas("hostname " + host));

            StorageHelper.WriteLine(Setting.m_user_ini, true, "tester");
            StorageHelper.WriteLine(Setting.m_phone_ini, true, "13800000000");
            StorageHelper.WriteLine(Setting.m_buyser_ini, true, "end-user");
            // The upload name takes the province saved last.
            StorageHelper.WriteLine(Setting.m_uploaderProvince_ini, false, "旧省区");
            StorageHelper.WriteLine(Setting.m_uploaderProvince_ini, true, "新省区");
            HourlyUpload();
            // Both failed logs are sent, including the one with dots in its name.
            Assert.True(WaitUntil(() => FtpHas("hostname " + host) && FtpHas("hostname " + dottedHost)));
            // After the upload a renamed copy stays in the workspace: its name is built from the
            // saved user details and ends in _1.
            Assert.True(WaitUntil(() => Directory.GetFiles(Workspace, "终端(end-user)_设备名(" + host + ")*省区(新省区)_姓名(tester)_电话(13800000000)_1.txt").Length == 1));
            Assert.False(File.Exists(log));
            Assert.False(File.Exists(dotted));
        }

        static void HourlyUpload()
        {
            // m_time is set one second in the past so the job counts as due, then Excute runs it
            // on this thread.
            typeof(TimeUploadLog).GetField("m_time", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(TimeUploadLog.Instance(), DateTime.Now.AddSeconds(-1));
            TimeUploadLog.Instance().Excute();
        }

        [Fact]
        public void AutoUpdateOnThe1stStartsTheUpdaterWhichRestartsTheProgram()
        {
            string folder = TestHelper.NewFolder();
            // The update source lists no files; the local HTTP server serves this folder.
            File.WriteAllText(Path.Combine(folder, "AutoUpdate.xml"), "<Source></Source>");
            var server = TestHelper.StartHttpServer(folder);
            // With no record of an update done, the program treats today's update as still to do.
            StorageHelper.DeleteFile("autoUpdateInfo.txt");
            // In a session of its own, whose id is that of the process started here: the updater
            // and the restarted program are found and stopped by it.
            var main = Process.Start(new ProcessStartInfo("setsid", "faketime -f \"@2027-01-01 10:00:00\" mono 网络健康检查.exe")
            {
                UseShellExecute = false,
                WorkingDirectory = TestHelper.AppPath
            });
            // setsid makes the started process lead a new session, so its pid is the session id
            // that pgrep and pkill use.
            int session = main.Id;
            try
            {
                // The first program must exit within 60 seconds, leaving the update to the
                // updater.
                Assert.True(main.WaitForExit(60000));
                Assert.True(WaitUntil(() => Pgrep(session, "网络健康检查.exe auto") && !Pgrep(session, "Update.exe")));
                // Checks again five seconds later: the restarted program is still running and the
                // updater has not come back.
                Thread.Sleep(5000);
                Assert.True(Pgrep(session, "网络健康检查.exe auto"));
                Assert.False(Pgrep(session, "Update.exe"));
            }
            finally
            {
                server.Kill();
                // pkill -s stops every process left in that session.
                Process.Start("pkill", "-s " + session).WaitForExit();
                // Today's update is marked done, so no main window of this run updates on a real 1st or 15th.
                StorageHelper.WriteLine("autoUpdateInfo.txt", false, DateTime.Now.ToString());
            }
        }

        [Fact]
        public void NewRuleVersionDownloadsTheListedRuleFilesOnce()
        {
            string config = Path.Combine(TestHelper.AppPath, "UpdateConfig.ini"), original = File.ReadAllText(config);
            string folder = TestHelper.NewFolder(), rule = Path.Combine(TestHelper.AppPath, "rule-test.ini");
            File.WriteAllText(Path.Combine(folder, "RuleUpdate.xml"), "<Source><File name=\"rule-test.ini\" /></Source>");
            var server = TestHelper.StartHttpServer(folder);
            try
            {
                // Replaces Version=0 in the RuleUpdate section with a unique, larger number. This
                // needs the config to contain exactly that text with \n line endings.
                File.WriteAllText(config, original.Replace("[RuleUpdate]\nVersion=0", "[RuleUpdate]\nVersion=" + DateTime.Now.Ticks));
                // A file that cannot be fetched leaves the version to be tried again.
                new RuleUpdate().AutoUpdate();
                Assert.False(File.Exists(rule));

                File.WriteAllText(Path.Combine(folder, "rule-test.ini"), "show version\n");
                new RuleUpdate().AutoUpdate();
                // Once the server has the file, the same version downloads it to the program
                // folder.
                Assert.Equal("show version\n", File.ReadAllText(rule));

                File.Delete(rule);
                // The version is now recorded as done, so a deleted rule file is not fetched
                // again.
                new RuleUpdate().AutoUpdate();
                Assert.False(File.Exists(rule));
            }
            finally
            {
                server.Kill();
                File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void WhatsNewTextIsShownOncePerVersion()
        {
            string config = Path.Combine(TestHelper.AppPath, "UpdateConfig.ini"), original = File.ReadAllText(config);
            try
            {
                string version = DateTime.Now.Ticks.ToString();
                // Sets a new version number with a notice text, again by exact text replacement.
                File.WriteAllText(config, original.Replace("[VersionInstruction]\nVersion=0\nText=", "[VersionInstruction]\nVersion=" + version + "\nText=新的检测项"));
                // BeginInvoke so the modal box does not block the test thread; AnswerMessageBox
                // finds it by the title, which ends in the version.
                TestHelper.Ui.BeginInvoke(new Action(() => versionHelper.CheckUpdateVersionInstruction()));
                Assert.Equal("新的检测项", TestHelper.AnswerMessageBox("更新内容 " + version, DialogResult.OK));

                // The same version a second time shows nothing and returns false.
                Assert.False(TestHelper.OnUi(() => versionHelper.CheckUpdateVersionInstruction()));
            }
            finally
            {
                File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void WorkbookRefreshReturnsTheChangedRows()
        {
            string workbook = ExcelHelper.FileAllName, error = "";
            File.Copy(workbook, workbook + ".bak", true);
            try
            {
                ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.4", m_port = "Telnet(23)" }, ref error);
                Assert.Contains(ExcelHelper.Read(), d => d.m_ipAddress == "127.0.0.4");
                // A device the program writes is read at once.
                ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.5", m_port = "SSH(22)" }, ref error);
                Assert.Contains(ExcelHelper.Read(), d => d.m_ipAddress == "127.0.0.5" && d.m_port == "SSH(22)");

                // The workbook changed from outside (here: back as it was) comes with the refresh.
                File.Copy(workbook + ".bak", workbook, true);
                ExcelHelper.AutoUpdateExcelData();
                Assert.Contains(ExcelHelper.Read(), d => d.m_ipAddress == "127.0.0.5");

                // The forced refresh rereads the file, so the new device disappears.
                Refresh();

                Assert.DoesNotContain(ExcelHelper.Read(), d => d.m_ipAddress == "127.0.0.5");
            }
            finally
            {
                File.Copy(workbook + ".bak", workbook, true);
                Refresh();
            }
        }

        /// <summary>
        /// The refresh of the minute loop once its hour is up.
        /// </summary>
        internal static void Refresh()
        {
            // The private static time is set one second in the past, so AutoUpdateExcelData finds
            // its hour up and rereads the workbook.
            typeof(ExcelHelper).GetField("m_updateExcelDataTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now.AddSeconds(-1));
            ExcelHelper.AutoUpdateExcelData();
        }

        static bool Pgrep(int session, string text)
        {
            // pgrep matches the full command line of processes in the session and exits with 0
            // when one matches.
            var p = Process.Start(new ProcessStartInfo("pgrep", "-s " + session + " -f \"" + text + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Reading all output before WaitForExit keeps a full output pipe from blocking pgrep.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode == 0;
        }
    }
}
