namespace zenvelin.FuncWindow.Monitor
{
    partial class TimeMonitorMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer sp_1;
        private System.Windows.Forms.SplitContainer sp_2;
        private System.Windows.Forms.SplitContainer sp_3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox m_TimeMonitorInterval;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox cb_isStart;
        private System.Windows.Forms.GroupBox group_left;
        private System.Windows.Forms.GroupBox group_right;
        private System.Windows.Forms.GroupBox group_top;
        private System.Windows.Forms.Button btn_start;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.ListView listview_left;
        private System.Windows.Forms.ListView listview_right;
        private System.Windows.Forms.Label lb_state;




        private System.Windows.Forms.Label lb_runlog;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sp_1 = new System.Windows.Forms.SplitContainer();
            this.group_top = new System.Windows.Forms.GroupBox();
            this.lb_state = new System.Windows.Forms.Label();
            this.cb_isStart = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.m_TimeMonitorInterval = new System.Windows.Forms.ComboBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.sp_2 = new System.Windows.Forms.SplitContainer();
            this.sp_3 = new System.Windows.Forms.SplitContainer();
            this.group_left = new System.Windows.Forms.GroupBox();
            this.listview_left = new System.Windows.Forms.ListView();
            this.group_right = new System.Windows.Forms.GroupBox();
            this.listview_right = new System.Windows.Forms.ListView();
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_start = new System.Windows.Forms.Button();
            this.lb_runlog = new System.Windows.Forms.Label();
            this.sp_1.Panel1.SuspendLayout();
            this.sp_1.Panel2.SuspendLayout();
            this.sp_1.SuspendLayout();
            this.group_top.SuspendLayout();
            this.sp_2.Panel1.SuspendLayout();
            this.sp_2.Panel2.SuspendLayout();
            this.sp_2.SuspendLayout();
            this.sp_3.Panel1.SuspendLayout();
            this.sp_3.Panel2.SuspendLayout();
            this.sp_3.SuspendLayout();
            this.group_left.SuspendLayout();
            this.group_right.SuspendLayout();
            this.SuspendLayout();
            // 
            // sp_1
            // 
            this.sp_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sp_1.IsSplitterFixed = true;
            this.sp_1.Location = new System.Drawing.Point(0, 0);
            this.sp_1.Name = "sp_1";
            this.sp_1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sp_1.Panel1
            // 
            this.sp_1.Panel1.Controls.Add(this.group_top);
            // 
            // sp_1.Panel2
            // 
            this.sp_1.Panel2.Controls.Add(this.sp_2);
            this.sp_1.Size = new System.Drawing.Size(644, 442);
            this.sp_1.SplitterDistance = 82;
            this.sp_1.TabIndex = 0;
            // 
            // group_top
            // 
            this.group_top.Controls.Add(this.lb_runlog);
            this.group_top.Controls.Add(this.lb_state);
            this.group_top.Controls.Add(this.cb_isStart);
            this.group_top.Controls.Add(this.label8);
            this.group_top.Controls.Add(this.label7);
            this.group_top.Controls.Add(this.m_TimeMonitorInterval);
            this.group_top.Controls.Add(this.linkLabel1);
            this.group_top.Controls.Add(this.label3);
            this.group_top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.group_top.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.group_top.ForeColor = System.Drawing.Color.Red;
            this.group_top.Location = new System.Drawing.Point(0, 0);
            this.group_top.Name = "group_top";
            this.group_top.Size = new System.Drawing.Size(644, 82);
            this.group_top.TabIndex = 118;
            this.group_top.TabStop = false;
            this.group_top.Text = "监控配置---仅支持核心交换机";
            // 
            // lb_state
            // 
            this.lb_state.AutoSize = true;
            this.lb_state.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_state.ForeColor = System.Drawing.Color.Red;
            this.lb_state.Location = new System.Drawing.Point(16, 26);
            this.lb_state.Name = "lb_state";
            this.lb_state.Size = new System.Drawing.Size(65, 20);
            this.lb_state.TabIndex = 118;
            this.lb_state.Text = "当前状态";
            // 
            // cb_isStart
            // 
            this.cb_isStart.AutoSize = true;
            this.cb_isStart.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cb_isStart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cb_isStart.Location = new System.Drawing.Point(443, 60);
            this.cb_isStart.Name = "cb_isStart";
            this.cb_isStart.Size = new System.Drawing.Size(75, 21);
            this.cb_isStart.TabIndex = 117;
            this.cb_isStart.Text = "是否开启";
            this.cb_isStart.UseVisualStyleBackColor = true;
            this.cb_isStart.Visible = false;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.CausesValidation = false;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(224, 60);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(92, 17);
            this.label8.TabIndex = 116;
            this.label8.Text = "监控设备列表：";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.CausesValidation = false;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(224, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 17);
            this.label7.TabIndex = 112;
            this.label7.Text = "(*)监控频率：";
            // 
            // m_TimeMonitorInterval
            // 
            this.m_TimeMonitorInterval.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.m_TimeMonitorInterval.FormattingEnabled = true;
            this.m_TimeMonitorInterval.Location = new System.Drawing.Point(313, 22);
            this.m_TimeMonitorInterval.Name = "m_TimeMonitorInterval";
            this.m_TimeMonitorInterval.Size = new System.Drawing.Size(121, 25);
            this.m_TimeMonitorInterval.TabIndex = 113;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.linkLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabel1.Location = new System.Drawing.Point(329, 60);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(66, 17);
            this.linkLabel1.TabIndex = 115;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(440, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 17);
            this.label3.TabIndex = 114;
            this.label3.Text = "（单位：分钟）";
            // 
            // sp_2
            // 
            this.sp_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sp_2.IsSplitterFixed = true;
            this.sp_2.Location = new System.Drawing.Point(0, 0);
            this.sp_2.Name = "sp_2";
            this.sp_2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sp_2.Panel1
            // 
            this.sp_2.Panel1.Controls.Add(this.sp_3);
            // 
            // sp_2.Panel2
            // 
            this.sp_2.Panel2.Controls.Add(this.btn_close);
            this.sp_2.Panel2.Controls.Add(this.btn_start);
            this.sp_2.Size = new System.Drawing.Size(644, 356);
            this.sp_2.SplitterDistance = 292;
            this.sp_2.TabIndex = 0;
            // 
            // sp_3
            // 
            this.sp_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sp_3.IsSplitterFixed = true;
            this.sp_3.Location = new System.Drawing.Point(0, 0);
            this.sp_3.Name = "sp_3";
            // 
            // sp_3.Panel1
            // 
            this.sp_3.Panel1.Controls.Add(this.group_left);
            // 
            // sp_3.Panel2
            // 
            this.sp_3.Panel2.Controls.Add(this.group_right);
            this.sp_3.Size = new System.Drawing.Size(644, 292);
            this.sp_3.SplitterDistance = 163;
            this.sp_3.TabIndex = 0;
            // 
            // group_left
            // 
            this.group_left.Controls.Add(this.listview_left);
            this.group_left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.group_left.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.group_left.ForeColor = System.Drawing.Color.Blue;
            this.group_left.Location = new System.Drawing.Point(0, 0);
            this.group_left.Name = "group_left";
            this.group_left.Size = new System.Drawing.Size(163, 292);
            this.group_left.TabIndex = 0;
            this.group_left.TabStop = false;
            this.group_left.Text = "正在监控...";
            // 
            // listview_left
            // 
            this.listview_left.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listview_left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listview_left.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.listview_left.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listview_left.Location = new System.Drawing.Point(3, 22);
            this.listview_left.Name = "listview_left";
            this.listview_left.ShowItemToolTips = true;
            this.listview_left.Size = new System.Drawing.Size(157, 267);
            this.listview_left.TabIndex = 0;
            this.listview_left.UseCompatibleStateImageBehavior = false;
            this.listview_left.View = System.Windows.Forms.View.List;
            // 
            // group_right
            // 
            this.group_right.Controls.Add(this.listview_right);
            this.group_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.group_right.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.group_right.ForeColor = System.Drawing.Color.Blue;
            this.group_right.Location = new System.Drawing.Point(0, 0);
            this.group_right.Name = "group_right";
            this.group_right.Size = new System.Drawing.Size(477, 292);
            this.group_right.TabIndex = 0;
            this.group_right.TabStop = false;
            this.group_right.Text = "监控信息";
            // 
            // listview_right
            // 
            this.listview_right.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listview_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listview_right.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listview_right.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listview_right.Location = new System.Drawing.Point(3, 22);
            this.listview_right.Name = "listview_right";
            this.listview_right.ShowItemToolTips = true;
            this.listview_right.Size = new System.Drawing.Size(471, 267);
            this.listview_right.TabIndex = 0;
            this.listview_right.UseCompatibleStateImageBehavior = false;
            this.listview_right.View = System.Windows.Forms.View.List;
            // 
            // btn_close
            // 
            this.btn_close.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_close.Location = new System.Drawing.Point(351, 9);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(99, 34);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "关闭监控";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_start
            // 
            this.btn_start.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_start.Location = new System.Drawing.Point(168, 9);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new System.Drawing.Size(99, 34);
            this.btn_start.TabIndex = 0;
            this.btn_start.Text = "开启监控";
            this.btn_start.UseVisualStyleBackColor = true;
            this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
            // 
            // lb_runlog
            // 
            this.lb_runlog.AutoSize = true;
            this.lb_runlog.Font = new System.Drawing.Font("宋体", 9F);
            this.lb_runlog.ForeColor = System.Drawing.Color.Blue;
            this.lb_runlog.Location = new System.Drawing.Point(18, 60);
            this.lb_runlog.Name = "lb_runlog";
            this.lb_runlog.Size = new System.Drawing.Size(0, 12);
            this.lb_runlog.TabIndex = 119;
            // 
            // TimeMonitorMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.sp_1);
            this.Name = "TimeMonitorMainForm";
            this.Text = "TimeMonitorMainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TimeMonitorMainForm_FormClosing);
            this.Load += new System.EventHandler(this.TimeMonitorMainForm_Load);
            this.sp_1.Panel1.ResumeLayout(false);
            this.sp_1.Panel2.ResumeLayout(false);
            this.sp_1.ResumeLayout(false);
            this.group_top.ResumeLayout(false);
            this.group_top.PerformLayout();
            this.sp_2.Panel1.ResumeLayout(false);
            this.sp_2.Panel2.ResumeLayout(false);
            this.sp_2.ResumeLayout(false);
            this.sp_3.Panel1.ResumeLayout(false);
            this.sp_3.Panel2.ResumeLayout(false);
            this.sp_3.ResumeLayout(false);
            this.group_left.ResumeLayout(false);
            this.group_right.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private string[] m_titles = null;
    }
}
