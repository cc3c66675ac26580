/*
 * Hands ProcessHelper.Start the comparison-check folder, "tool.exe" and three arguments: the two
 * files to compare and an output folder. A one-second timer then waits for the result file and
 * shows its text once. The back button swaps this view for a new StateCompareForm through
 * Program.AddLeftMainControl.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.FileCompare
{
    /// <summary>
    /// Compares the two logs with the analyser and shows its result, command by command.
    /// </summary>
    public partial class CompareResultForm : Form
    {
        private readonly BatchdataInfo m_data;

        /// <summary>
        /// Built from the same two folders as the output argument at Load, plus the result file
        /// name, so it points inside the folder the analyser was told to write to.
        /// </summary>
        private static string ResultFile
        {
            get { return Path.Combine(Setting.strTmpFolder, Setting.strComParisonCheckFolder, Setting.strComparisonCheckFiles); }
        }

        public CompareResultForm(BatchdataInfo data)
        {
            InitializeComponent();
            m_data = data;
        }

        private void CompareResultForm_Load(object sender, EventArgs e)
        {
            ProcessHelper.Start(Setting.strComParisonCheckFolder, "tool.exe", new[]
            {
                m_data.m_compareFiles1, m_data.m_compareFiles2, FileHelper.GetPath(Path.Combine(Setting.strTmpFolder, Setting.strComParisonCheckFolder))
            });
            // Started only after the launch, so the first check comes one Interval (1000 ms)
            // later.
            timer1.Start();
        }

        /// <summary>
        /// The result is shown once the analyser has written it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Both checks must pass; until then every tick returns and the box keeps its initial
            // text, with no limit on attempts.
            if (!FileHelper.Exist(ResultFile) || !FileHelper.IsCanVisitFile(ResultFile))
            {
                return;
            }
            // Stopped before reading so the file is read and shown only once.
            timer1.Stop();
            tb_result.Text = FileHelper.ReadFileString(ResultFile);
        }

        private void btn_back_Click(object sender, EventArgs e)
        {
            Program.AddLeftMainControl(new StateCompareForm());
        }
    }
}
