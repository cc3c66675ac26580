using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZenveLin.Tests.TestHelper;
using zenvelin;
using zenvelin.FuncWindow.AssessSummary;
using zenvelin.FuncWindow.MIB;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    /// <summary>
    /// The MIB screen against the device stand-in (Telnet) and snmpd (stubs/snmp/snmpd.sh), whose
    /// community the device's "snmp-server community" writes.
    /// </summary>
    [Collection(ProgramRun.Name)]
    public class MibScreenTests
    {
        /// <summary>
        /// The device is given this path with --community-file. The tests read it to see the test
        /// community appear during a collection and disappear once the collection ends, on success
        /// and on failure.
        /// </summary>
        const string CommunityFile = "/var/lib/zenvelin-snmp/community.conf";

        /// <summary>
        /// Result files are looked up under the program folder's result directory, for example
        /// Result("考核指标127.0.0.1.xls").
        /// </summary>
        static string Result(string name) => Path.Combine(TestHelper.AppPath, "result", name);

        /// <summary>
        /// 联网评估 with port MIB opens the MIB screen; the program runs from its own folder.
        /// </summary>
        static MIBForm OpenMib(string cycles = "5", string minutes = "5")
        {
            // This is set before any click, so relative paths the screen uses resolve under
            // AppPath, which is where the tests look for 读入MIB.xls and the result folder.
            Environment.CurrentDirectory = TestHelper.AppPath;
            // All control access runs on the UI thread through OnUi. The MIBForm it returns is
            // then handed to Click from the test thread.
            return TestHelper.OnUi(() =>
            {
                ((Button)TestHelper.MainWindow().Controls.Find("联网评估", true).First()).PerformClick();
                // Single fails the test if the 联网评估 button left none, or more than one, assessment
                // screen in the left panel.
                var assess = Program.MainForm.LeftMainSplitterPanel.Controls.OfType<NetAssessForm>().Single();
                Find<TextBox>(assess, "ip").Text = "127.0.0.1";
                // port is a DropDownList holding "Telnet(23)", "SSH(22)" and "MIB". Setting its
                // text raises port_SelectedIndexChanged, which is what the Enabled check below
                // depends on.
                Find<ComboBox>(assess, "port").Text = "MIB";
                Find<ComboBox>(assess, "dev_type").Text = DevType.str_wlan;
                // Typed as a user can: into enabled fields only, after the port is chosen.
                foreach (var field in new[] { "userName", "password" })
                {
                    Assert.True(Find<TextBox>(assess, field).Enabled, field + " is disabled on port MIB");
                    Find<TextBox>(assess, field).Text = "admin";
                }
                // btn_start replaces the assessment screen in the same panel with MIBForm, and the
                // next line finds that screen by type.
                Find<Button>(assess, "btn_start").PerformClick();
                var form = Program.MainForm.LeftMainSplitterPanel.Controls.OfType<MIBForm>().Single();
                // Cycles and minutes are typed as text, so a test can also pass something that is
                // not a number, such as "x".
                Find<TextBox>(form, "collectNumber").Text = cycles;
                Find<TextBox>(form, "collectmin").Text = minutes;
                return form;
            });
        }

        /// <summary>
        /// The progress dialog stays open when its bar is not full.
        /// </summary>
        static void CloseProgress()
        {
            // OnUi needs a value to return, hence the return true.
            TestHelper.OnUi(() =>
            {
                // ToList takes a copy first, because closing a form removes it from
                // Application.OpenForms while the loop would still be enumerating it.
                foreach (var progress in Application.OpenForms.OfType<MIBProgress>().ToList()) progress.Close();
                return true;
            });
        }

        /// <summary>
        /// Each sheet row is flattened to its cells joined by '|'. An empty last cell therefore
        /// leaves a trailing '|': cells 关联成功率, a, 0.5 and an empty one give "关联成功率|a|0.5|".
        /// </summary>
        static string[] ReadTable(string file) =>
            new ZFSoft.Joint.ExcelIO().ImportExcel(file).Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();

        [Fact]
        public void OneClickReadsEveryOidWithTheCommunityAddedOverTelnetThenRemoved()
        {
            // The finally below kills this process whatever fails in between.
            var device = TestHelper.StartDevice("--community-file", CommunityFile);
            try
            {
                // MIBResult is the one-click collection. It must grant the community over Telnet,
                // read every OID, and then remove the community.
                Click(OpenMib(), "MIBResult");

                // Read-only: the collection only reads.
                string granted = "";
                // The lambda stores each read in granted, so the assertion that follows checks the
                // content that matched. Polling gives up after 30.
                Assert.True(TestHelper.WaitUntil(() => (granted = File.ReadAllText(CommunityFile)).Contains("zenvelinWlanMibTest111"), 30));
                Assert.StartsWith("rocommunity zenvelinWlanMibTest111", granted);
                // The whole one-click run, with every OID read, must finish within 120.
                Assert.Equal("MIB一键收集完成！", TestHelper.AnswerMessageBox("", DialogResult.OK, 120));
                // The text result is read with EncodingHelper's encoding, since its names are
                // Chinese.
                string[] lines = File.ReadAllLines(Result("一键搜集结果127.0.0.1.txt"), EncodingHelper.GetEncoding());
                // Column 0 of 读入MIB.xls lists the names to read. Each must begin a tab-separated
                // line of the text result.
                var names = new ZFSoft.Joint.ExcelIO().ImportExcel(Path.Combine(TestHelper.AppPath, "读入MIB.xls")).Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString());
                Assert.All(names, name => Assert.Contains(lines, l => l.StartsWith(name + "\t")));
                // The first line holds the name, the OID, the type and the instance OID, each
                // followed by a tab, and then the value.
                Assert.Contains("关联总次数\t1.3.6.1.2.1.2.2.1.11\tCounter32\t1.3.6.1.2.1.2.2.1.11.1\t", lines.First());
                // The xls result must hold as many rows as the text result has lines.
                Assert.Equal(lines.Length, ReadTable(Result("一键搜集结果127.0.0.1.xls")).Length);
                Assert.DoesNotContain("zenvelinWlanMibTest111", File.ReadAllText(CommunityFile));
            }
            finally
            {
                CloseProgress();
                device.Kill();
            }
        }

        [Fact]
        public void OneClickWithoutItsOidListShowsTheErrorAndRemovesTheCommunity()
        {
            string list = Path.Combine(TestHelper.AppPath, "读入MIB.xls");
            // Moving the OID list aside makes the one-click run fail. The finally moves it back
            // before anything else, so later tests find it.
            File.Move(list, list + ".bak");
            var device = TestHelper.StartDevice("--community-file", CommunityFile);
            try
            {
                Click(OpenMib(), "MIBResult");

                // Only the caption "Error" is checked; the message text is not.
                TestHelper.AnswerMessageBox("Error", DialogResult.OK, 60);
                // The community must be removed even though the collection failed.
                Assert.DoesNotContain("zenvelinWlanMibTest111", File.ReadAllText(CommunityFile));
            }
            finally
            {
                File.Move(list + ".bak", list);
                CloseProgress();
                device.Kill();
            }
        }

        [Fact]
        public void TwoCyclesWithoutAWaitWriteBothReadsAndTheRates()
        {
            var device = TestHelper.StartDevice("--community-file", CommunityFile);
            try
            {
                // Two cycles with 0 minutes between them run back to back.
                Click(OpenMib("2", "0"), "collectTimer");
                MIBProgress progress = null;
                // The dialog is captured once it is shown, so the end of the test can check that
                // it was disposed. It is polled on the UI thread for up to 10.
                Assert.True(TestHelper.WaitUntil(() => (progress = TestHelper.OnUi(() => Application.OpenForms.OfType<MIBProgress>().FirstOrDefault())) != null, 10));

                Assert.Equal("MIB周期收集完成！", TestHelper.AnswerMessageBox("", DialogResult.OK, 120));
                // Each cycle writes its own file, with the cycle index 0 or 1 placed before the IP
                // in the name.
                Assert.True(File.Exists(Result("周期处理结果0127.0.0.1.xls")));
                Assert.True(File.Exists(Result("周期处理结果1127.0.0.1.xls")));
                var rates = ReadTable(Result("考核指标127.0.0.1.xls")).Where(r => r.StartsWith("关联成功率|")).ToArray();
                // The number of interfaces is taken as the count of 关联总次数 lines in cycle 0's text
                // result.
                int interfaces = File.ReadAllLines(Result("周期处理结果0127.0.0.1.txt"), EncodingHelper.GetEncoding()).Count(l => l.StartsWith("关联总次数\t"));
                // Each cycle adds its own rows, with the other cycle's column empty.
                Assert.Equal(interfaces, rates.Count(r => r.EndsWith("|")));
                Assert.Equal(interfaces, rates.Count(r => r.Split('|')[2] == ""));
                // The last non-empty cell of each row is that cycle's rate, and it must lie
                // between 0 and 1.
                Assert.All(rates, r => Assert.InRange(double.Parse(r.Split('|').Where(v => v != "").Last()), 0, 1));
                Assert.DoesNotContain("zenvelinWlanMibTest111", File.ReadAllText(CommunityFile));
                // The full bar closes the dialog, which is then disposed.
                Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => progress.IsDisposed), 5));
            }
            finally
            {
                CloseProgress();
                device.Kill();
            }
        }

        [Fact]
        public void CycleCountThatIsNoNumberExportsStraightAway()
        {
            var device = TestHelper.StartDevice("--community-file", CommunityFile);
            try
            {
                var form = OpenMib("x", "0");
                // "x" as the cycle count means no cycle runs, but the export still happens.
                Click(form, "collectTimer");

                Assert.Equal("MIB周期收集完成！", TestHelper.AnswerMessageBox("", DialogResult.OK, 120));
                var table = new ZFSoft.Joint.ExcelIO().ImportExcel(Result("考核指标127.0.0.1.xls"));
                // With no cycles, the table keeps only the 指标 and 名称 columns, has no rows, and no
                // cycle file is written.
                Assert.Equal(new[] { "指标", "名称" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                Assert.Empty(table.Rows);
                Assert.False(File.Exists(Result("周期处理结果0127.0.0.1.txt")));

                // A second run goes through again, and removes its community too.
                CloseProgress();
                // The same form is clicked again after the leftover dialog is closed.
                Click(form, "collectTimer");
                Assert.Equal("MIB周期收集完成！", TestHelper.AnswerMessageBox("", DialogResult.OK, 120));
                Assert.DoesNotContain("zenvelinWlanMibTest111", File.ReadAllText(CommunityFile));
            }
            finally
            {
                CloseProgress();
                device.Kill();
            }
        }
    }
}
