/*
 * Lists the monitors that have records for one device and shows the selected monitor's record.
 * Load keeps the names in TimeMonitorHelper.m_folder that start with "<device>-" and strips that
 * prefix. Selecting the first entry loads its file at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.Monitor
{
    /// <summary>
    /// The monitoring records of one device: its 实时监控信息\&lt;ip&gt;-&lt;monitor&gt;.txt files.
    /// </summary>
    public partial class TimeMonitorSubForm : Form
    {
        private readonly string m_devName;

        public TimeMonitorSubForm(string devName)
        {
            InitializeComponent();
            m_devName = devName;
        }

        private void TimeMonitorSubForm_Load(object sender, EventArgs e)
        {
            lb_dev.Text = m_devName;
            string prefix = m_devName + "-";
            foreach (var name in FileHelper.GetFolderName(TimeMonitorHelper.m_folder, false).Where(n => n.StartsWith(prefix)))
            {
                lst_monitor.Items.Add(name.Substring(prefix.Length));
            }
            if (lst_monitor.Items.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which loads the record; with
                // no entries the text box stays empty.
                lst_monitor.SelectedIndex = 0;
            }
        }

        private void lst_monitor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the name stripped at Load, "<folder>\<device>-<item>.txt".
            tb_record.Text = FileHelper.ReadFileString(FileHelper.GetPath(string.Format("{0}\\{1}-{2}.txt", TimeMonitorHelper.m_folder, m_devName, lst_monitor.SelectedItem)));
        }
    }
}
