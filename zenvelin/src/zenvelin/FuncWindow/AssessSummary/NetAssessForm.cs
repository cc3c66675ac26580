using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.AssessSummary
{
    /// <summary>
    /// 联网评估: on the first page one device is entered and assessed, with the devices checked in
    /// the list (the device workbook, which 添加设备 adds to); the second page collects every
    /// device of the workbook in one go.
    /// </summary>
    public partial class NetAssessForm : SubLeftFormBase
    {
        public NetAssessForm()
        {
            InitializeComponent();
        }

        private void NetAssessForm_Load(object sender, EventArgs e)
        {
            InitFormBaseLoad();
            if (dev_type.Items.Count == 0)
            {
                dev_type.Items.AddRange(DevType.GetStrDevTypes());
            }
            if (dev_type.Text.Length == 0)
            {
                dev_type.SelectedIndex = 0;
            }
            foreach (BatchdataInfo data in ExcelHelper.Read())
            {
                AddDevice(data);
            }
        }

        /// <summary>
        /// The serial console offers its own device types.
        /// </summary>
        protected void InitComDevInfo()
        {
            dev_type.Items.Clear();
            dev_type.Items.AddRange(DevType.GetComDevType());
            dev_type.SelectedIndex = 0;
        }

        protected void InitMgmtDevInfo()
        {
            dev_type.Items.Clear();
            dev_type.Items.AddRange(DevType.GetMgmtDevType());
            dev_type.SelectedIndex = 0;
        }

        /// <summary>
        /// Every port keeps the login fields: the MIB port's Telnet session logs in with them too.
        /// </summary>
        protected virtual void port_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private BatchdataInfo GetEnteredDevice()
        {
            return new BatchdataInfo
            {
                m_ipAddress = ip.Text.Trim(),
                m_port = port.Text,
                m_devType = dev_type.Text,
                m_userName = userName.Text,
                m_password = password.Text,
                m_enablePwd = enablePwd.Text
            };
        }

        private static string GetDeviceText(BatchdataInfo data)
        {
            return string.Format("{0}:{1} {2}", data.m_ipAddress, data.m_port, data.m_devType);
        }

        /// <summary>
        /// As in the workbook, an entry of the same IP and port is replaced.
        /// </summary>
        private void AddDevice(BatchdataInfo data)
        {
            int index = checkedListBox1.Items.Cast<DeviceItem>().ToList().FindIndex(item => item.Data.m_ipAddress == data.m_ipAddress && item.Data.m_port == data.m_port);
            if (index < 0)
            {
                checkedListBox1.Items.Add(new DeviceItem { Data = data });
            }
            else
            {
                checkedListBox1.Items[index] = new DeviceItem { Data = data };
            }
        }

        private void 单台设备评估_添加设备_Click(object sender, EventArgs e)
        {
            BatchdataInfo data = GetEnteredDevice();
            string error = "";
            if (data.IsEmpty())
            {
                MessageBox.Show(Setting.strBlankNullTips, Setting.strTitleTips);
                return;
            }
            if (ExcelHelper.Write(data, ref error) != ExcelStateResult.success)
            {
                MessageBox.Show(error, Setting.strTitleTips);
                return;
            }
            AddDevice(data);
        }

        private void btn_start_Click(object sender, EventArgs e)
        {
            BatchdataInfo data = GetEnteredDevice();
            if (data.IsEmpty())
            {
                MessageBox.Show(Setting.strBlankNullTips, Setting.strTitleTips);
                return;
            }
            // The MIB port reads the wireless controller over SNMP on its own screen.
            if (data.m_port == "MIB")
            {
                Program.AddLeftMainControl(new MIB.MIBForm(data));
                return;
            }
            var lstData = new List<BatchdataInfo> { data };
            lstData.AddRange(checkedListBox1.CheckedItems.Cast<DeviceItem>().Select(item => item.Data.Clone()));
            Program.AddLeftMainControl(new Result.CollectProcessForm(lstData, DevType.IsIgnoreReport(data.m_devType)));
        }

        private void btn_oneKey_Click(object sender, EventArgs e)
        {
            List<BatchdataInfo> lstData = ExcelHelper.Read().Select(item => item.Clone()).ToList();
            if (lstData.Count == 0)
            {
                MessageBox.Show("设备表格中没有设备", Setting.strTitleTips);
                return;
            }
            lstData.ForEach(item => item.DataType = EBatchDataType.EOne);
            Program.AddLeftMainControl(new Result.CollectProcessForm(lstData));
        }

        /// <summary>
        /// A device of the list, shown as "ip:port type".
        /// </summary>
        private class DeviceItem
        {
            public BatchdataInfo Data;

            public override string ToString()
            {
                return GetDeviceText(Data);
            }
        }
    }
}
