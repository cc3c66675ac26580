using System;
using System.Windows.Forms;

namespace zenvelin
{
    /// <summary>
    /// The main window: the screens in the left panel, a button for each top-level screen on the
    /// right.
    /// </summary>
    public partial class MainForm : MainFormBase
    {
        public MainForm()
        {
            InitFormBaseLoad();
            AddScreenButton("联网评估", (sender, e) => Program.AddLeftMainControl(new FuncWindow.AssessSummary.NetAssessForm()));
            AddScreenButton("串口线下检测", (sender, e) => Program.AddLeftMainControl(new FuncWindow.AssessSummary.OffLineAssessForm()));
            AddScreenButton("mgmt口线下检测", (sender, e) => Program.AddLeftMainControl(new FuncWindow.AssessSummary.OffLineMgmtForm()));
            AddScreenButton("运行状态比对", (sender, e) => Program.AddLeftMainControl(new FuncWindow.FileCompare.StateCompareForm()));
            AddScreenButton("实时监控", (sender, e) => Program.AddLeftMainControl(new FuncWindow.Monitor.TimeMonitorForm()));
            AddScreenButton("上传云端", (sender, e) => Program.OpenDialog(new FuncWindow.FileUpload.FtpUploadLogForm(null)));
        }

        /// <summary>
        /// The window's own layout comes right after the base's components, so that the buttons
        /// and the clip region read its full size.
        /// </summary>
        public override void InitFolder()
        {
            InitializeComponent();
            base.InitFolder();
        }

        public SplitterPanel LeftMainSplitterPanel
        {
            get { return splitContainer1.Panel1; }
        }

        /// <summary>
        /// A button on the right that opens a screen.
        /// </summary>
        private void AddScreenButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Name = text, Width = splitContainer1.Panel2.ClientSize.Width - 10, Height = 36 };
            button.Click += click;
            flowLayoutPanel1.Controls.Add(button);
        }
    }
}
