namespace zenvelin.FuncWindow.Result
{
    partial class CollectProcessForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改。
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.percentProgressBar1 = new PercentExtend.PercentProgressBar(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.lb_currentDev = new System.Windows.Forms.Label();
            this.cmb_dev = new System.Windows.Forms.ComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.percentProgressBar1);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.lb_currentDev);
            this.splitContainer1.Panel1.Controls.Add(this.cmb_dev);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textBox1);
            this.splitContainer1.Size = new System.Drawing.Size(644, 442);
            this.splitContainer1.SplitterDistance = 93;
            this.splitContainer1.TabIndex = 0;
            // 
            // percentProgressBar1
            // 
            this.percentProgressBar1.Location = new System.Drawing.Point(36, 28);
            this.percentProgressBar1.Name = "percentProgressBar1";
            this.percentProgressBar1.Size = new System.Drawing.Size(566, 37);
            this.percentProgressBar1.TabIndex = 7;
            this.percentProgressBar1.TextColor = System.Drawing.Color.Black;
            this.percentProgressBar1.TextEndPercent = "收集完成 正转入评估";
            this.percentProgressBar1.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.percentProgressBar1.TextPercent = "总进度......";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "正在进行信息收集......";
            // 
            // lb_currentDev
            // 
            this.lb_currentDev.AutoSize = true;
            this.lb_currentDev.Location = new System.Drawing.Point(12, 78);
            this.lb_currentDev.Name = "lb_currentDev";
            this.lb_currentDev.Size = new System.Drawing.Size(65, 12);
            this.lb_currentDev.TabIndex = 1;
            this.lb_currentDev.Text = "当前设备：";
            // 
            // cmb_dev
            // 
            this.cmb_dev.FormattingEnabled = true;
            this.cmb_dev.Location = new System.Drawing.Point(74, 71);
            this.cmb_dev.Name = "cmb_dev";
            this.cmb_dev.Size = new System.Drawing.Size(479, 20);
            this.cmb_dev.TabIndex = 0;
            this.cmb_dev.SelectedValueChanged += new System.EventHandler(this.cmb_dev_SelectedValueChanged);
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(644, 345);
            this.textBox1.TabIndex = 0;
            // 
            // CollectProcessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.splitContainer1);
            this.Name = "CollectProcessForm";
            this.Text = "CollectProcess";
            this.Load += new System.EventHandler(this.CollectProcess_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lb_currentDev;
        private System.Windows.Forms.ComboBox cmb_dev;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private PercentExtend.PercentProgressBar percentProgressBar1;
    }
}
