using System;
using System.Drawing;

namespace zenvelin.FuncWindow.AssessSummary
{
    public class OffLineAssessForm : NetAssessForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OffLineAssessForm()
        {
            this.InitializeComponent();

            this.label1.Visible = false;
            this.ip.Visible = false;
            this.label12.Visible = false;
            this.label9.Visible = false;
            this.checkedListBox1.Visible = false;
            this.单台设备评估_添加设备.Visible = false;

            this.单台设备评估.TabPages[1].Parent = null;
        }

        private void OffLineAssessForm_Load(object sender, EventArgs e)
        {
            this.label2.Location = new Point(this.label1.Location.X - 20, this.label1.Location.Y);
            this.port.Location = this.ip.Location;

            base.InitComDevInfo();
            this.port.Items.Clear();
            this.port.Items.Add("COM");

            if (this.port.Items.Count > 0)
            {
                this.port.Text = this.port.Items[0].ToString();
            }
            this.ip.Text = "127.0.0.1";
        }

        protected override void port_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #region Windows 窗体设计器生成的代码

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

        private void InitializeComponent()
        {
            this.单台设备评估.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dev_type
            // 
            this.dev_type.Items.AddRange(new object[] {
            "高端交换机(S76/S78/S86/S12000)",
            "中低端交换机",
            "无线设备AC",
            "无线设备AC（AP异常信息收集，每100台耗时2分钟）",
            "网关设备(NPE系列/EG系列)",
            "路由设备(RSR系列)",
            "高端交换机(S78E/S86E/N18000/N18014)",
            "高端交换机(S86/S12000)防火墙模块",
            "防火墙产品（RG-WALL 1600系列）"});
            // 
            // port
            // 
            this.port.Items.AddRange(new object[] {
            "Telnet(23)",
            "SSH(22)",
            "MIB",
            "COM"});
            this.port.Text = "Telnet(23)";
            // 
            // OffLineAssessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 489);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OffLineAssessForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OffLineAssessForm";
            this.Load += new System.EventHandler(this.OffLineAssessForm_Load);
            this.单台设备评估.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
