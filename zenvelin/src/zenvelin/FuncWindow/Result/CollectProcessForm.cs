/*
 * Runs information collection for a list of devices, one worker thread per device, and shows their
 * shared progress plus the log of the device picked in cmb_dev. Each worker calls AssessHelper
 * with two callbacks: progress reports pass through ProgressBarCallback to the single bar under
 * m_collectObj, and text reports reach textBox1 only for the selected device. Once every device
 * that has not failed reports its end, the bar fills and the form moves on: to an FTP upload
 * dialog for EOne data, otherwise to AssessProcessForm. Failed devices go into m_lstDataRemove; if
 * all fail, control returns to NetAssessForm.
 */
using PercentExtend;
using ZenveLin.NetDetect.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace zenvelin.FuncWindow.Result
{
    public partial class CollectProcessForm : Form
    {
        List<BatchdataInfo> m_lstData = null;
        List<BatchdataInfo> m_lstDataRemove = null;
        EBatchDataType m_DataType;
        /// <summary>
        /// Guards CurrentMaxNum, m_lstDataRemove and the bar updates against the device threads
        /// running at once.
        /// </summary>
        object m_collectObj = new object();
        /// <summary>
        /// The bar starts at a maximum of 1 and only grows, raised by each report whose total
        /// exceeds it.
        /// </summary>
        int m_defaultProgressBarMaxNum = 1;
        /// <summary>
        /// Passed on to AssessProcessForm when collection ends for data that is not EOne.
        /// </summary>
        bool m_IsIgnoreReport = false;
        private CollectProcessForm()
        {
            InitializeComponent();
        }
        public CollectProcessForm(List<BatchdataInfo> lstData, bool isIgnoreReport = false)
            : this()
        {
            m_lstData = lstData;
            m_lstDataRemove = new List<BatchdataInfo>();

            if (m_lstData != null && m_lstData.Count > 0)
            {
                // The data type is read from the first entry only and decides what follows
                // collection for the whole list.
                m_DataType = m_lstData[0].DataType;
            }
            m_IsIgnoreReport = isIgnoreReport;
        }
        private void CollectProcess_Load(object sender, EventArgs e)
        {
            InitLoad();
        }

        /// <summary>
        /// The combo entries and the key matched in SelectDevCallback are both built here, so the
        /// two stay comparable.
        /// </summary>
        string GetIPPortString(string ip, string port)
        {
            return string.Format("{0}:{1}", ip, PortHelper.GetRealPort(port));
        }

        string GetIPPortString(BatchdataInfo data)
        {
            return GetIPPortString(data.m_ipAddress, data.m_port);
        }
        //初始化Load
        private void InitLoad()
        {
            if (m_lstData == null || m_lstData.Count <= 0)
            {
                MessageBox.Show("无效的信息配置");
                ReturnToParentForm();
                return;
            }
            // With a single device there is nothing to choose, so the selector and its label are
            // hidden.
            if (m_lstData.Count == 1)
            {
                lb_currentDev.Hide();
                cmb_dev.Hide();
            }
            // Entries are added before any worker starts, so SelectDevCallback already has a
            // selected device to compare against.
            foreach (BatchdataInfo item in m_lstData)
            {
                AddDevText(GetIPPortString(item));

            }
            percentProgressBar1.Maximum = m_defaultProgressBarMaxNum;

            //执行收集
            foreach (BatchdataInfo item in m_lstData)
            {
                // Each device runs on its own thread; results come back through the callbacks and
                // OperResult.
                ThreadHelper.Run(ExcuteNetAssess, item);
            }
        }

        void AddDevText(string txt)
        {
            // Devices sharing the same ip:port produce only one entry; the first added becomes the
            // selected text.
            if (cmb_dev.Items.Contains(txt))
            {
                return;
            }
            cmb_dev.Items.Add(txt);
            if (StringHelper.IsNullOrWhiteSpace(cmb_dev.Text))
            {
                cmb_dev.Text = txt;
            }
        }

        void RemoveDevTextThread(string txt)
        {
            if (cmb_dev.InvokeRequired)
            {
                cmb_dev.Invoke(new EventHandler(delegate
                {
                    RemoveDevText(txt);
                }));
                return;
            }
            RemoveDevText(txt);
        }

        void RemoveDevText(string txt)
        {
            if (!cmb_dev.Items.Contains(txt))
            {
                return;
            }
            cmb_dev.Items.Remove(txt);
            // If the removed entry was the one shown, the first remaining entry takes its place,
            // or the text is cleared when none remain.
            if (cmb_dev.Text == txt)
            {
                if (cmb_dev.Items.Count > 0)
                {
                    cmb_dev.Text = cmb_dev.Items[0].ToString();
                }
                else
                {
                    cmb_dev.Text = "";
                }

            }
        }

        void ExcuteNetAssess(object mobj)
        {
            BatchdataInfo data = mobj as BatchdataInfo;
            if (data == null)
            {
                return;
            }
            AssessHelper helper = new AssessHelper();
            // Blocks this worker thread until the device's collection ends.
            NetAssessState M_State = helper.NetAssessConnectionOperation(data, ProgressBarCallback, SelectDevCallback, "");

            OperResult(M_State, data);
        }

        int CurrentMaxNum = 0;
        bool m_isRunChange = false;
        void ProgressBarCallback(params object[] mobj)
        {
            lock (m_collectObj)
            {
                // Invoke runs the update on the UI thread while this worker still holds the lock,
                // so reports from different devices are applied one at a time.
                if (percentProgressBar1.InvokeRequired)
                {
                    percentProgressBar1.Invoke(new ExcuteConnectionCallBack(delegate(object[] obj)
                    {
                        ExcutePercentBarInfo(obj);
                    }), new object[] { mobj });
                    return;
                }
                ExcutePercentBarInfo(mobj);
            }
        }

        void ExcutePercentBarInfo(params object[] obj)
        {
            // Reports carry the total in obj[0] and the current value in obj[1].
            if (obj == null
                || obj.Length <= 0
                || obj.Length > 2)
            {
                return;
            }
            //调整进度条最大值
            if (percentProgressBar1.Maximum < (int)obj[0])
            {
                percentProgressBar1.Maximum = (int)obj[0];
            }
            //统计当前是否结束
            if ((int)obj[1] == (int)obj[0])
            {
                CurrentMaxNum++;
                // A device counts as finished when its current value equals its total, whatever
                // the bar shows. The bar is only filled once every device not dropped for an
                // error has finished: with 3 devices and 1 failed, the first finish returns here
                // and the second fills the bar.
                if (CurrentMaxNum < m_lstData.Count - m_lstDataRemove.Count)
                {
                    return;
                }
                obj[1] = percentProgressBar1.Maximum;
            }
            else if (percentProgressBar1.Value >= (int)obj[1])
            {
                return;
            }
            //执行值
            percentProgressBar1.Value = (int)obj[1];

            if (percentProgressBar1.Value == percentProgressBar1.Maximum)
            {

                if (m_isRunChange)
                {
                    return;
                }
                // Set before the thread starts, so later reports at the maximum cannot start the
                // next step again.
                m_isRunChange = true;
                //线程开启新的界面
                ThreadHelper.Run(AssessCompleteThreadRunNextMain);
            }
        }

        void AssessCompleteThreadRunNextMain()
        {
            percentProgressBar1.Invoke(new EventHandler(delegate
            {
                // The delay runs inside Invoke, on the UI thread, keeping the full bar visible for
                // two seconds before the next view opens.
                ThreadHelper.Sleep(2000);
                //一键收集
                if (m_DataType == EBatchDataType.EOne)
                {
                    percentProgressBar1.TextEndPercent = "一键收集已完成";
                    Program.OpenDialog(new FileUpload.FtpUploadLogForm(GetListFileName(), true, false));
                    return;
                }
                //分页收集
                Program.AddLeftMainControl(new AssessProcessForm(m_lstData, m_IsIgnoreReport));
            }));
        }

        List<string> GetListFileName()
        {
            List<string> m_path = new List<string>();
            // This class never removes items from m_lstData, so file names of failed devices are
            // included as well.
            foreach (BatchdataInfo data in m_lstData)
            {
                m_path.Add(data.m_fileName);
            }
            return m_path;
        }

        void SelectDevCallback(params object[] mobj)
        {
            // The payload is ip, port and text; the text is appended only when that device is the
            // one selected in the combo.
            textBox1.Invoke(new ExcuteConnectionCallBack(delegate(object[] obj)
            {
                if (cmb_dev.Text == null || cmb_dev.Text == "")
                {
                    return;
                }
                if (obj == null
                    || obj.Length <= 0
                    || obj.Length > 3)
                {
                    return;
                }
                if (cmb_dev.Text != GetIPPortString(obj[0].ToString(), obj[1].ToString()))
                {
                    return;
                }
                textBox1.AppendText(obj[2].ToString());
            }), new object[] { mobj });
        }

        public void OperResult(NetAssessState m_state, BatchdataInfo data)
        {
            // Called on the worker thread; states not listed here show no message but are still
            // handled as errors below.
            switch (m_state)
            {
                case NetAssessState.UsernameorPasswordCheckFail:
                    MessageBox.Show(String.Format("设备{0}:{1}用户名或者密码信息填写错误！\r\n请确认后重新填写！",
                        data.m_ipAddress, data.m_port), "账户错误提醒");
                    break;
                case NetAssessState.FileCreateFail:
                case NetAssessState.ConnectionFail:
                    MessageBox.Show(String.Format("设备{0}:{1}连接错误！\r\n请确认是否能连接！",
                        data.m_ipAddress, data.m_port), "连接错误提醒");
                    break;
                case NetAssessState.FileReadFail:
                    MessageBox.Show(String.Format("设备{0}:{1}连接时出现了异常！\r\n{2}\r\n请确保配置正确并能正常连接！",
                        data.m_ipAddress, data.m_port, data.strException), "异常提醒");
                    break;
            }
            //发生错误
            if (m_state != NetAssessState.Success)
            {
                // A failed device is counted here so the finish check in ExcutePercentBarInfo
                // stops waiting for it, and its entry leaves the device list. The lock orders
                // this with the progress reports of the other devices' threads.
                lock (m_collectObj)
                {
                    m_lstDataRemove.Add(data);
                    // The devices left may all have finished already, their last report waiting
                    // for this one: a final report fills the bar for them.
                    if (m_lstDataRemove.Count < m_lstData.Count && CurrentMaxNum >= m_lstData.Count - m_lstDataRemove.Count)
                    {
                        // Monitor locks are reentrant, so this nested call takes m_collectObj
                        // again on the same thread without blocking.
                        ProgressBarCallback(percentProgressBar1.Maximum, percentProgressBar1.Maximum);
                    }
                }
                RemoveDevTextThread(GetIPPortString(data));
            }
            //判断是否执行完全
            if (m_lstDataRemove.Count == m_lstData.Count)
            {
                ReturnToParentForm();
            }
        }

        private void ReturnToParentForm()
        {
            Program.AddLeftMainControl(new AssessSummary.NetAssessForm());
        }

        private void cmb_dev_SelectedValueChanged(object sender, EventArgs e)
        {
            // Only output arriving after the switch appears; earlier text for the newly selected
            // device is not shown.
            textBox1.Text = "";
        }
    }
}
