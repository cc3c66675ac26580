/*
 * A form that starts and stops a timed device monitor and keeps its settings in small ini files.
 * Load restores the saved interval and on/off flag into the controls, but only updates the status
 * text and does not start the monitor. Start checks the interval, saves it with an "on" flag,
 * fills the left list with the monitor titles and starts the helper. Close saves defaults, empties
 * the left list and stops the helper. The public log and list methods can be called from any
 * thread, because each one passes its work to the UI thread when needed.
 */
using System;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.Monitor
{
    public partial class TimeMonitorMainForm : Form
    {
        /// <summary>
        /// A single helper instance is shared by start, stop and form closing, and Close is called
        /// on it before each new start.
        /// </summary>
        private TimeMonitorHelper helper = new TimeMonitorHelper();
        /// <summary>
        /// Guards the right-hand list. Both writes and clears take this lock after they have been
        /// passed to the UI thread.
        /// </summary>
        object m_writeLogLock = new object();
        public TimeMonitorMainForm()
        {
            InitializeComponent();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileHelper.ExcuteClickExcelLink();
        }

        private void btn_start_Click(object sender, EventArgs e)
        {
            // An empty field is checked separately, so it gets its own message before the number
            // check.
            if (StringHelper.IsNullOrWhiteSpace(m_TimeMonitorInterval.Text))
            {
                MessageBox.Show("带*项为必填，请正确填写监控频率信息", "提示");
                return;
            }

            int interval;
            // Only a whole number passes. "5" gives 5, while "5.5" or "abc" shows a message and
            // nothing is saved or started.
            if (!int.TryParse(m_TimeMonitorInterval.Text, out interval))
            {
                MessageBox.Show("填写错误！监控频率应填写数字", "提示");
                return;
            }
            // A recorded session is replayed only from the program's own folder, not from a
            // drive root that any user may write to.
            MonitorBaseContainer.AddSimilaData(FileHelper.GetPath("MonitorTest.txt"));
            // The interval is saved as text so that Load can put it back into the combo box.
            StorageHelper.WriteLine("timeMonitorInterval.ini", false, interval.ToString());
            StorageHelper.WriteLine("timeMonitorIsStart.ini", false, "true");
            SetLBState(true);
            // m_titles is set by InitMonitorTitle during Load. If it is still null, the left list
            // is only cleared.
            AddLeft(m_titles);
            MessageBox.Show("实时监控已开启！", "开启成功");
            StartTimeMonitor();
        }

        public virtual void StartTimeMonitor()
        {
            helper.Close();
            // The log handlers are assigned before StartTimerMonitor, so they are already in place
            // when monitoring begins.
            helper.ClearLog = new ITimerMonitorNULLHandler(MonitorFormControl.ClearLog);
            helper.RunLog = new ITimerMonitorAlertHandler(MonitorFormControl.RunLog);
            helper.StartTimerMonitor(new ITimerMonitorAlertHandler(MonitorFormControl.ShowAlertForm), new ITimerMonitorAlertHandler(MonitorFormControl.WriteLog));
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            // Stopping saves "10" as the interval, so the next Load shows 10 instead of the last
            // value used.
            StorageHelper.WriteLine("timeMonitorInterval.ini", false, "10");
            StorageHelper.WriteLine("timeMonitorIsStart.ini", false, "false");
            SetLBState(false);
            ClearLeft();
            helper.Close();
            SetCurrentRunLog("已关闭");
            MessageBox.Show("实时监控已关闭！", "关闭成功");
        }

        private void TimeMonitorMainForm_Load(object sender, EventArgs e)
        {
            linkLabel1.Text = FileHelper.GetFileName(ExcelHelper.FileAllName);
            m_TimeMonitorInterval.Text = StorageHelper.ReadFirstLine("timeMonitorInterval.ini");
            // The flag is compared in lower case, so "True" or "TRUE" also count as on.
            bool isStart = StorageHelper.ReadFirstLine("timeMonitorIsStart.ini").ToLower() == "true";
            cb_isStart.Checked = isStart;
            SetLBState(isStart);
            InitMonitorTitle();
        }

        void SetCurrentRunLogCoreOperation(string info)
        {
            // Long text is cut to 30 characters. A 45-character message shows only its first 30.
            lb_runlog.Text = info.Length > 30 ? info.Substring(0, 30) : info;
        }

        public void SetCurrentRunLog(string info)
        {
            // Invoke runs the update on the UI thread and waits for it to finish before returning.
            if (this.lb_runlog.InvokeRequired)
            {
                this.lb_runlog.Invoke(new EventHandler(delegate
                {
                    SetCurrentRunLogCoreOperation(info);
                }));
                return;
            }
            SetCurrentRunLogCoreOperation(info);
        }

        void SetLBState(bool isShow)
        {
            if (isShow)
                lb_state.Text = "当前状态 : 监控开启";
            else
                lb_state.Text = "当前状态 : 监控关闭";
        }

        public void WriteLog(string content)
        {
            if (this.listview_right.InvokeRequired)
            {

                this.listview_right.Invoke(new EventHandler(delegate
                 {
                     WriteLogCoreOperation(content);
                 }));
                return;
            }
            WriteLogCoreOperation(content);
        }
        private void WriteLogCoreOperation(string content)
        {
            lock (m_writeLogLock)
            {
                // Each entry is prefixed with a space.
                this.listview_right.Items.Add(" " + content);
            }
        }

        public void ClearLog()
        {
            if (this.listview_right.InvokeRequired)
            {
                this.listview_right.Invoke(new EventHandler(delegate
                {
                    ClearLogCoreOperation();
                }));
                return;
            }
            ClearLogCoreOperation();
        }

        private void ClearLogCoreOperation()
        {
            lock (m_writeLogLock)
            {
                // ListView.Clear removes the columns as well as the items.
                this.listview_right.Clear();
            }
        }

        public void AddLeft(string[] strtitles)
        {
            if (this.listview_left.InvokeRequired)
            {
                this.listview_left.Invoke(new EventHandler(delegate
                {
                    AddLeftCoreOperation(strtitles);
                }));
                return;
            }
            AddLeftCoreOperation(strtitles);
        }

        private void AddLeftCoreOperation(string[] strtitles)
        {
            // The list is cleared first, so each call replaces the titles instead of adding to
            // them.
            ClearLeft();
            if (strtitles == null)
                return;
            foreach (string title in strtitles)
            {
                this.listview_left.Items.Add(title);
            }
        }

        private void ClearLeft()
        {
            this.listview_left.Items.Clear();
        }

        /// <summary>
        /// 初始化监控项
        /// </summary>
        public void InitMonitorTitle()
        {
            // These are the titles shown in the left list when monitoring starts.
            m_titles = new string[] { "CPU监控", "内存监控", "SKB监控", "RDP监控", "ARP监控", "电源监控", "HG监控", "POE电源监控", "POE端口状态监控", "电压监控", "温度监控" };
        }

        private void TimeMonitorMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the helper whenever the form closes, whether or not monitoring was started.
            helper.Close();
        }
    }
}
