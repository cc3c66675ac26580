using System.Windows.Forms;

namespace zenvelin.FuncWindow.AssessSummary
{
    /// <summary>
    /// The progress of a MIB collection; it closes once the bar is full.
    /// </summary>
    public partial class MIBProgress : Form
    {
        public MIBProgress(int max)
        {
            InitializeComponent();
            progressBar1.Maximum = max;
        }

        /// <summary>
        /// Moves the bar on by nValue; false once it is full.
        /// </summary>
        public bool Increase(int nValue)
        {
            if (progressBar1.Value + nValue < progressBar1.Maximum)
            {
                progressBar1.Value += nValue;
                return true;
            }
            progressBar1.Value = progressBar1.Maximum;
            Close();
            return false;
        }
    }
}
