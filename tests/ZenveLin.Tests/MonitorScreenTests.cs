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
            if (Directory.Exists(Records)) Directory.Delete(Records, true);
            writeRecords?.Invoke();
            return TestHelper.OnUi(() =>
            {
                ((Button)TestHelper.MainWindow().Controls.Find("实时监控", true).First()).PerformClick();
                return (TimeMonitorForm)Screen();
            });
        }

        /// <summary>
        /// 设置 of the monitor list opens the settings screen.
        /// </summary>
        static TimeMonitorMainForm OpenSettings(string interval)
        {
            var list = OpenMonitor();
            return TestHelper.OnUi(() =>
            {
                Find<Button>(list, "btn_config").PerformClick();
                var form = (TimeMonitorMainForm)Screen();
                Find<ComboBox>(form, "m_TimeMonitorInterval").Text = interval;
                return form;
            });
        }

        static string Log(TimeMonitorMainForm form) =>
            TestHelper.OnUi(() => string.Join("\n", Find<ListView>(form, "listview_right").Items.Cast<ListViewItem>().Select(i => i.Text)));

        [Fact]
        public void StartedMonitorLogsAlertsOnHighCpuRecordsItAndStopsWhenClosed()
        {
            string workbook = ExcelHelper.FileAllName, error = "";
            File.Copy(workbook, workbook + ".bak", true);
            var device = TestHelper.StartDevice();
            try
            {
                ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = DevType.str_high, m_userName = "admin", m_password = "admin" }, ref error);
                MainProgramTests.Refresh();
                var form = OpenSettings("1");
                Click(form, "btn_start");
                TestHelper.AnswerMessageBox("开启成功", DialogResult.OK);
                Assert.Equal("当前状态 : 监控开启", TestHelper.OnUi(() => Find<Label>(form, "lb_state").Text));

                string alert = TestHelper.AnswerMessageBox("监控告警", DialogResult.OK, 90);
                Assert.Equal("设备：127.0.0.1\r\n管理板 CPU利用率太高！\r\n建议主从切换，如果无效，请联系客服！", alert);
                string record = Path.Combine(Records, "127.0.0.1-CPU监控.txt");
                string text = "";
                Assert.True(TestHelper.WaitUntil(() => File.Exists(record) && (text = FileHelper.ReadFileString(record)).Contains("-----"), 10));
                Assert.Contains("CPU utilization in five seconds: 85%", text);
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
                MainProgramTests.Refresh();
            }
        }

        [Fact]
        public void IntervalThatIsNoNumberIsRefused()
        {
            Click(OpenSettings("abc"), "btn_start");

            Assert.Equal("填写错误！监控频率应填写数字", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
        }

        [Fact]
        public void DevicesWithRecordsArePagedTwelveAPageAndOneOpensItsRecords()
        {
            var names = Enumerable.Range(1, 13).Select(i => "10.0.0." + i).ToList();
            var list = OpenMonitor(() =>
            {
                Directory.CreateDirectory(Records);
                foreach (var name in names)
                {
                    File.WriteAllText(Path.Combine(Records, name + "-CPU监控.txt"), "CPU utilization of " + name);
                }
            });
            TestHelper.OnUi(() =>
            {
                var shown = Enumerable.Range(1, 12).Select(i => Find<Control>(list, "glassButton" + i)).Where(b => b.Visible).Select(b => b.Text).ToList();
                Assert.Equal(12, shown.Count);
                Assert.Equal("总页数：2", Find<Label>(list, "lb_total").Text);
                Find<Button>(list, "btn_end").PerformClick();
                Assert.Equal("当前页：2", Find<Label>(list, "lb_current").Text);
                string last = Find<Control>(list, "glassButton1").Text;
                Assert.False(Find<Control>(list, "glassButton2").Visible);
                Assert.Equal(names.OrderBy(n => n), shown.Concat(new[] { last }).OrderBy(n => n));

                Find<Button>(list, "glassButton1").PerformClick();
                var records = (TimeMonitorSubForm)Screen();
                Assert.Equal(new[] { "CPU监控" }, Find<ListBox>(records, "lst_monitor").Items.Cast<string>());
                Assert.Equal("CPU utilization of " + last, Find<TextBox>(records, "tb_record").Text.Trim());
                return true;
            });
        }
    }
}
