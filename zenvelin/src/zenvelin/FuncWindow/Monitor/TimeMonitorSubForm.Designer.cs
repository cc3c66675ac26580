namespace zenvelin.FuncWindow.Monitor
{
    partial class TimeMonitorSubForm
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
            this.lb_dev = new System.Windows.Forms.Label();
            this.lst_monitor = new System.Windows.Forms.ListBox();
            this.tb_record = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_dev
            // 
            this.lb_dev.AutoSize = true;
            this.lb_dev.Location = new System.Drawing.Point(12, 12);
            this.lb_dev.Name = "lb_dev";
            // 
            // lst_monitor
            // 
            this.lst_monitor.Location = new System.Drawing.Point(12, 36);
            this.lst_monitor.Name = "lst_monitor";
            this.lst_monitor.Size = new System.Drawing.Size(150, 394);
            this.lst_monitor.SelectedIndexChanged += new System.EventHandler(this.lst_monitor_SelectedIndexChanged);
            // 
            // tb_record
            // 
            this.tb_record.Location = new System.Drawing.Point(170, 36);
            this.tb_record.Multiline = true;
            this.tb_record.Name = "tb_record";
            this.tb_record.ReadOnly = true;
            this.tb_record.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_record.Size = new System.Drawing.Size(462, 394);
            // 
            // TimeMonitorSubForm
            // 
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.lb_dev);
            this.Controls.Add(this.lst_monitor);
            this.Controls.Add(this.tb_record);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TimeMonitorSubForm";
            this.Text = "监控记录";
            this.Load += new System.EventHandler(this.TimeMonitorSubForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lb_dev;
        private System.Windows.Forms.ListBox lst_monitor;
        private System.Windows.Forms.TextBox tb_record;
    }
}
