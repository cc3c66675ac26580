namespace zenvelin.FuncWindow.Monitor
{
    partial class TimeMonitorForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lb_total = new System.Windows.Forms.Label();
            this.lb_current = new System.Windows.Forms.Label();
            this.btn_next = new System.Windows.Forms.Button();
            this.btn_pre = new System.Windows.Forms.Button();
            this.btn_config = new System.Windows.Forms.Button();
            this.glassButton9 = new GlassButton.GlassButton();
            this.glassButton10 = new GlassButton.GlassButton();
            this.glassButton11 = new GlassButton.GlassButton();
            this.glassButton12 = new GlassButton.GlassButton();
            this.glassButton5 = new GlassButton.GlassButton();
            this.glassButton6 = new GlassButton.GlassButton();
            this.glassButton7 = new GlassButton.GlassButton();
            this.glassButton8 = new GlassButton.GlassButton();
            this.glassButton4 = new GlassButton.GlassButton();
            this.glassButton3 = new GlassButton.GlassButton();
            this.glassButton2 = new GlassButton.GlassButton();
            this.glassButton1 = new GlassButton.GlassButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lb_total);
            this.splitContainer1.Panel1.Controls.Add(this.lb_current);
            this.splitContainer1.Panel1.Controls.Add(this.btn_next);
            this.splitContainer1.Panel1.Controls.Add(this.btn_pre);
            this.splitContainer1.Panel1.Controls.Add(this.btn_config);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.glassButton9);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton10);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton11);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton12);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton5);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton6);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton7);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton8);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton4);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton3);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton2);
            this.splitContainer1.Panel2.Controls.Add(this.glassButton1);
            this.splitContainer1.Size = new System.Drawing.Size(644, 442);
            this.splitContainer1.SplitterDistance = 41;
            this.splitContainer1.TabIndex = 0;
            // 
            // lb_total
            // 
            this.lb_total.AutoSize = true;
            this.lb_total.Location = new System.Drawing.Point(544, 16);
            this.lb_total.Name = "lb_total";
            this.lb_total.Size = new System.Drawing.Size(71, 12);
            this.lb_total.TabIndex = 4;
            this.lb_total.Text = "总页数：{0}";
            // 
            // lb_current
            // 
            this.lb_current.AutoSize = true;
            this.lb_current.Location = new System.Drawing.Point(467, 16);
            this.lb_current.Name = "lb_current";
            this.lb_current.Size = new System.Drawing.Size(71, 12);
            this.lb_current.TabIndex = 3;
            this.lb_current.Text = "当前页：{0}";
            // 
            // btn_next
            // 
            this.btn_next.Location = new System.Drawing.Point(386, 12);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(75, 23);
            this.btn_next.TabIndex = 2;
            this.btn_next.Text = "下一页";
            this.btn_next.UseVisualStyleBackColor = true;
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_pre
            // 
            this.btn_pre.Location = new System.Drawing.Point(287, 11);
            this.btn_pre.Name = "btn_pre";
            this.btn_pre.Size = new System.Drawing.Size(75, 23);
            this.btn_pre.TabIndex = 1;
            this.btn_pre.Text = "上一页";
            this.btn_pre.UseVisualStyleBackColor = true;
            this.btn_pre.Click += new System.EventHandler(this.btn_pre_Click);
            // 
            // btn_config
            // 
            this.btn_config.Location = new System.Drawing.Point(12, 12);
            this.btn_config.Name = "btn_config";
            this.btn_config.Size = new System.Drawing.Size(75, 23);
            this.btn_config.TabIndex = 0;
            this.btn_config.Text = "设置";
            this.btn_config.UseVisualStyleBackColor = true;
            this.btn_config.Click += new System.EventHandler(this.btn_config_Click);
            // 
            // glassButton9
            // 
            this.glassButton9.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton9.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton9.Location = new System.Drawing.Point(47, 285);
            this.glassButton9.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton9.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton9.Name = "glassButton9";
            this.glassButton9.Size = new System.Drawing.Size(110, 81);
            this.glassButton9.TabIndex = 11;
            this.glassButton9.Text = "192.168.183.21:23";
            // 
            // glassButton10
            // 
            this.glassButton10.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton10.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton10.Location = new System.Drawing.Point(182, 285);
            this.glassButton10.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton10.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton10.Name = "glassButton10";
            this.glassButton10.Size = new System.Drawing.Size(110, 81);
            this.glassButton10.TabIndex = 10;
            this.glassButton10.Text = "192.168.183.21:23";
            // 
            // glassButton11
            // 
            this.glassButton11.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton11.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton11.Location = new System.Drawing.Point(351, 285);
            this.glassButton11.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton11.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton11.Name = "glassButton11";
            this.glassButton11.Size = new System.Drawing.Size(110, 81);
            this.glassButton11.TabIndex = 9;
            this.glassButton11.Text = "192.168.183.21:23";
            // 
            // glassButton12
            // 
            this.glassButton12.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton12.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton12.Location = new System.Drawing.Point(505, 285);
            this.glassButton12.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton12.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton12.Name = "glassButton12";
            this.glassButton12.Size = new System.Drawing.Size(110, 81);
            this.glassButton12.TabIndex = 8;
            this.glassButton12.Text = "192.168.183.21:23";
            // 
            // glassButton5
            // 
            this.glassButton5.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton5.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton5.Location = new System.Drawing.Point(47, 158);
            this.glassButton5.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton5.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton5.Name = "glassButton5";
            this.glassButton5.Size = new System.Drawing.Size(110, 81);
            this.glassButton5.TabIndex = 7;
            this.glassButton5.Text = "192.168.183.21:23";
            // 
            // glassButton6
            // 
            this.glassButton6.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton6.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton6.Location = new System.Drawing.Point(182, 158);
            this.glassButton6.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton6.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton6.Name = "glassButton6";
            this.glassButton6.Size = new System.Drawing.Size(110, 81);
            this.glassButton6.TabIndex = 6;
            this.glassButton6.Text = "192.168.183.21:23";
            // 
            // glassButton7
            // 
            this.glassButton7.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton7.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton7.Location = new System.Drawing.Point(351, 158);
            this.glassButton7.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton7.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton7.Name = "glassButton7";
            this.glassButton7.Size = new System.Drawing.Size(110, 81);
            this.glassButton7.TabIndex = 5;
            this.glassButton7.Text = "192.168.183.21:23";
            // 
            // glassButton8
            // 
            this.glassButton8.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton8.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton8.Location = new System.Drawing.Point(505, 158);
            this.glassButton8.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton8.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton8.Name = "glassButton8";
            this.glassButton8.Size = new System.Drawing.Size(110, 81);
            this.glassButton8.TabIndex = 4;
            this.glassButton8.Text = "192.168.183.21:23";
            // 
            // glassButton4
            // 
            this.glassButton4.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton4.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton4.Location = new System.Drawing.Point(505, 39);
            this.glassButton4.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton4.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton4.Name = "glassButton4";
            this.glassButton4.Size = new System.Drawing.Size(110, 81);
            this.glassButton4.TabIndex = 3;
            this.glassButton4.Text = "192.168.183.21:23";
            // 
            // glassButton3
            // 
            this.glassButton3.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton3.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton3.Location = new System.Drawing.Point(351, 39);
            this.glassButton3.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton3.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton3.Name = "glassButton3";
            this.glassButton3.Size = new System.Drawing.Size(110, 81);
            this.glassButton3.TabIndex = 2;
            this.glassButton3.Text = "192.168.183.21:23";
            // 
            // glassButton2
            // 
            this.glassButton2.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton2.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton2.Location = new System.Drawing.Point(182, 39);
            this.glassButton2.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton2.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton2.Name = "glassButton2";
            this.glassButton2.Size = new System.Drawing.Size(110, 81);
            this.glassButton2.TabIndex = 1;
            this.glassButton2.Text = "192.168.183.21:23";
            // 
            // glassButton1
            // 
            this.glassButton1.Bitmap = global::zenvelin.Properties.Resources.btn_联网评估;
            this.glassButton1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.glassButton1.Location = new System.Drawing.Point(47, 39);
            this.glassButton1.MaximumSize = new System.Drawing.Size(110, 81);
            this.glassButton1.MinimumSize = new System.Drawing.Size(73, 81);
            this.glassButton1.Name = "glassButton1";
            this.glassButton1.Size = new System.Drawing.Size(110, 81);
            this.glassButton1.TabIndex = 0;
            this.glassButton1.Text = "192.168.183.21:23";
            // 
            // TimeMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.splitContainer1);
            this.Name = "TimeMonitorForm";
            this.Text = "TimeMonitorForm";
            this.Load += new System.EventHandler(this.TimeMonitorForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lb_total;
        private System.Windows.Forms.Label lb_current;
        private System.Windows.Forms.Button btn_next;
        private System.Windows.Forms.Button btn_pre;
        private System.Windows.Forms.Button btn_config;
        private GlassButton.GlassButton glassButton1;
        private GlassButton.GlassButton glassButton9;
        private GlassButton.GlassButton glassButton10;
        private GlassButton.GlassButton glassButton11;
        private GlassButton.GlassButton glassButton12;
        private GlassButton.GlassButton glassButton5;
        private GlassButton.GlassButton glassButton6;
        private GlassButton.GlassButton glassButton7;
        private GlassButton.GlassButton glassButton8;
        private GlassButton.GlassButton glassButton4;
        private GlassButton.GlassButton glassButton3;
        private GlassButton.GlassButton glassButton2;
    }
}
