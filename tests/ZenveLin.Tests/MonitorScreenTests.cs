/*
 * Covers 实时监控, both through its screens and through single monitor classes. OpenMonitor empties
 * the 实时监控信息 record folder, lets the test write its own records, and opens the device list.
 * OpenSettings then goes on to the settings screen with a given interval. The screen tests start
 * and stop monitoring against the device process, reading alerts from message boxes and from the
 * right-hand log list. RunMonitor instead drives one monitor directly over a Telnet session, with
 * device outputs replaced by files, and returns what it logged. The first test backs up the device
 * workbook and copies it back afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZenveLin.Tests.TestHelper;
using zenvelin;
using zenvelin.FuncWindow.Monitor;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class MonitorScreenTests
    {
        static string Records => Path.Combine(TestHelper.AppPath, "实时监控信息");

        /// <summary>
        /// The monitor list of 实时监控, over the records written by the test alone.
        /// </summary>
        static TimeMonitorForm OpenMonitor(Action writeRecords = null)
        {
            // The folder is deleted before writeRecords runs, so the list shows only what the test
            // itself writes. Reversing the two steps would wipe those records.
            if (Directory.Exists(Records)) Directory.Delete(Records, true);
            writeRecords?.Invoke();
            return TestHelper.OnUi(() =>
            {
                ((Button)TestHelper.MainWindow().Controls.Find("实时监控", true).First()).PerformClick();
                // Screen() gives the screen now shown; the cast fails the test if a different one
                // opened.
                return (TimeMonitorForm)Screen();
            });
        }

        /// <summary>
        /// 设置 of the monitor list opens the settings screen.
        /// </summary>
        static TimeMonitorMainForm OpenSettings(string interval)
        {
            // This also clears the record folder, because OpenMonitor is called without a writer.
            var list = OpenMonitor();
            return TestHelper.OnUi(() =>
            {
                Find<Button>(list, "btn_config").PerformClick();
                var form = (TimeMonitorMainForm)Screen();
                // The interval is typed as given and not checked here. "abc" is refused only on
                // start, as IntervalThatIsNoNumberIsRefused shows.
                Find<ComboBox>(form, "m_TimeMonitorInterval").Text = interval;
                return form;
            });
        }

        /// <summary>
        /// Joins the texts of listview_right's items with newlines, so tests can search the monitor
        /// log for lines.
        /// </summary>
        static string Log(TimeMonitorMainForm form) =>
            TestHelper.OnUi(() => string.Join("\n", Find<ListView>(form, "listview_right").Items.Cast<ListViewItem>().Select(i => i.Text)));

        [Fact]
        public void StartedMonitorLogsAlertsOnHighCpuRecordsItAndStopsWhenClosed()
        {
            // The device workbook is copied aside, overwriting any earlier backup, and copied back
            // in the finally.
            string workbook = ExcelHelper.FileAllName, error = "";
            File.Copy(workbook, workbook + ".bak", true);
            var device = TestHelper.StartDevice();
            try
            {
                // Adds the device as a high-end device over Telnet(23). Any message written to
                // error is not checked.
                ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = DevType.str_high, m_userName = "admin", m_password = "admin" }, ref error);
                var form = OpenSettings("1");
                Click(form, "btn_start");
                TestHelper.AnswerMessageBox("开启成功", DialogResult.OK);
                Assert.Equal("当前状态 : 监控开启", TestHelper.OnUi(() => Find<Label>(form, "lb_state").Text));

                // The device reports CPU at 85%, as the record checked below shows. The first
                // alert must arrive within 90.
                string alert = TestHelper.AnswerMessageBox("监控告警", DialogResult.OK, 90);
                Assert.Equal("设备：127.0.0.1\r\n管理板 CPU利用率太高！\r\n建议主从切换，如果无效，请联系客服！", alert);
                string record = Path.Combine(Records, "127.0.0.1-CPU监控.txt");
                string text = "";
                // The "-----" closing line marks a finished record, so the content is only checked
                // after it appears.
                Assert.True(TestHelper.WaitUntil(() => File.Exists(record) && (text = FileHelper.ReadFileString(record)).Contains("-----"), 10));
                Assert.Contains("CPU utilization in five seconds: 85%", text);
                // 内存检测正常 shows that later monitors in the round ran after the CPU alert.
                Assert.True(TestHelper.WaitUntil(() => Log(form).Contains("内存检测正常！"), 60));
                Assert.Contains(alert, Log(form));

                Click(form, "btn_close");
                TestHelper.AnswerMessageBox("关闭成功", DialogResult.OK);
                Assert.Equal("当前状态 : 监控关闭", TestHelper.OnUi(() => Find<Label>(form, "lb_state").Text));
                // The monitor running at the close ends; no later one starts.
                System.Threading.Thread.Sleep(20000);
                Assert.DoesNotContain("电源检测正常！", Log(form));
                Assert.Equal("已关闭", TestHelper.OnUi(() => Find<Label>(form, "lb_runlog").Text));
            }
            finally
            {
                // Another screen in its place stops the monitor, as after a failure.
                OpenMonitor();
                device.Kill();
                File.Copy(workbook + ".bak", workbook, true);
                // Refresh runs after the workbook is copied back, so it sees the restored device
                // list.
                MainProgramTests.Refresh();
            }
        }

        /// <summary>
        /// One monitor over a logged-in Telnet session, as the monitoring runs it, to the device
        /// answering with the stand-in's outputs and those given; its log once its closing line
        /// is written.
        /// </summary>
        static string RunMonitor(IMonitorBaseClassHandler monitor, params string[] outputs)
        {
            // A fresh folder receives every default output of the device, and the given outputs
            // then overwrite single files.
            string folder = TestHelper.NewFolder();
            foreach (var file in Directory.GetFiles(Path.Combine(TestHelper.DevicePath, "outputs"))) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            // outputs holds pairs: the file name at an even index and its content right after it.
            // ("a.txt", "x", "b.txt", "y") writes two files. An odd count throws on outputs[i +
            // 1].
            for (int i = 0; i < outputs.Length; i += 2) File.WriteAllText(Path.Combine(folder, outputs[i]), outputs[i + 1]);
            var device = TestHelper.StartDevice("--outputs", folder);
            try
            {
                var data = new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = DevType.str_high, m_userName = "admin", m_password = "admin" };
                var telnet = new TelnetClient(new ConnectObject("127.0.0.1", "23", data.m_devType, "admin", "admin", "", new string[0], "", false));
                // Asserting the connection here makes a failed login fail at once, instead of as a
                // 120 timeout below.
                Assert.True(telnet.IsConnect());
                var log = new System.Text.StringBuilder();
                // The log callback can be called from other threads, so every access to the
                // builder takes its lock.
                monitor.StartMonitor(data, telnet, null, line => { lock (log) log.AppendLine(line); });
                // The monitor's closing line "-----" marks its log as complete. The test waits up
                // to 120 for it.
                Assert.True(TestHelper.WaitUntil(() => { lock (log) return log.ToString().Contains("-----"); }, 120));
                lock (log) return log.ToString();
            }
            finally { device.Kill(); }
        }

        [Fact]
        public void CpuMonitorWaitsForEachLineCard()
        {
            // Replaces show_version_slots.txt with two line cards, in slots 1 and 2 of device 1.
            string log = RunMonitor(new CPU_Monitor(), "show_version_slots.txt",
                "Dev  Slot Port Configured Module  Online Module  Software Status\n" +
                "1    1    24   M8600-24GT   M8600-24GT   1.0   ok\n" +
                "1    2    24   M8600-24GT   M8600-24GT   1.0   ok\n");

            // Both cards are at 85%, each reported under its own slot before the closing line.
            Assert.Contains("线卡 1/1 CPU利用率太高", log);
            Assert.Contains("线卡 1/2 CPU利用率太高", log);
        }

        [Fact]
        public void VoltageMonitorPassesAReadingInsideItsThresholds()
        {
            // The voltage reading of 12.1 lies between its Low of 11.0 and its High of 13.0, so
            // the monitor must report normal.
            string log = RunMonitor(new Voltage_Monitor(), "show_version.txt", "Switch(N18010) Operating System\n",
                "show_card_voltage.txt", "Slot  Sensor  Status  Value  Low  High\n1     V12     NORMAL  12.1   11.0  13.0\n");

            Assert.Contains("电压监控正常！", log);
            Assert.DoesNotContain("电压异常", log);
        }

        [Fact]
        public void IntervalThatIsNoNumberIsRefused()
        {
            // "abc" must be refused on start, before any monitoring begins.
            Click(OpenSettings("abc"), "btn_start");

            Assert.Equal("填写错误！监控频率应填写数字", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
        }

        [Fact]
        public void DevicesWithRecordsArePagedTwelveAPageAndOneOpensItsRecords()
        {
            // Thirteen devices are one more than a page of twelve, so page 2 holds exactly one.
            var names = Enumerable.Range(1, 13).Select(i => "10.0.0." + i).ToList();
            var list = OpenMonitor(() =>
            {
                Directory.CreateDirectory(Records);
                foreach (var name in names)
                {
                    // Each record names its own device, so the records screen can be checked
                    // against the button that opened it.
                    File.WriteAllText(Path.Combine(Records, name + "-CPU监控.txt"), "CPU utilization of " + name);
                }
            });
            TestHelper.OnUi(() =>
            {
                // Only the visible buttons among glassButton1 to glassButton12 count as shown.
                var shown = Enumerable.Range(1, 12).Select(i => Find<Control>(list, "glassButton" + i)).Where(b => b.Visible).Select(b => b.Text).ToList();
                Assert.Equal(12, shown.Count);
                Assert.Equal("总页数：2", Find<Label>(list, "lb_total").Text);
                Find<Button>(list, "btn_next").PerformClick();
                Assert.Equal("当前页：2", Find<Label>(list, "lb_current").Text);
                string last = Find<Control>(list, "glassButton1").Text;
                Assert.False(Find<Control>(list, "glassButton2").Visible);
                // The order of the buttons is not asserted, only that page 1's twelve plus page
                // 2's one are exactly the thirteen names.
                Assert.Equal(names.OrderBy(n => n), shown.Concat(new[] { last }).OrderBy(n => n));

                Find<Button>(list, "glassButton1").PerformClick();
                var records = (TimeMonitorSubForm)Screen();
                // Only CPU监控 is listed, because that is the only record file the device has.
                Assert.Equal(new[] { "CPU监控" }, Find<ListBox>(records, "lst_monitor").Items.Cast<string>());
                Assert.Equal("CPU utilization of " + last, Find<TextBox>(records, "tb_record").Text.Trim());
                return true;
            });
        }
    }
}
