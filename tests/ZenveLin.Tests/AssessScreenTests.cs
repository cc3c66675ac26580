/*
 * Drives the assessment screens of the running program from the test thread. Each test clicks a
 * button in the left panel, fills the connection fields, presses start, and then waits for the
 * analysis screen or for a message box it must answer. Tests that talk to a device start a
 * simulated one with TestHelper.StartDevice and kill it in finally. Tests that add devices copy
 * the batch workbook aside, copy it back at the end and call MainProgramTests.Refresh so the
 * program rereads it. Every control is touched through TestHelper.OnUi, and waits poll
 * TestHelper.WaitUntil.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TreeViewExtend;
using Xunit;
using static ZenveLin.Tests.TestHelper;
using zenvelin;
using zenvelin.FuncWindow.AssessSummary;
using zenvelin.FuncWindow.FileUpload;
using zenvelin.FuncWindow.Result;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    /// <summary>
    /// Sharing ProgramRun's collection makes xUnit run these tests one after another, never in
    /// parallel with the other classes; they all drive the same main window and share the workbook
    /// and workspace files.
    /// </summary>
    [Collection(ProgramRun.Name)]
    public class AssessScreenTests
    {
        /// <summary>
        /// The 联网评估 screen in the main window's left panel.
        /// </summary>
        static NetAssessForm OpenAssess(string button = "联网评估")
        {
            // The click and the read of Screen() happen in one UI-thread call, so the form read is
            // the one the click just opened; if another screen came up, the cast throws and the
            // test fails.
            return TestHelper.OnUi(() =>
            {
                ((Button)TestHelper.MainWindow().Controls.Find(button, true).First()).PerformClick();
                return (NetAssessForm)Screen();
            });
        }

        static void Enter(NetAssessForm form, string port, string devType, string user = "admin", string password = "admin")
        {
            TestHelper.OnUi(() =>
            {
                Find<TextBox>(form, "ip").Text = "127.0.0.1";
                Find<ComboBox>(form, "port").Text = port;
                Find<ComboBox>(form, "dev_type").Text = devType;
                Find<TextBox>(form, "userName").Text = user;
                Find<TextBox>(form, "password").Text = password;
                // OnUi expects a function, so the lambda returns a value that is never used.
                return true;
            });
        }

        /// <summary>
        /// Waits for the analysis screen and gives the root node texts of its tree once scored.
        /// </summary>
        static AssessProcessForm WaitForAnalysis(int seconds = 120)
        {
            // The screen type alone is not enough: the test waits until lb_score starts with 分数,
            // so the score has been written. It then fetches the screen again in a separate UI
            // call.
            Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => Screen() is AssessProcessForm form && Find<Label>(form, "lb_score").Text.StartsWith("分数")), seconds));
            return (AssessProcessForm)TestHelper.OnUi(() => Screen());
        }

        [Fact]
        public void TelnetDeviceReachesTheResultTreeAndAnItemShowsItsDetail()
        {
            // The simulated device is killed in finally, so a failed assertion does not leave it
            // running for later tests.
            var device = TestHelper.StartDevice();
            try
            {
                var form = OpenAssess();
                Enter(form, "Telnet(23)", DevType.str_low);
                Click(form, "btn_start");

                var result = WaitForAnalysis();
                TestHelper.OnUi(() =>
                {
                    var tree = Find<TreeViewControl>(result, "treeViewControl1");
                    // Expected values from the simulated device's answers: score 85, one problem
                    // item, one risk item and four items without risk.
                    Assert.Equal("分数：85", Find<Label>(result, "lb_score").Text);
                    // Nodes.Find with true searches node keys through the whole tree; Single fails
                    // unless exactly one node has the key 有问题.
                    TreeNode problem = tree.Nodes.Find("有问题", true).Single();
                    Assert.Equal("1项有问题", problem.Text);
                    Assert.Equal("show interfaces status", problem.Nodes[0].Text);
                    Assert.Equal("show cpu", tree.Nodes.Find("有风险", true).Single().Nodes[0].Text);
                    Assert.Equal("无风险（4项）", tree.Nodes[1].Text);

                    // Calls the tree's non-public OnlyTitleClickHandler by reflection with the
                    // first problem item; the asserts that follow read what it wrote into
                    // tb_detail.
                    typeof(TreeViewControl).GetMethod("OnlyTitleClickHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { problem.Nodes[0] });
                    Assert.Contains("风险ID：", Find<TextBox>(result, "tb_detail").Text);
                    // The detail holds the down interface line but not the line for port 1/1, so
                    // only part of the command output is shown.
                    Assert.Contains("TenGigabitEthernet 1/2           down", Find<TextBox>(result, "tb_detail").Text);
                    Assert.DoesNotContain("TenGigabitEthernet 1/1", Find<TextBox>(result, "tb_detail").Text);
                    return true;
                });
            }
            finally { device.Kill(); }
        }

        [Fact]
        public void AddedDeviceWithFewerCommandsFinishesWithTheEnteredOne()
        {
            // The workbook is copied aside because this test adds a device to it; finally copies
            // it back.
            string workbook = ExcelHelper.FileAllName;
            File.Copy(workbook, workbook + ".bak", true);
            var device = TestHelper.StartDevice();
            try
            {
                var form = OpenAssess();
                Click(form, "btn_start");
                // Start with empty fields raises the blank-field tip; answering OK lets the test
                // go on.
                Assert.Equal(Setting.strBlankNullTips, TestHelper.AnswerMessageBox(Setting.strTitleTips, DialogResult.OK));

                // Added again with another type, the device replaces its entry, as in the workbook.
                Enter(form, "Telnet(23)", DevType.str_wlan);
                Click(form, "单台设备评估_添加设备");
                Enter(form, "Telnet(23)", DevType.str_router);
                Click(form, "单台设备评估_添加设备");
                Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => Find<CheckedListBox>(form, "checkedListBox1").Items.Cast<object>().Select(i => i.ToString())
                    .Where(i => i.StartsWith("127.0.0.1:Telnet(23) ")).SequenceEqual(new[] { "127.0.0.1:Telnet(23) " + DevType.str_router }))));
                string copy = Path.Combine(TestHelper.NewFolder(), "batchConfig.xlsx");
                File.Copy(workbook, copy);
                // The router row must also be in the workbook, read from a copy in a new folder.
                Assert.Contains(ExcelHelper.Read(copy), d => d.m_ipAddress == "127.0.0.1" && d.m_devType == DevType.str_router);

                TestHelper.OnUi(() =>
                {
                    var list = Find<CheckedListBox>(form, "checkedListBox1");
                    // Checks the router entry. FindIndex returns -1 when nothing matches, and
                    // SetItemChecked then throws, which fails the test.
                    list.SetItemChecked(list.Items.Cast<object>().ToList().FindIndex(i => i.ToString().EndsWith(DevType.str_router)), true);
                    return true;
                });
                // The entered device (low type) plus the checked router entry give two
                // collections, both from the one simulated device.
                Enter(form, "Telnet(23)", DevType.str_low);
                Click(form, "btn_start");

                var result = WaitForAnalysis();
                // cmb_dev lists one log per collected device, so it has 2 entries.
                Assert.Equal(2, TestHelper.OnUi(() => Find<ComboBox>(result, "cmb_dev").Items.Count));
            }
            finally
            {
                device.Kill();
                File.Copy(workbook + ".bak", workbook, true);
                // Refresh makes the program reread the restored workbook at once, instead of
                // waiting for its own refresh.
                MainProgramTests.Refresh();
            }
        }

        /// <summary>
        /// The checked device fails after the entered one has finished: the analysis still opens.
        /// </summary>
        [Fact]
        public void DeviceFailingAfterTheOtherFinishedStillEndsInTheAnalysis()
        {
            string workbook = ExcelHelper.FileAllName;
            File.Copy(workbook, workbook + ".bak", true);
            var device = TestHelper.StartDevice();
            try
            {
                var form = OpenAssess();
                Enter(form, "Telnet(23)", DevType.str_low);
                TestHelper.OnUi(() =>
                {
                    Find<TextBox>(form, "ip").Text = "127.0.0.2";
                    Find<Button>(form, "单台设备评估_添加设备").PerformClick();
                    Find<CheckedListBox>(form, "checkedListBox1").SetItemChecked(Find<CheckedListBox>(form, "checkedListBox1").Items.Count - 1, true);
                    Find<TextBox>(form, "ip").Text = "127.0.0.1";
                    return true;
                });
                Click(form, "btn_start");

                // The failed device's message holds its report until the other has finished.
                Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => Screen() is CollectProcessForm collect
                    && (int)typeof(CollectProcessForm).GetField("CurrentMaxNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(collect) == 1), 120));
                // The connection error box names the failed address.
                Assert.Contains("127.0.0.2", TestHelper.AnswerMessageBox("连接错误提醒", DialogResult.OK));

                var result = WaitForAnalysis();
                // Only the working device reaches the analysis; its log name begins with
                // address_port_.
                Assert.StartsWith("127.0.0.1_23_", TestHelper.OnUi(() => Find<ComboBox>(result, "cmb_dev").Items[0].ToString()));
            }
            finally
            {
                device.Kill();
                File.Copy(workbook + ".bak", workbook, true);
                MainProgramTests.Refresh();
            }
        }

        [Fact]
        public void SshDeviceReachesTheResultTree()
        {
            var form = OpenAssess();
            Enter(form, "SSH(22)", DevType.str_low, "device", "device");
            Click(form, "btn_start");

            var result = WaitForAnalysis();
            Assert.Equal("分数：85", TestHelper.OnUi(() => Find<Label>(result, "lb_score").Text));
        }

        [Fact]
        public void OneClickCollectionEndsInTheUploadDialogWithTheLogs()
        {
            string workbook = ExcelHelper.FileAllName, error = "";
            File.Copy(workbook, workbook + ".bak", true);
            var device = TestHelper.StartDevice();
            try
            {
                // One-click collection works from the workbook, so the device is written to it
                // first.
                ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = DevType.str_low, m_userName = "admin", m_password = "admin" }, ref error);
                var form = OpenAssess();
                // Index 1 is the second tab, where btn_oneKey is.
                TestHelper.OnUi(() => Find<TabControl>(form, "单台设备评估").SelectedIndex = 1);
                Click(form, "btn_oneKey");

                FtpUploadLogForm upload = null;
                string files = "";
                // Polls for a modal FtpUploadLogForm whose tb_uploadFileName is filled. The lambda
                // also stores the form and the text in upload and files for the steps below.
                Assert.True(TestHelper.WaitUntil(() => (files = TestHelper.OnUi(() => (upload = Application.OpenForms.OfType<FtpUploadLogForm>().FirstOrDefault(f => f.Modal)) == null ? "" : Find<TextBox>(upload, "tb_uploadFileName").Text)) != "", 120));
                TestHelper.OnUi(() => { upload.Close(); return true; });
                // A closed dialog is only hidden: the program disposes it.
                Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => upload.IsDisposed), 10));
                Assert.Matches(@"^127\.0\.0\.1_23_[0-9-]+\.txt;$", files);
            }
            finally
            {
                device.Kill();
                File.Copy(workbook + ".bak", workbook, true);
                MainProgramTests.Refresh();
            }
        }

        [Fact]
        public void MgmtPortCheckOfAHighEndSwitchReachesTheAnalysis()
        {
            var device = TestHelper.StartDevice();
            try
            {
                var form = OpenAssess("mgmt口线下检测");
                // The mgmt check offers only the Mgmt port, and its device types come from
                // DevType.GetMgmtDevType.
                Assert.Equal(new[] { "Mgmt" }, TestHelper.OnUi(() => Find<ComboBox>(form, "port").Items.Cast<string>().ToArray()));
                Assert.Equal(DevType.GetMgmtDevType(), TestHelper.OnUi(() => Find<ComboBox>(form, "dev_type").Items.Cast<string>().ToArray()));
                Enter(form, "Mgmt", DevType.str_NewHigh);
                Click(form, "btn_start");

                var result = WaitForAnalysis();
                // The cmb_dev entry is the log file's name inside the workspace folder.
                string log = Path.Combine(TestHelper.AppPath, "workspace", TestHelper.OnUi(() => Find<ComboBox>(result, "cmb_dev").Items[0].ToString()));
                Assert.Contains("no logging console", File.ReadAllText(log));
                Assert.Contains("Proceed with reload? [Y/N]:", File.ReadAllText(log));
            }
            finally { device.Kill(); }
        }

        [Fact]
        public void SerialCheckWithoutADeviceShowsTheConnectionError()
        {
            var form = OpenAssess("串口线下检测");
            // The serial check takes its device types from DevType.GetComDevType and shows COM as
            // the port.
            Assert.Equal(DevType.GetComDevType(), TestHelper.OnUi(() => Find<ComboBox>(form, "dev_type").Items.Cast<string>().ToArray()));
            Assert.Equal("COM", TestHelper.OnUi(() => Find<ComboBox>(form, "port").Text));
            Click(form, "btn_start");

            Assert.Contains("连接错误", TestHelper.AnswerMessageBox("连接错误提醒", DialogResult.OK));
            // After the error the assessment screen comes back, not an analysis.
            Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => Screen() is NetAssessForm)));
        }

        [Fact]
        public void WrongPasswordShowsTheAccountErrorAndReturnsToTheAssessment()
        {
            // The device accepts only right-pw, so the login entered below is refused.
            var device = TestHelper.StartDevice("--password", "right-pw");
            try
            {
                var form = OpenAssess();
                Enter(form, "Telnet(23)", DevType.str_low, password: "wrong-pw");
                Click(form, "btn_start");

                // Waits up to 120 seconds for the account error box, which gives the login time to
                // fail.
                Assert.Contains("用户名或者密码信息填写错误", TestHelper.AnswerMessageBox("账户错误提醒", DialogResult.OK, 120));
                Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => Screen() is NetAssessForm)));
            }
            finally { device.Kill(); }
        }
    }
}
