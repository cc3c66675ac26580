/*
 * Lets the user pick a before-change log and an after-change log and opens a comparison of them.
 * Both browse buttons share one dialog routine, which stores the full path in a field and shows
 * only the file name in a disabled text box. The check button validates both stored paths before
 * building the comparison view.
 */
using System;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.FileCompare
{
    public partial class StateCompareForm : Form
    {
        /// <summary>
        /// Full paths of the chosen files, empty until a file is picked. The text boxes show only
        /// names, so these fields are what the comparison uses.
        /// </summary>
        private string m_oldFileNamePath = "";
        private string m_newFileNamePath = "";

        public StateCompareForm()
        {
            InitializeComponent();
        }

        private void StateCompareForm_Load(object sender, EventArgs e)
        {
            // Disabled so the boxes are filled only by the browse dialog.
            tb_files1.Enabled = false;
            tb_files2.Enabled = false;
        }

        private void btn_select1_Click(object sender, EventArgs e)
        {
            OpenFileDialogOperation(tb_files1, ref m_oldFileNamePath);
        }

        private void btn_select2_Click(object sender, EventArgs e)
        {
            OpenFileDialogOperation(tb_files2, ref m_newFileNamePath);
        }

        /// <summary>
        /// The same dialog instance is set up again on every call. Cancelling leaves both the field
        /// and the text box unchanged.
        /// </summary>
        private void OpenFileDialogOperation(TextBox txtbox, ref string realpath)
        {
            openFileDialog1.InitialDirectory = string.Format("{0}\\{1}\\", FileHelper.AppPath, "workspace");
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = "选择比对文件";
            openFileDialog1.Filter = "文本文件 (*.txt)|*.txt|日志文件 (*.log)|*.log";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                realpath = openFileDialog1.FileName;
                txtbox.Text = FileHelper.GetFileName(openFileDialog1.FileName);
            }
        }

        private void btn_check_Click(object sender, EventArgs e)
        {
            // isFullPath only satisfies IsExist's ref parameter and is not read here.
            bool isFullPath = false;
            // Each path must be non-blank and reported as existing by FileHelper.IsExist. The
            // before-log is checked first, and the first failure shows a message and stops.
            if (StringHelper.IsNullOrWhiteSpace(m_oldFileNamePath) || !FileHelper.IsExist(m_oldFileNamePath, ref isFullPath))
            {
                MessageBox.Show("网络调整/升级前LOG不是有效的文件，请重新选择", "提示");
                return;
            }
            if (StringHelper.IsNullOrWhiteSpace(m_newFileNamePath) || !FileHelper.IsExist(m_newFileNamePath, ref isFullPath))
            {
                MessageBox.Show("网络调整/升级后LOG不是有效的文件，请重新选择", "提示");
                return;
            }
            // CompareResultForm receives both full paths in a BatchdataInfo and is shown through
            // Program.AddLeftMainControl.
            Program.AddLeftMainControl(new CompareResultForm(new BatchdataInfo
            {
                m_compareFiles1 = m_oldFileNamePath,
                m_compareFiles2 = m_newFileNamePath
            }));
        }
    }
}
