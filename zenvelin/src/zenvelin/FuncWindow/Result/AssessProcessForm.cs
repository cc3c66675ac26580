/*
 * For each log, Load adds its name to the device list and starts the analyser on it. A one-second
 * timer reads each log's results once, when its TotalItem file exists, into a TreeViewContainer
 * kept in m_dicContainers. ShowResult draws the selected log's container, or a waiting message if
 * it is not read yet. Clicking an item calls ShowDetail through the TreeViewHelper callback.
 * Upload opens FtpUploadLogForm with every log's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TreeViewExtend;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.Result
{
    /// <summary>
    /// Runs the analyser on each collected log and shows its results as a tree: the items with
    /// a problem, a risk or to be confirmed, then those without risk. A click on an item shows
    /// its detail.
    /// </summary>
    public partial class AssessProcessForm : Form
    {
        /// <summary>
        /// Same order as cmb_dev's items.
        /// </summary>
        private readonly List<BatchdataInfo> m_lstData;
        private readonly bool m_IsIgnoreReport;
        /// <summary>
        /// Keyed by m_fileName; a key present means that log has been read, so each is read only
        /// once.
        /// </summary>
        private readonly Dictionary<string, TreeViewContainer> m_dicContainers = new Dictionary<string, TreeViewContainer>();
        private TreeViewHelper m_treeViewHelper;

        /// <summary>
        /// Result type to the temp file holding its details; types not listed, such as the no-risk
        /// one, show no detail.
        /// </summary>
        private static readonly Dictionary<string, string> m_dicDetailFiles = new Dictionary<string, string>
        {
            { Setting.strTxtproblemTitleKeyWord, Setting.strTempProblemItem },
            { Setting.strTxtRiskTitleKeyWord, Setting.strTempRiskItem },
            { Setting.strTxtUncomTitleKeyWord, Setting.strTempUncomfirmItem }
        };

        public AssessProcessForm(List<BatchdataInfo> lstData, bool isIgnoreReport)
        {
            InitializeComponent();
            m_lstData = lstData;
            m_IsIgnoreReport = isIgnoreReport;
        }

        private void AssessProcessForm_Load(object sender, EventArgs e)
        {
            // Created before SelectedIndex is set below, since that raises SelectedIndexChanged
            // and ShowResult.
            m_treeViewHelper = new TreeViewHelper(treeViewControl1, ShowDetail);
            for (int i = 0; i < m_lstData.Count; i++)
            {
                cmb_dev.Items.Add(m_lstData[i].m_fileName);
                // The second argument is the log's 1-based position in m_lstData.
                ProcessHelper.Start(Path.Combine(Setting.strWorkPlaceFolder, m_lstData[i].m_fileName), i + 1);
            }
            // Requires at least one log; with nothing read yet this shows the waiting text.
            cmb_dev.SelectedIndex = 0;
            timer1.Start();
        }

        /// <summary>
        /// A log's results are read once the analyser has written TotalItem.txt.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            foreach (BatchdataInfo data in m_lstData)
            {
                // Skips logs already read and those whose TotalItem file is not there yet.
                if (m_dicContainers.ContainsKey(data.m_fileName) || !FileHelper.Exist(FileHelper.GetTempJOBIDFileName(data.m_fileName, Setting.strTxtTotalItem)))
                {
                    continue;
                }
                m_dicContainers.Add(data.m_fileName, ReadResult(data.m_fileName));
            }
            // Stops polling once every log has a container.
            if (m_dicContainers.Count == m_lstData.Count)
            {
                timer1.Stop();
            }
            // Called every tick so the selected log switches from waiting to its results as soon
            // as it is read.
            ShowResult();
        }

        private TreeViewContainer ReadResult(string fileName)
        {
            var container = new TreeViewContainer("检测结果（共{0}项）", "无风险（{0}项）", "{0}项", "{0}项{1}");
            string folder = FileHelper.GetTempJOBIDFolder(fileName);
            // The pattern matches the result files named "<id>---<result>---<command>.txt".
            foreach (string file in FileHelper.GetDirectoryFileName(folder, "*---*---*.txt"))
            {
                string num = "", type = "", title = "";
                // Splits the name into num, type and title; type decides the branch below.
                FileHelper.GetTmpJOBIDFileInfo(FileHelper.GetFileName(file), ref num, ref type, ref title);
                if (type == Setting.strTxtTrueTitleKeyWord)
                {
                    container.AddTrueView(type, title);
                }
                else
                {
                    // The name without extension is the id later handed to ShowDetail, e.g.
                    // "12---<type>---<command>.txt" gives "12---<type>---<command>".
                    container.AddFalseView(type, FileHelper.GetFileNameNoExt(file), title);
                }
            }
            container.Score = FileHelper.GetAssessScore(fileName);
            // Set only after all files are added and the score is read.
            container.IsEndAssess = true;
            return container;
        }

        private void ShowResult()
        {
            TreeViewContainer container;
            // Also covers a log that is still being analysed: the tree is emptied rather than left
            // showing another log.
            if (cmb_dev.SelectedItem == null || !m_dicContainers.TryGetValue(cmb_dev.SelectedItem.ToString(), out container))
            {
                lb_score.Text = "正在分析......";
                treeViewControl1.Nodes.Clear();
                return;
            }
            lb_score.Text = string.Format("分数：{0}", container.Score);
            // Tag holds the container last drawn, so repeated ticks don't rebuild the same tree.
            if (treeViewControl1.Tag != container)
            {
                treeViewControl1.Tag = container;
                m_treeViewHelper.InitTreeView(container);
            }
        }

        /// <summary>
        /// infoId is the result file's name, "&lt;id&gt;---&lt;result&gt;---&lt;command&gt;".
        /// </summary>
        private void ShowDetail(string infoId)
        {
            string num = "", type = "", title = "", detailFile;
            FileHelper.GetTmpJOBIDFileInfo(infoId, ref num, ref type, ref title);
            // Types without a detail file return, leaving the previous detail text.
            if (cmb_dev.SelectedItem == null || !m_dicDetailFiles.TryGetValue(type, out detailFile))
            {
                return;
            }
            // The detail line is looked up by log name, detail file and infoId.
            tb_detail.Text = FileHelper.GetFileLineContent(cmb_dev.SelectedItem.ToString(), detailFile, infoId);
        }

        private void cmb_dev_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared so a detail from the previous log is not shown beside the new tree.
            tb_detail.Text = "";
            ShowResult();
        }

        private void btn_upload_Click(object sender, EventArgs e)
        {
            var files = new List<string>();
            // Every log is uploaded, not just the selected one.
            m_lstData.ForEach(data => files.Add(data.m_fileName));
            Program.OpenDialog(new FileUpload.FtpUploadLogForm(files, true, m_IsIgnoreReport));
        }
    }
}
