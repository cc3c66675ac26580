/*
 * Collects user and business details for an upload of assessment log files and topology files. The
 * form works through an FtpUploadSupport built in Load from the entry combo boxes, which
 * initializes, validates, saves and clears those fields. It chooses between normal and one-click
 * upload with two check boxes that are kept mutually exclusive. On confirm, it saves the details,
 * records the log files through TimeUploadLog, sends each topology file over FTP and then closes.
 * File lists are held in text boxes as paths joined by ";".
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ZenveLin.NetDetect.Core;
using ZenveLin.NetDetect.Core.Business;
namespace zenvelin.FuncWindow.FileUpload
{
    public partial class FtpUploadLogForm : Form
    {
        /// <summary>
        /// Button text used in the mode where no files were passed in; btn_noUpload_Click compares
        /// against it to close without asking.
        /// </summary>
        private const string m_noUploadText = "取消";
        List<string> m_lstFileName;
        FtpUploadSupport ftp_Support;
        private static bool m_IsClickUpload;
        private bool m_IsShowTips = true;
        private bool m_IsIgnoreReport = true;
        /// <summary>
        /// A null list becomes an empty list, so Load can always iterate it and take Count. The
        /// constructor overwrites both flag initializers with its arguments.
        /// </summary>
        public FtpUploadLogForm(List<string> lstFileName, bool isShowTips = true,bool isIgnoreReport = false)
        {
            InitializeComponent();
            if (lstFileName == null)
            {
                lstFileName = new List<string>();
            }
            m_lstFileName = lstFileName;
            m_IsShowTips = isShowTips;
            m_IsIgnoreReport = isIgnoreReport;
        }
        private void FtpUploadLogForm_Load(object sender, EventArgs e)
        {
            // Must run before anything that reaches the customer type or uploader type handlers,
            // since both call ftp_Support.
            ftp_Support = new FtpUploadSupport(m_userName, m_phone, m_finnalname, cb_FileNum, cb_customType,
                 lb_FileNum, cb_uploaderType, cb_province, cb_email, cb_friendInfo,comboBox_customer,comboBox_telphone,comboBox_role);
            m_IsClickUpload = false;
            ftp_Support.InitFileTotal();
            lb_Error.Text = "";
            // Paths are joined with a trailing separator, for example ["a.log","b.log"] gives
            // "a.log;b.log;", which the later splits with RemoveEmptyEntries undo.
            foreach (var fileName in m_lstFileName)
            {
                tb_uploadFileName.Text += fileName + ";";
            }
            // When files are passed in, the file list is locked and the reminder is shown unless
            // tips are turned off or the report is ignored. With no files, the cancel text is set
            // instead.
            if (m_lstFileName.Count > 0)
            {
                tb_uploadFileName.Enabled = false;
                btn_uploadInfos.Enabled = false;
                lb_Error.Text = "提醒：1.填写正确用户信息，点击“确认上传”，工具将自动生成巡检报告\r\n         （即使没有连接网络亦可）\r\n        2.点击“不上传”，将无法生成巡检报告";
                
                if (!m_IsShowTips || m_IsIgnoreReport)
                {
                    lb_Error.Text = "";
                }
            }
            else
            {
                btn_noUpload.Text = m_noUploadText;
            }
            // Runs after the file text box is filled, because it chooses the check box state from
            // that text.
            InitUploadInfo();
            // Defaults to the first uploader type only when nothing is already selected.
            if (cb_uploaderType.Items.Count > 0 && cb_uploaderType.Text.IsNullOrWhiteSpace())
            {
                cb_uploaderType.Text = cb_uploaderType.Items[0].ToString();
            }
        }
        /// <summary>
        /// 记录用户操作中上传文件
        /// </summary>
        void UploadFileOperation()
        {
            if (cb_normal_upload.Checked)
            {
                UploadNormalFile();
            }
            else
            {
                UploadWorkSpaceAllFile();
            }
        }
        void UploadNormalFile()
        {
            string[] files = tb_uploadFileName.Text.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Receives the number of split entries, including any that are blank.
            NetAssessOperation.Init(files.Length);
            bool isHasNextFile = false;
            // True only when the user picked the files here, because the box is disabled when
            // files came from the constructor, and normal upload is on.
            bool isTrueUpload = tb_uploadFileName.Enabled && cb_normal_upload.Checked;
            // The field values are read once, so every file in the batch gets the same details.
            string _userName = m_userName.Text;
            string _phone = m_phone.Text;
            string _finnalName = m_finnalname.Text;
            string _customType = cb_customType.Text;
            string _fileNum = cb_FileNum.Text;
            string _uploadType = ftp_Support.UploadType();
            string _province = cb_province.Text, _email = cb_email.Text,_customer = comboBox_customer.Text, _telphone = comboBox_telphone.Text,_role = comboBox_role.Text;
            for (int i = 0; i < files.Length; i++)
            {
                if (!files[i].IsNullOrWhiteSpace())
                {
                    // Marks every file except the last index, so for three files the values are
                    // true, true, false.
                    isHasNextFile = i != files.Length - 1;
                    TimeUploadLog.Instance().InitBatchDataInfo(files[i], isHasNextFile, _userName, _phone, _finnalName,
                    _customType, _fileNum, isTrueUpload, false, _uploadType,_province,_email,_customer,_telphone,_role,m_IsIgnoreReport);
                }
            }
        }
        /// <summary>
        /// 记录工作目录所有文件
        /// </summary>
        public void UploadWorkSpaceAllFile()
        {
            // This list is handed to TimeUploadLog and checked afterwards; if it is still empty,
            // the user is told there was no log to upload.
            List<string> lstPath = new List<string>();
            TimeUploadLog.Instance().UploadWorkSpaceAllFile(lstPath, m_userName.Text, m_phone.Text,
                m_finnalname.Text, cb_customType.Text, cb_FileNum.Text, false, true, false, ftp_Support.UploadType(),
                cb_province.Text, cb_email.Text,comboBox_customer.Text,comboBox_telphone.Text,comboBox_role.Text,false);
            if (lstPath.Count <= 0)
            {
                MessageBox.Show(@"工作目录没有未上传的LOG", @"提示");
            }
        }
        void UploadTopology()
        {
            string[] uploadFiles = m_moreFilePath.Text.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string errorMsg = "";
            string errorFiles = "";
            string networkfileName;
            foreach (string filePath in uploadFiles)
            {
                // Reset for each file so that one failure's message does not carry over to the
                // next file.
                errorMsg = "";
                // The remote name is the current-time file string, an underscore, and the local
                // file name.
                networkfileName = String.Format("{0}_{1}",DateTimeHelper.GetCurrentTimeFileString(),FileHelper.GetFileName(filePath));
                if(FtpHelper.FtpUploadOnly(filePath, m_finnalname.Text, ref errorMsg, networkfileName) != FtpOperationStateResult.SUCCESS)
                {
                    // Each failure appends the file name followed directly by its message and a
                    // comma, for example "a.vsd" plus its message plus ",". The failure text is
                    // added once after the loop.
                    errorFiles += String.Format("{0}{1},",FileHelper.GetFileName(filePath), errorMsg);
                }
            }
            if (!errorFiles.IsNullOrWhiteSpace())
            {
                errorFiles += "上传失败";
                lb_Error.Text = errorFiles;
                // The form closes right after the upload, so the failure is also shown here.
                MessageBox.Show(errorFiles, @"提示");
            }
        }
        private void btn_uploadInfos_Click(object sender, EventArgs e)
        {
            lb_Error.Text = "";
            // Starts in the workspace folder under the application path. The chosen files are
            // appended to the existing text rather than replacing it.
            openFileDialog1.InitialDirectory = String.Format(@"{0}\{1}\", FileHelper.AppPath, @"workspace");
            //存储了先前选择进行还原的目录
            openFileDialog1.RestoreDirectory = true;
            //表头
            openFileDialog1.Title = "选择上传文件";
            openFileDialog1.Filter = "文本文件 (*.txt)|*.txt|日志文件 (*.log)|*.log";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (var path in openFileDialog1.FileNames)
                {
                    tb_uploadFileName.Text += path + ";";
                }
            }
        }
        /// <summary>
        /// Same dialog setup as the log picker, but with all file types. The result is appended to
        /// the topology path box.
        /// </summary>
        private void 浏览_Click(object sender, EventArgs e)
        {
            lb_Error.Text = "";
            openFileDialog1.InitialDirectory = @"C:\\";
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = @"选择上传拓扑文件";
            openFileDialog1.Filter = "所有文件 (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (var path in openFileDialog1.FileNames)
                {
                    m_moreFilePath.Text += path + ";";
                }
            }
        }

        private void FtpUploadLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void cb_normal_upload_CheckedChanged(object sender, EventArgs e)
        {
            // Setting the other box fires its handler, which writes back the value this box
            // already has. No further event is raised, so the pair settles with exactly one box
            // checked.
            cb_all_upload.Checked = ! cb_normal_upload.Checked;
            if (cb_normal_upload.Checked)
            {
                UploadInfoVisible(true);
                // Returns the topology row to its original Y, which InitUploadInfo stored in
                // lb_base_Location.
                UploadInfoLocationChange(lb_base_Location.Location.Y);
            }
        }

        private void cb_all_upload_CheckedChanged(object sender, EventArgs e)
        {
            cb_normal_upload.Checked = !cb_all_upload.Checked;
            if (cb_all_upload.Checked)
            {
                UploadInfoVisible(false);
                // With the file row hidden, the topology row moves up to the Y of the tips line,
                // which is stored in lb_next_Location.
                UploadInfoLocationChange(lb_next_Location.Location.Y);
            }
        }
        /// <summary>
        /// Shows or hides the log-file row: its label, hint, text box and browse button.
        /// </summary>
        void UploadInfoVisible(bool isVisible)
        {
            lb_upload_file.Visible = isVisible;
            lb_upload_tips.Visible = isVisible;
            tb_uploadFileName.Visible = isVisible;
            btn_uploadInfos.Visible = isVisible;
        }
        /// <summary>
        /// Moves the topology label, text box and browse button to one Y while keeping each one's
        /// X.
        /// </summary>
        void UploadInfoLocationChange(int location)
        {
            m_moreFilePath.Location = new System.Drawing.Point(m_moreFilePath.Location.X, location);
            lb_upload_topu.Location = new System.Drawing.Point(lb_upload_topu.Location.X, location);
            浏览.Location = new System.Drawing.Point(浏览.Location.X,location);
        }
        void InitUploadInfo()
        {
            // The empty marker labels keep the original layout positions. This has to happen
            // before setting Checked below, because that fires the handler that moves the
            // controls.
            lb_base_Location.Location = lb_upload_topu.Location;
            lb_next_Location.Location = lb_upload_tips.Location;
            if (tb_uploadFileName.Text.IsNullOrWhiteSpace())
            {
                cb_normal_upload.Checked = true;
            }
            else
            {
                // When files came in, normal mode is forced and both check boxes are locked so the
                // passed list cannot be bypassed.
                cb_normal_upload.Checked = true;
                cb_normal_upload.Enabled = false;
                cb_all_upload.Enabled = false;
            }
        }

        private void cb_customType_SelectedValueChanged(object sender, EventArgs e)
        {
            ftp_Support.CustomTypeChanged();
        }

        private void 确定_updatalog_Click(object sender, EventArgs e)
        {
            // Blocks the upload unless ftp_Support reports its fields filled, a file list exists
            // in normal mode, a file number exists when the customer type needs one, a unit exists
            // for friend-type uploaders, and the customer check passes.
            if (ftp_Support.IsNullOrWhiteSpace() || (tb_uploadFileName.Text.IsNullOrWhiteSpace() && cb_normal_upload.Checked) || (cb_FileNum.Text.IsNullOrWhiteSpace() && cb_customType.Text.IsNeedFileNumInput())
                || (cb_friendInfo.Text.IsNullOrWhiteSpace() && ftp_Support.IsFriendType()) || !ftp_Support.IsCustomerCheckSuccess())
            {
                MessageBox.Show(@"所有带有*选项不能为空，请重新填写",@"提示");
                return;
            }
            // The entered details are saved first, then the logs are recorded, then the topology
            // is sent, and finally the form closes.
            ftp_Support.WriteToFileTotal();
            UploadFileOperation();
            UploadTopology();
            m_IsClickUpload = true; Close();
        }

        private void 重填_Click(object sender, EventArgs e)
        {
            ftp_Support.ClearFileTotal();
        }

        private void btn_noUpload_Click(object sender, EventArgs e)
        {
            // Closes without confirming when no files were passed in or the report is ignored.
            // Otherwise, after confirmation, the listed files are handed to NoUploadFiles before
            // closing.
            if (btn_noUpload.Text == m_noUploadText || m_IsIgnoreReport)
            {
                CloseForm();
            }
            else if(MessageBox.Show("取消上传将不能生成报告\r\n确认取消上传吗？", @"提示", MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                string[] files = tb_uploadFileName.Text.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                TimeUploadLog.Instance().NoUploadFiles(files);
                CloseForm();
            }
        }
        void CloseForm()
        {
            m_IsClickUpload = true; Close();
        }

        private void cb_uploaderType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Clears the unit on every uploader change, so a value from the previous type is not
            // carried over.
            cb_friendInfo.Text = "";
            if (ftp_Support.IsFriendType())
            {
                cb_friendInfo.Visible = true;
                lb_unit.Visible = true;
            }
            else
            {
                cb_friendInfo.Visible = false;
                lb_unit.Visible = false;
            }
            // For direct users, the contact panel is emptied and disabled. Any other type
            // re-enables it, leaving the fields blank for new input.
            if (ftp_Support.IsDirectUser())
            {
                comboBox_customer.Text = null;
                comboBox_telphone.Text = null;
                comboBox_role.Text = null;
                panel_userInfo.Enabled = false;
            }
            else
            {
                panel_userInfo.Enabled = true;
            }
        }


    }
}
