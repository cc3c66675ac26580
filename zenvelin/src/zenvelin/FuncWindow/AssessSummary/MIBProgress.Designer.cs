namespace zenvelin.FuncWindow.AssessSummary
{
    partial class MIBProgress
    {
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            // 
            // MIBProgress
            // 
            this.ClientSize = new System.Drawing.Size(384, 47);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MIBProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MIB收集进度";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
