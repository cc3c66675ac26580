/*
 * Tests the log upload screen FtpUploadLogForm. Open keeps every form a test opens, and Dispose
 * disposes them after the test. FillUser fills the required user fields. The tests pick logs by
 * typing paths, click 确定, and answer the message boxes in the order they come. They then check the
 * FTP folder, the workspace, the report folder and the saved user details. Host() gives each test
 * its own hostnames, so files left on the FTP folder by earlier runs cannot match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ZenveLin.Tests.TestHelper;
using zenvelin.FuncWindow.FileUpload;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class UploadFormTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this list only holds the forms of the
        /// current test.
        /// </summary>
        readonly List<Form> m_opened = new List<Form>();

        FtpUploadLogForm Open(List<string> files = null)
        {
            // The form is created and shown on the UI thread. A null list means no preset logs.
            var form = TestHelper.OnUi(() => { var f = new FtpUploadLogForm(files); f.Show(); return f; });
            m_opened.Add(form);
            return form;
        }

        /// <summary>
        /// Disposes the upload screens the test opened, and with them the message boxes they own.
        /// </summary>
        public void Dispose()
        {
            TestHelper.OnUi(() => { m_opened.ForEach(f => f.Dispose()); return true; });
        }

        /// <summary>
        /// Sets the Text of any named control, on the UI thread.
        /// </summary>
        static void Set(Form form, string name, string text) => TestHelper.OnUi(() => Find<Control>(form, name).Text = text);

        static void FillUser(Form form)
        {
            Set(form, "m_userName", "tester");
            Set(form, "cb_email", "tester@example.com");
            Set(form, "m_finnalname", "end-user");
            Set(form, "cb_uploaderType", "直接用户");
        }

        /// <summary>
        /// Two calls in quick succession can give the same ticks, which is why the second host at
        /// the next line gets a "b" appended.
        /// </summary>
        static string Host() => "Up" + DateTime.Now.Ticks;

        [Fact]
        public void NormalUploadSendsThePickedLogsAndTheTopologyThenOffersTheUpdate()
        {
            string folder = TestHelper.NewFolder(), host1 = Host(), host2 = Host() + "b";
            string log1 = Path.Combine(folder, "log-one.txt"), log2 = Path.Combine(folder, "log-two.txt"), topo = Path.Combine(folder, "topo.png");
            File.WriteAllText(log1, "hostname " + host1 + "\r\n");
            File.WriteAllText(log2, "hostname " + host2 + "\r\n");
            File.WriteAllText(topo, "topology of " + host1);
            var form = Open();
            FillUser(form);
            // Paths are separated by ';', and the list also ends with one.
            Set(form, "tb_uploadFileName", log1 + ";" + log2 + ";");
            Set(form, "m_moreFilePath", topo + ";");

            Click(form, "确定");

            Assert.Contains("信息上传完毕", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
            // The update offer is answered No, so the test goes on without updating.
            Assert.Contains("有新的版本更新", TestHelper.AnswerMessageBox("提示", DialogResult.No));
            foreach (var host in new[] { host1, host2 })
            {
                Assert.True(MainProgramTests.FtpHas("hostname " + host + "\r\n"));
                // The uploaded file is named after 终端(end-user) and 设备名(host), and its content
                // must contain the appended identify line.
                Assert.Contains("NetDetect append identify", File.ReadAllText(Directory.GetFiles("/srv/zenvelin-ftp", "终端(end-user)_设备名(" + host + ")_*").Single()));
                string uploaded = Directory.GetFiles(Path.Combine(TestHelper.AppPath, "workspace"), "*设备名(" + host + ")*_1.txt").Single();
                // The report is written after the upload returns, hence the wait.
                Assert.True(TestHelper.WaitUntil(() => Directory.GetFiles(Path.Combine(TestHelper.AppPath, "report"), "*设备名(" + host + ")*.docx").Length == 1));
            }
            // Exactly one topology file with this content must be on the FTP folder.
            Assert.Single(Directory.GetFiles("/srv/zenvelin-ftp", "*_topo_客户名称(end-user).png").Where(f => File.ReadAllText(f) == "topology of " + host1));
        }

        [Fact]
        public void OneClickUploadSendsTheWorkspaceLogsLeftAndSaysWhenNoneIsLeft()
        {
            string host = Host();
            MainProgramTests.WriteLog("one-click_0.txt", "hostname " + host + "\r\n");
            var form = Open();
            FillUser(form);
            // cb_all_upload sends the workspace logs that are not yet uploaded, instead of picked
            // files.
            TestHelper.OnUi(() => Find<CheckBox>(form, "cb_all_upload").Checked = true);

            Click(form, "确定");
            TestHelper.AnswerMessageBox("提示", DialogResult.OK);
            TestHelper.AnswerMessageBox("提示", DialogResult.No);
            Assert.True(MainProgramTests.FtpHas("hostname " + host));

            // The second form gets no FillUser. Its details come back from the saved ones, as
            // SavedDetailsComeBackAndResetClearsThem shows.
            form = Open();
            TestHelper.OnUi(() => Find<CheckBox>(form, "cb_all_upload").Checked = true);
            // A topology file that cannot be sent is reported, though the form then closes.
            Set(form, "m_moreFilePath", Path.Combine(TestHelper.NewFolder(), "missing-topo.png") + ";");
            Click(form, "确定");
            // The first run already uploaded the only workspace log, so none is left.
            Assert.Equal("工作目录没有未上传的LOG", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
            Assert.Contains("missing-topo.png", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
        }

        [Fact]
        public void CancellingPresetLogsMarksThemNotToUpload()
        {
            MainProgramTests.WriteLog("cancelled.txt", "hostname " + Host() + "\r\n");
            // The preset list names the workspace log by its file name only.
            var form = Open(new List<string> { "cancelled.txt" });

            Click(form, "btn_noUpload");
            TestHelper.AnswerMessageBox("提示", DialogResult.OK);

            string renamed = Path.Combine(TestHelper.AppPath, "workspace", "UnUpload_cancelled.txt");
            // Cancelling renames the log with an UnUpload_ prefix, which IsAlreadyUploadFile then
            // treats as already handled.
            Assert.True(TestHelper.WaitUntil(() => File.Exists(renamed)));
            Assert.True(FileHelper.IsAlreadyUploadFile(renamed));
        }

        [Fact]
        public void EmptyRequiredFieldIsRefusedAndSendsNothing()
        {
            string host = Host();
            string log = MainProgramTests.WriteLog("refused.txt", "hostname " + host + "\r\n");
            var form = Open();
            FillUser(form);
            // Emptying a required field must stop the upload before anything is sent, and leave
            // the picked log in place.
            Set(form, "cb_email", "");
            Set(form, "tb_uploadFileName", log + ";");

            Click(form, "确定");

            Assert.Equal("所有带有*选项不能为空，请重新填写", TestHelper.AnswerMessageBox("提示", DialogResult.OK));
            Assert.False(MainProgramTests.FtpHas("hostname " + host));
            Assert.True(File.Exists(log));
        }

        [Fact]
        public void SavedDetailsComeBackAndResetClearsThem()
        {
            string log = MainProgramTests.WriteLog("saved.txt", "hostname " + Host() + "\r\n");
            var form = Open();
            FillUser(form);
            Set(form, "m_phone", "13800000000");
            Set(form, "tb_uploadFileName", log + ";");
            Click(form, "确定");
            TestHelper.AnswerMessageBox("提示", DialogResult.OK);
            TestHelper.AnswerMessageBox("提示", DialogResult.No);

            // A new form fills itself from the saved details, and the last line of m_user_ini
            // holds the user name.
            form = Open();
            Assert.Equal("tester", TestHelper.OnUi(() => Find<Control>(form, "m_userName").Text));
            Assert.Equal("13800000000", TestHelper.OnUi(() => Find<Control>(form, "m_phone").Text));
            Assert.Equal("tester", StorageHelper.ReadLastLine(Setting.m_user_ini));

            // 重填 empties the fields and also the saved last line.
            Click(form, "重填");
            Assert.True(TestHelper.WaitUntil(() => TestHelper.OnUi(() => Find<Control>(form, "m_userName").Text) == ""));
            Assert.Equal("", StorageHelper.ReadLastLine(Setting.m_user_ini));
        }
    }
}
