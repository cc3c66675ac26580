namespace zenvelin.FuncWindow.FileCompare
{
    partial class CompareResultForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tb_result = new System.Windows.Forms.TextBox();
            this.btn_back = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tb_result
            // 
            this.tb_result.Location = new System.Drawing.Point(12, 12);
            this.tb_result.Multiline = true;
            this.tb_result.Name = "tb_result";
            this.tb_result.ReadOnly = true;
            this.tb_result.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_result.Size = new System.Drawing.Size(620, 380);
            this.tb_result.Text = "正在比对......";
            // 
            // btn_back
            // 
            this.btn_back.Location = new System.Drawing.Point(532, 400);
            this.btn_back.Name = "btn_back";
            this.btn_back.Size = new System.Drawing.Size(100, 30);
            this.btn_back.Text = "返回";
            this.btn_back.Click += new System.EventHandler(this.btn_back_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CompareResultForm
            // 
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.tb_result);
            this.Controls.Add(this.btn_back);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CompareResultForm";
            this.Text = "比对结果";
            this.Load += new System.EventHandler(this.CompareResultForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_result;
        private System.Windows.Forms.Button btn_back;
        private System.Windows.Forms.Timer timer1;
    }
}
