namespace zenvelin.FuncWindow.FileCompare
{
    partial class StateCompareForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_check = new System.Windows.Forms.Button();
            this.tb_files1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_select2 = new System.Windows.Forms.Button();
            this.btn_select1 = new System.Windows.Forms.Button();
            this.tb_files2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(222, 212);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(251, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "LOG请通过联网评估功能或者工具自带脚本收集";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(96, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "网络调整/升级前LOG：";
            // 
            // btn_check
            // 
            this.btn_check.Location = new System.Drawing.Point(287, 236);
            this.btn_check.Name = "btn_check";
            this.btn_check.Size = new System.Drawing.Size(87, 23);
            this.btn_check.TabIndex = 11;
            this.btn_check.Text = "运行状态比对";
            this.btn_check.UseVisualStyleBackColor = true;
            this.btn_check.Click += new System.EventHandler(this.btn_check_Click);
            // 
            // tb_files1
            // 
            this.tb_files1.Location = new System.Drawing.Point(220, 137);
            this.tb_files1.Name = "tb_files1";
            this.tb_files1.Size = new System.Drawing.Size(273, 21);
            this.tb_files1.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(96, 184);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "网络调整/升级后LOG：";
            // 
            // btn_select2
            // 
            this.btn_select2.Location = new System.Drawing.Point(492, 178);
            this.btn_select2.Name = "btn_select2";
            this.btn_select2.Size = new System.Drawing.Size(45, 21);
            this.btn_select2.TabIndex = 10;
            this.btn_select2.Text = "浏览";
            this.btn_select2.UseVisualStyleBackColor = true;
            this.btn_select2.Click += new System.EventHandler(this.btn_select2_Click);
            // 
            // btn_select1
            // 
            this.btn_select1.Location = new System.Drawing.Point(492, 136);
            this.btn_select1.Name = "btn_select1";
            this.btn_select1.Size = new System.Drawing.Size(45, 21);
            this.btn_select1.TabIndex = 9;
            this.btn_select1.Text = "浏览";
            this.btn_select1.UseVisualStyleBackColor = true;
            this.btn_select1.Click += new System.EventHandler(this.btn_select1_Click);
            // 
            // tb_files2
            // 
            this.tb_files2.Location = new System.Drawing.Point(220, 179);
            this.tb_files2.Name = "tb_files2";
            this.tb_files2.Size = new System.Drawing.Size(273, 21);
            this.tb_files2.TabIndex = 6;
            // 
            // StateCompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_check);
            this.Controls.Add(this.tb_files1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_select2);
            this.Controls.Add(this.btn_select1);
            this.Controls.Add(this.tb_files2);
            this.Name = "StateCompareForm";
            this.Text = "StateCompare";
            this.Load += new System.EventHandler(this.StateCompareForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_check;
        private System.Windows.Forms.TextBox tb_files1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_select2;
        private System.Windows.Forms.Button btn_select1;
        private System.Windows.Forms.TextBox tb_files2;
    }
}
