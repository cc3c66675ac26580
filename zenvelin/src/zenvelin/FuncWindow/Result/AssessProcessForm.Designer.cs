namespace zenvelin.FuncWindow.Result
{
    partial class AssessProcessForm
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
            this.cmb_dev = new System.Windows.Forms.ComboBox();
            this.lb_score = new System.Windows.Forms.Label();
            this.treeViewControl1 = new TreeViewExtend.TreeViewControl(this.components);
            this.tb_detail = new System.Windows.Forms.TextBox();
            this.btn_upload = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // cmb_dev
            // 
            this.cmb_dev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_dev.Location = new System.Drawing.Point(12, 10);
            this.cmb_dev.Name = "cmb_dev";
            this.cmb_dev.Size = new System.Drawing.Size(420, 20);
            this.cmb_dev.SelectedIndexChanged += new System.EventHandler(this.cmb_dev_SelectedIndexChanged);
            // 
            // lb_score
            // 
            this.lb_score.Location = new System.Drawing.Point(440, 13);
            this.lb_score.Name = "lb_score";
            this.lb_score.Size = new System.Drawing.Size(100, 16);
            // 
            // treeViewControl1
            // 
            this.treeViewControl1.Location = new System.Drawing.Point(12, 40);
            this.treeViewControl1.Name = "treeViewControl1";
            this.treeViewControl1.Size = new System.Drawing.Size(300, 390);
            // 
            // tb_detail
            // 
            this.tb_detail.Location = new System.Drawing.Point(320, 40);
            this.tb_detail.Multiline = true;
            this.tb_detail.Name = "tb_detail";
            this.tb_detail.ReadOnly = true;
            this.tb_detail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_detail.Size = new System.Drawing.Size(312, 350);
            // 
            // btn_upload
            // 
            this.btn_upload.Location = new System.Drawing.Point(532, 400);
            this.btn_upload.Name = "btn_upload";
            this.btn_upload.Size = new System.Drawing.Size(100, 30);
            this.btn_upload.Text = "上传云端";
            this.btn_upload.Click += new System.EventHandler(this.btn_upload_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // AssessProcessForm
            // 
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.cmb_dev);
            this.Controls.Add(this.lb_score);
            this.Controls.Add(this.treeViewControl1);
            this.Controls.Add(this.tb_detail);
            this.Controls.Add(this.btn_upload);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AssessProcessForm";
            this.Text = "评估结果";
            this.Load += new System.EventHandler(this.AssessProcessForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cmb_dev;
        private System.Windows.Forms.Label lb_score;
        private TreeViewExtend.TreeViewControl treeViewControl1;
        private System.Windows.Forms.TextBox tb_detail;
        private System.Windows.Forms.Button btn_upload;
        private System.Windows.Forms.Timer timer1;
    }
}
