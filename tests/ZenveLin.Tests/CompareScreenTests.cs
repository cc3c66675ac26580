/*
 * Tests the run-state comparison screen with two small log files written to a new folder.
 * OpenCompare opens the screen and puts the two paths straight into its private path fields, so no
 * file dialog is shown. Pressing btn_check then compares the logs command by command, or refuses a
 * path that does not exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ZenveLin.Tests.TestHelper;
using zenvelin;
using zenvelin.FuncWindow.FileCompare;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class CompareScreenTests
    {
        /// <summary>
        /// The 运行状态比对 screen with the two logs picked in its file dialogs.
        /// </summary>
        static StateCompareForm OpenCompare(string before, string after)
        {
            // Opening the screen and setting both fields in one UI call makes sure btn_check later
            // sees the paths.
            return TestHelper.OnUi(() =>
            {
                ((Button)TestHelper.MainWindow().Controls.Find("运行状态比对", true).First()).PerformClick();
                var form = (StateCompareForm)Screen();
                typeof(StateCompareForm).GetField("m_oldFileNamePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, before);
                typeof(StateCompareForm).GetField("m_newFileNamePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, after);
                return form;
            });
        }

        static void Check(Form form) => Click(form, "btn_check");

        [Fact]
        public void ChangedCommandIsNamedAndTheOthersAreTheSame()
        {
            string folder = TestHelper.NewFolder(), before = Path.Combine(folder, "before.txt"), after = Path.Combine(folder, "after.txt");
            // A log is a prompt R# followed by a command, then that command's output up to the
            // next prompt. Here: show version is the same in both, show cpu changes from 5% to 7%,
            // and show clock is only in the first file.
            File.WriteAllText(before, "R#show version\r\nOS 11.0\r\nR#show cpu\r\nCPU 5%\r\nR#show clock\r\n10:00\r\nR#");
            File.WriteAllText(after, "R#show version\r\nOS 11.0\r\nR#show cpu\r\nCPU 7%\r\nR#");

            Check(OpenCompare(before, after));

            string result = "";
            // Polled until a CompareResultForm in the left panel shows text containing show
            // version; until then the read gives "".
            Assert.True(TestHelper.WaitUntil(() => (result = TestHelper.OnUi(() =>
                Program.MainForm.LeftMainSplitterPanel.Controls.OfType<CompareResultForm>().Select(f => f.Controls.Find("tb_result", true).First().Text).FirstOrDefault() ?? "")).Contains("show version")));
            Assert.Contains("show version：相同", result);
            Assert.Contains("show cpu：有变化", result);
            Assert.Contains("show clock：仅调整前有", result);
        }

        [Fact]
        public void PathThatDoesNotExistIsRefused()
        {
            string folder = TestHelper.NewFolder(), before = Path.Combine(folder, "before.txt");
            File.WriteAllText(before, "R#show version\r\n");

            Check(OpenCompare(before, Path.Combine(folder, "missing.txt")));

            // The missing path is the second one, so the error names the log after the change.
            Assert.Equal("网络调整/升级后LOG不是有效的文件，请重新选择", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
        }
    }
}
