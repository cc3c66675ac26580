/*
 * Reuses the inherited single-device assessment form for offline checks over the Mgmt port. The
 * constructor hides several base controls and detaches the second tab page. The Load handler calls
 * InitMgmtDevInfo, then replaces the port list with a single "Mgmt" entry, and the overridden
 * port-change handler does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using zenvelin.FuncWindow;

namespace zenvelin.FuncWindow.AssessSummary
{
    public class OffLineMgmtForm : NetAssessForm
    {
        private System.ComponentModel.IContainer components;

        public OffLineMgmtForm()
        {
            // Base controls are hidden only after InitializeComponent has filled the lists and set
            // the layout.
            InitializeComponent();
            this.label12.Visible = false;
            this.label9.Visible = false;
            this.checkedListBox1.Visible = false;
            this.单台设备评估_添加设备.Visible = false;
            // Setting Parent to null removes the second page from the tab control, so it no longer
            // shows.
            this.单台设备评估.TabPages[1].Parent = null;
            this.tabPage1.Text = "使用mgmt口线下检测";
        }
        /// <summary>
        /// Left empty, so a port change never runs the base handler.
        /// </summary>
        protected override void port_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void OffLineMgmtForm_Load(object sender, EventArgs e)
        {
            this.InitMgmtDevInfo();
            // Drops the Telnet, SSH and MIB entries added in InitializeComponent so Mgmt is the
            // only port choice.
            this.port.Items.Clear();
            this.port.Items.Add("Mgmt");
            if (this.port.Items.Count > 0)
            {
                // Selects "Mgmt", replacing the "Telnet(23)" default set in InitializeComponent.
                this.port.Text = this.port.Items[0].ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires OffLineMgmtForm_Load to Load, so the port list is rebuilt just before the form
        /// first shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.单台设备评估.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            this.dev_type.Items.AddRange(new object[] {
                "高端交换机(S76/S78/S86/S12000)",
                "中低端交换机",
                "无线设备AC",
                "无线设备AC（AP异常信息收集，每100台耗时2分钟）",
                "网关设备(NPE系列/EG系列)",
                "路由设备(RSR系列)",
                "高端交换机(S78E/S86E/N18000/N18014)",
                "高端交换机(S86/S12000)防火墙模块",
                "防火墙产品（RG-WALL 1600系列）",
                "高端交换机(S76/S78/S86/S12000)",
                "中低端交换机",
                "无线设备AC",
                "无线设备AC（AP异常信息收集，每100台耗时2分钟）",
                "网关设备(NPE系列/EG系列)",
                "路由设备(RSR系列)",
                "高端交换机(S78E/S86E/N18000/N18014)",
                "高端交换机(S86/S12000)防火墙模块",
                "防火墙产品（RG-WALL 1600系列）"});
            this.port.Items.AddRange(new object[] {
                "Telnet(23)",
                "SSH(22)",
                "MIB",
                "Telnet(23)",
                "SSH(22)",
                "MIB"});
            this.port.Text = "Telnet(23)";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 485);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OffLineMgmtForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OffLineMgmtForm";
            this.Load += new System.EventHandler(this.OffLineMgmtForm_Load);
            this.单台设备评估.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
