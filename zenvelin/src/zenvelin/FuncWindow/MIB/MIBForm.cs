/*
 * Reads wireless SNMP MIB values from a device, either once or over a set number of timed cycles.
 * Each button starts a worker thread that does four things in order: it posts a modal progress
 * dialog to the UI thread, enables a read-only SNMP community on the device through telnetCmd,
 * queries every OID listed in an Excel sheet with SNMPManager, and removes the community again.
 * Query replies go to a text file under the result folder, which is then converted to Excel. In
 * the periodic run, analyseExel reads each cycle's converted sheet back, derives rates, sorts each
 * metric and appends rows to the shared total table, which is exported once after the last cycle.
 * The workers and the UI thread share myIncrease, total and timercount, and ShowProcessBar must
 * have run before the first progress update.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin.FuncWindow.MIB
{
	/// <summary>
	/// 无线MIB
	/// </summary>
	public class MIBForm : SubLeftFormBase
	{
		/// <remarks>
		/// 更新进度条
		/// </remarks>
		delegate bool IncreaseHandle(int nValue);

		#region 字段
		protected ConnectObject conn;
		/// <summary>
		/// Holds the device record: m_ipAddress feeds IPAddr and every result file name, and
		/// m_fileName is the file telnetCmd waits for and deletes after each telnet session.
		/// </summary>
		private BatchdataInfo dataInfo;
        /// <summary>
        /// Holds the modal progress dialog while it is open; ShowProcessBar creates it on the UI
        /// thread and clears it once the dialog closes.
        /// </summary>
        private AssessSummary.MIBProgress myProcessBar;
        /// <summary>
        /// Bound to the dialog's Increase in ShowProcessBar and called by the worker threads only
        /// through this.Invoke, so each progress update runs on the UI thread.
        /// </summary>
        private IncreaseHandle myIncrease;
        /// <summary>
        /// Zero-based index of the current periodic cycle; the column header uses it plus one.
        /// After the export it sits at CNUM + 1, until the next run sets it back to 0.
        /// </summary>
        private int timercount = 0;
        #endregion

        #region #构造函数

        /// <summary>
        /// Shared setup for both constructors: it builds the controls, then makes sure the result
        /// folder exists.
        /// </summary>
        private MIBForm()
		{
			InitializeComponent();

            FileHelper.CreateFolder(str_result_folder);
        }

        /// <summary>
        /// Chains to the private constructor, so the controls and the result folder exist before
        /// dataInfo is stored and FileHelper.DeleteFolderFile is called on the result path.
        /// </summary>
        public MIBForm(BatchdataInfo data)
			: this()
		{
			this.dataInfo = data;

            FileHelper.DeleteFolderFile("\\result");
        }
        #endregion

        /// <summary>
        /// Parsed afresh from dataInfo.m_ipAddress on every access. IPAddress.Parse throws on text
        /// that is not an address rather than returning null, so a bad address shows up as an
        /// exception in IsValid or in the SNMP host setup.
        /// </summary>
        internal System.Net.IPAddress IPAddr
		{
			get
			{
                return System.Net.IPAddress.Parse(this.dataInfo.m_ipAddress);
			}
		}

		/// <summary>
		/// Fixed at 161, the standard SNMP agent port, for every request in both runs.
		/// </summary>
		internal ushort PortNum
		{
			get
			{
                return 161;
            }
		}

		/// <summary>
		/// Fixed community name sent with every SNMP request. It must match the name the telnet
		/// command lines in mibReadThread and threadHandler add and remove on the device.
		/// </summary>
		internal string Community
		{
			get
			{
                return "zenvelinWlanMibTest111";
            }
		}
        /// <summary>
        /// Minutes to wait after each periodic cycle. threadHandler turns it into milliseconds, so
        /// the default text 5 gives Sleep(5 * 1000 * 60) = 300000 ms.
        /// </summary>
        internal int CTIME
        {
            get
            {
                int num;
                
                // Non-numeric or negative text gives 0, meaning no wait between cycles.
                if (int.TryParse(this.collectmin.Text, out num) && num >= 0)
                {
                    return num;
                }
                else
                {
                    return 0;
                }

            }
        }
        /// <summary>
        /// Number of periodic cycles, parsed from the text box on every check in threadHandler's
        /// loop. Text that is not a whole number from 0 to 65535 gives 0. With 0 no cycle is read:
        /// the loop goes straight to the export branch with an empty total, then stops.
        /// </summary>
        internal ushort CNUM
        {
            get
            {
                ushort num;

                if (ushort.TryParse(this.collectNumber.Text, out num))
                {
                    return num;
                }
                else
                {
                    return 0;
                }
            }
        }

		/// <summary>
		/// Used by MIBForm_FormClosing. PortNum and Community are fixed, so only the parsed address
		/// can affect the result.
		/// </summary>
		internal bool IsValid
		{
			get
			{
				return IPAddr != null && PortNum > 0 && !string.IsNullOrEmpty(Community);
			}
		}

        //设置上下文环境
        private string str_result_folder = "result";
        //设置进度条最大值
        private int vMax = 346;
        /// <summary>
        /// Table built by the periodic run, with columns 指标 and 名称 plus one 第N次读取值 column per
        /// cycle. Each row holds one metric value from one cycle and fills only that cycle's
        /// column, so the other cycle columns of that row stay empty.
        /// </summary>
        System.Data.DataTable total = new System.Data.DataTable("User");

        #region #主函数

        /// <summary>
        /// When IsValid is false, asks the user: Yes closes the form with DialogResult.Cancel, and
        /// No sets e.Cancel so the form stays open. A valid form closes without asking.
        /// </summary>
        private void MIBForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!this.IsValid)
			{
				if ((DialogResult.Yes == MessageBox.Show("无效数据", "确认", MessageBoxButtons.YesNo)))
				{
					this.DialogResult = DialogResult.Cancel;
				}
				else
				{
					e.Cancel = true;
				}
			}
		}

        //设置进度条
        private void ShowProcessBar()
        {
            // vMax sets the dialog's maximum. The one-click run adds 1 per OID row, and the
            // periodic run adds vMax / CNUM + 1 per cycle.
            myProcessBar = new zenvelin.FuncWindow.AssessSummary.MIBProgress(this.vMax);//用窗口的提供的方法来进行进度条进度的更新

            // Stored before ShowDialog blocks, so the workers can use it as soon as this line has
            // run.
            myIncrease = myProcessBar.Increase;//更新的方法

            // Modal, so this call blocks, while the Invoke calls from the worker are still handled
            // by the dialog's message loop. myIncrease keeps pointing at the dialog's Increase
            // after the closed dialog is disposed and myProcessBar is cleared.
            myProcessBar.ShowDialog();

            myProcessBar.Dispose();
            myProcessBar = null;
        }

        /// <summary>
        /// Runs the one-click collection on a new thread, leaving the UI thread free to show the
        /// progress dialog and serve the worker's Invoke calls. Threads are foreground by default,
        /// so this one keeps the process alive until it ends.
        /// </summary>
        private void MIBResult_Click(object sender, EventArgs e)
        {
            System.Threading.Thread thread = new System.Threading.Thread(this.mibReadThread);

            thread.Start();
        }
        /// <summary>
        /// One-click collection: reads each OID listed in 读入MIB.xls once, passes every reply to the
        /// same 一键搜集结果&lt;ip&gt;.txt path under result, converts that file to Excel and reports
        /// completion. A failed SNMP request only shows a message and the loop moves on; a failure
        /// to read the sheet or convert the results ends the run.
        /// </summary>
        private void mibReadThread()
        {
            //年考核指标进度条
            System.Windows.Forms.MethodInvoker InvokBar = new System.Windows.Forms.MethodInvoker(this.ShowProcessBar);//进度条
            // BeginInvoke only posts ShowProcessBar to the UI thread and returns. A blocking
            // Invoke would wait here until the modal dialog closed.
            this.BeginInvoke(InvokBar);
            // This pause is the only wait before the loop first calls myIncrease, which
            // ShowProcessBar sets on the UI thread.
            System.Threading.Thread.Sleep(100);

            // Sent in order by telnetCmd: conf first, then the line that adds the community with
            // ro access.
            string[] add_community = new string[] {
                "conf", 
                "snmp-server community zenvelinWlanMibTest111 ro" 
            };
            // Same sequence with the no form of the line, which removes the community again.
            string[] del_community = new string[] {
                "conf", 
                "no snmp-server community zenvelinWlanMibTest111" 
            };
            // Enables the read-only community before any SNMP request (the collection only reads).
            // It is removed after all rows are read and the results converted, or when reading
            // or converting fails.
            telnetCmd(add_community);

            try
            {
                ZFSoft.Joint.ExcelIO excelIO = new ZFSoft.Joint.ExcelIO();

                // Host settings come from the form's properties: the parsed device address, port
                // 161 and the fixed community.
                SNMPManager.SNMPHost host = new SNMPManager.SNMPHost();
                host.IP = this.IPAddr;
                host.Port = this.PortNum;
                host.Community = this.Community;

                // In each sheet row, column 0 is taken as the object name and column 1 as its OID.
                System.Data.DataTable tb1 = excelIO.ImportExcel(System.IO.Directory.GetCurrentDirectory() + "/读入MIB.xls");

                for (int i = 0; i < tb1.Rows.Count; i++)
                {
                    string a1 =tb1.Rows[i][1].ToString();
                    string a2 =tb1.Rows[i][0].ToString();
                    SNMPManager.MibObject obj = new SNMPManager.MibObject { OID = tb1.Rows[i][1].ToString(), Name = tb1.Rows[i][0].ToString(), CanSet = true };
              
                    Console.WriteLine(a1);
                    Console.WriteLine(a2);
                    // A new SNMPCommunications is built for each row from the same host settings.
                    SNMPManager.SNMPCommunications snmp = new SNMPManager.SNMPCommunications(host, obj);
                    try
                    {                     
                        // Every row passes the same file path, named from the device address, to
                        // Sendnext; the conversion after the loop reads from that path.
                        snmp.Sendnext(obj, System.IO.Directory.GetCurrentDirectory() + "/result/" + "一键搜集结果" + dataInfo.m_ipAddress + ".txt");
                    }
                    catch (Exception ex)
                    {
                        // Shown from the worker thread, so the loop waits here until the user
                        // dismisses the box, then goes on with the next row.
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Invoke blocks until the UI thread has run Increase(1), so progress moves one
                    // step per row, in order.
                    this.Invoke(this.myIncrease, new object[] { 1 });
                    System.Threading.Thread.Sleep(50);
                }

                // Reached only after every row has been tried. The base path is given without an
                // extension.
                excelIO.ConvertTxtToExel(System.IO.Directory.GetCurrentDirectory() + "/result/" + "一键搜集结果" + dataInfo.m_ipAddress);
            }
            catch (Exception ex)
            {
                // Removes the community before reporting the error, so a failed run does not leave
                // it enabled. The return skips the completion message and the second removal
                // below.
                telnetCmd(del_community);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            telnetCmd(del_community);

            MessageBox.Show("MIB一键收集完成！");
        }

        private void collectTimer_Click(object sender, EventArgs e)
        {
            // total is a field kept across clicks: each run empties it and starts again from the
            // first cycle, with only the rows it reads itself. Adding an existing name would
            // throw DuplicateNameException.
            this.timercount = 0;
            total.Reset();
            if (!total.Columns.Contains("指标"))
            {
                total.Columns.Add(new System.Data.DataColumn("指标", typeof(string)));
            }
            if (!total.Columns.Contains("名称"))
            {
                total.Columns.Add(new System.Data.DataColumn("名称", typeof(string)));
            }
            // Starts the periodic worker only after total is prepared, so the first analyseExel
            // call finds its two fixed columns.
            System.Threading.Thread thread = new System.Threading.Thread(this.threadHandler);

            thread.Start();
        }
        /// <summary>
        /// Periodic collection: runs CNUM cycles of readMib then analyseExel, waiting CTIME minutes
        /// after each, then exports total once to 考核指标&lt;ip&gt;.xls. timercount drives three
        /// branches: below CNUM reads a cycle, equal to CNUM exports, and above CNUM breaks. For
        /// CNUM 2 the cycles run at timercount 0 and 1, the export at 2 and the exit at 3.
        /// </summary>
        private void threadHandler()
        {
            //年考核指标进度条
            System.Windows.Forms.MethodInvoker InvokBar = new System.Windows.Forms.MethodInvoker(this.ShowProcessBar);//进度条
            // Same ordering as in mibReadThread: the dialog is posted, and this thread pauses 100
            // ms before any call to myIncrease.
            this.BeginInvoke(InvokBar);
            System.Threading.Thread.Sleep(100);

            
            ZFSoft.Joint.ExcelIO excelIO = new ZFSoft.Joint.ExcelIO();

            //SNMP协议通信
            string[] add_community = new string[] {
                "conf", 
                "snmp-server community zenvelinWlanMibTest111 ro" 
            };
            string[] del_community = new string[] {
                "conf", 
                "no snmp-server community zenvelinWlanMibTest111" 
            };
            // The community stays enabled for the whole periodic run, waits included. It is
            // removed in the export branch, or when a cycle fails.
            telnetCmd(add_community);


            // An exception from any cycle, from the analysis or from the export lands in the catch
            // below, which ends the whole run.
            try
            {
                while (true)
                {
                    if (this.timercount < this.CNUM)
                    {
                        readMib();//读取MIB
                        // Opens the .xls that readMib's conversion produced from the same base
                        // name (周期处理结果, then timercount, then the address). Both calls must see
                        // the same timercount, so it is raised only afterwards.
                        analyseExel(System.IO.Directory.GetCurrentDirectory() + "/result/" + "周期处理结果" + this.timercount + this.dataInfo.m_ipAddress + ".xls");//分析
                    
                        this.timercount++;
                        // Integer division: with CNUM 5 this adds 346 / 5 + 1 = 70 per cycle, so
                        // five cycles add 350 and reach the 346 maximum. CNUM is at least 1 here,
                        // because timercount starts at 0 and is below it.
                        this.Invoke(this.myIncrease, new object[] { vMax / this.CNUM + 1 });
                        // Also runs after the last cycle, so the export comes one full wait after
                        // the final read. With CTIME 0 the loop goes on at once.
                        System.Threading.Thread.Sleep(this.CTIME * 1000 * 60);

                    }
                    else if (this.timercount == this.CNUM)
                    {

                        // total now holds the rows of every cycle. The output file name depends
                        // only on the device address.
                        excelIO.ExportExcel("考核指标", total, System.IO.Directory.GetCurrentDirectory() + "/result/" + "考核指标" + this.dataInfo.m_ipAddress + ".xls");
                        telnetCmd(del_community);
                        MessageBox.Show("MIB周期收集完成！");

                        // Moves timercount to CNUM + 1, so the next pass takes the break branch
                        // and the export runs exactly once.
                        this.timercount++;//排除等于
                    }
                    else
                    {
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                // Removes the community and reports the error. The loop does not resume, so a
                // failure in any cycle ends the run without exporting total.
                telnetCmd(del_community);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        //自动化读取MIB值
        private void readMib()
        {
            
            // One cycle's read. The SNMP setup matches the one-click run, but the OIDs come from
            // 周期读入MIB.xls and the replies go to a file named with the current timercount, so each
            // cycle keeps its own file.
            ZFSoft.Joint.ExcelIO excelIO = new ZFSoft.Joint.ExcelIO();
            
            SNMPManager.SNMPHost host = new SNMPManager.SNMPHost();
            host.IP = this.IPAddr;
            host.Port = this.PortNum;
            host.Community = this.Community;

            // The sheet is read again every cycle, so edits made to it between cycles take effect
            // in the next one.
            System.Data.DataTable tb1 = excelIO.ImportExcel(System.IO.Directory.GetCurrentDirectory() + "/周期读入MIB.xls");
            for (int i = 0; i < tb1.Rows.Count; i++)
            {
                SNMPManager.MibObject obj = new SNMPManager.MibObject { OID = tb1.Rows[i][1].ToString(), Name = tb1.Rows[i][0].ToString(), CanSet = true };
                SNMPManager.SNMPCommunications snmp = new SNMPManager.SNMPCommunications(host, obj);
                try
                {
                   snmp.Sendnext(obj, System.IO.Directory.GetCurrentDirectory() + "/result/" + "周期处理结果" + this.timercount + this.dataInfo.m_ipAddress + ".txt");
                }
                catch (Exception ex)
                {
                    // A failed request is shown and skipped; the remaining rows and the conversion
                    // still run.
                    MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                 
            }
            
            // Exceptions from the import above or from this conversion are not caught here; they
            // reach threadHandler's catch and end the run.
            excelIO.ConvertTxtToExel(System.IO.Directory.GetCurrentDirectory() + "/result/" + "周期处理结果" + this.timercount + this.dataInfo.m_ipAddress);

        }
        //单个数据分析
        private void analyseResultExel(string exelFileName)
        {
            System.Collections.Generic.List<double> associateNumAlls = new System.Collections.Generic.List<double>();
            
            ZFSoft.Joint.ExcelIO excelIO = new ZFSoft.Joint.ExcelIO();
            System.Data.DataTable table = excelIO.ImportExcel(exelFileName);

            if (table != null)
            {
                foreach (System.Data.DataRow row in table.Rows)
                {
                    foreach (var item in row.ItemArray)
                    {
                        if (item.ToString() == "关联成功率")
                        {
                            
                        }
                    }
                }
            }
        }

        //对比分析
        private void analyseExel(string exelFileName)
        {

            // Adds this cycle's value column, named from timercount + 1, so timercount 0 gives
            // 第1次读取值. The Contains check stops a second call for the same cycle from adding the
            // name twice.
            if (!total.Columns.Contains("第" + (this.timercount + 1) + "次读取值"))
            {

                total.Columns.Add(new System.Data.DataColumn("第" + (this.timercount + 1) + "次读取值", typeof(string)));
            }

            
            ZFSoft.Joint.ExcelIO excelIO = new ZFSoft.Joint.ExcelIO();
            // A null table leaves total with the new column but no rows for this cycle.
            System.Data.DataTable table = excelIO.ImportExcel(exelFileName);
            // Each list gathers one metric in the order its rows appear. The rate loops below pair
            // lists by index, so the i-th entries of two lists are taken to belong together.
            System.Collections.Generic.List<double> associateNumAll = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> associateNumFault = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<Int64> UserOverNum = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> APWirelessUpFlow = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> APWirelessDownFlow = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> RequesSucNum = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> RequestNum = new System.Collections.Generic.List<Int64>();

            System.Collections.Generic.List<Int64> rejectedAssociateNum = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> authTotalNum = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> onlineUserNum = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> ReceptAuthNumFailc = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> connectedApNum = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> packetSentBytes = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> packetReceivedBytes = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> maxApNum = new System.Collections.Generic.List<Int64>();

            System.Collections.Generic.List<Int64> ReceptAuthNumSuccess = new System.Collections.Generic.List<Int64>();

            System.Collections.Generic.List<Int64> DisconnectWireless = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> ErrorDownuserNum = new System.Collections.Generic.List<Int64>();//AP上终端异常掉线数
            System.Collections.Generic.List<Int64> portReceivedBytes = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<double> associateSuccessRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> dhcpSuccessRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> associateCongestionRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> authSuccessRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> apConnectRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> disconnectRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> abnormalDropRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> portalUrlRate = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> portalChallengeSuccessRate = new System.Collections.Generic.List<double>();

            #region 考核指标
            System.Collections.Generic.List<Int64> apCpuAverage = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> apMemAverage = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> apCpuRealtime = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> apMemRealtime = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<double> acCpuAverage = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> acMemAverage = new System.Collections.Generic.List<double>();

            System.Collections.Generic.List<Int64> Portal1 = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> Portal2 = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> Portal3 = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> Portal4 = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> Portal5 = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> Portal6 = new System.Collections.Generic.List<Int64>();

            System.Collections.Generic.List<double> onlineAP = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> onlineAPUser = new System.Collections.Generic.List<double>();

            System.Collections.Generic.List<Int64> portFlow1 = new System.Collections.Generic.List<Int64>();
            System.Collections.Generic.List<Int64> portFlow2 = new System.Collections.Generic.List<Int64>();

            #endregion

            //实例化一个String类型链表对象
            System.Collections.Generic.List<string> apNames = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> acPortNames = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> dhcpNames = new System.Collections.Generic.List<string>();

            if (table != null)
            {
                foreach (System.Data.DataRow row in table.Rows)
                {
                    foreach (var item in row.ItemArray)
                    {
                        if (item.ToString() == "关联总次数")
                        {
                            associateNumAll.Add(Convert.ToDouble(row.ItemArray[4]));
                            // AP names come from these rows with their first two characters
                            // removed. Remove(0, 2) throws if the text is shorter than two
                            // characters.
                            apNames.Add(row.ItemArray[3].ToString().Remove(0, 2));
                            
                        }
                        if (item.ToString() == "关联失败总次数")
                        {
                            associateNumFault.Add(Convert.ToDouble(row.ItemArray[4]));
                        }
                        if (item.ToString() == "DHCP请求成功数")
                        {
                            RequesSucNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "DHCP请求次数")
                        {
                            RequestNum.Add(Convert.ToInt64(row.ItemArray[4]));
                            // DHCP names are taken whole from column 3.
                            dhcpNames.Add(row.ItemArray[3].ToString());
                        }
                        if (item.ToString() == "由于接入点资源有限而拒绝关联的总次数")
                        {
                            rejectedAssociateNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "认证成功次数")
                        {
                            ReceptAuthNumSuccess.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "认证总次数")
                        {
                            authTotalNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }

                        if (item.ToString() == "AC端口发送的总字节数")
                        {
                            APWirelessUpFlow.Add(Convert.ToInt64(row.ItemArray[4]));
                            // These rows supply the names for both wireless traffic metrics below,
                            // paired by position with packetReceivedBytes and packetSentBytes.
                            acPortNames.Add(row.ItemArray[3].ToString());
                        }
                        if (item.ToString() == "在线用户数")
                        {
                            
                            onlineUserNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "发送的数据包字节数")
                        {
                            
                            packetSentBytes.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "接收的数据包字节数")
                        {
                            
                            packetReceivedBytes.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "当前连接到AC的AP数量")
                        {
                            
                            connectedApNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "最大允许的AP连接数")
                        {
                            maxApNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "CPU利用率平均值")
                        {
                            acCpuAverage.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "内存利用率平均值")
                        {
                            acMemAverage.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "AP上CPU实时利用率")
                        {
                            apCpuRealtime.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "AP上CPU利用率平均值")
                        {
                            apCpuAverage.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "AP上内存利用率平均值")
                        {
                            apMemAverage.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "AP上内存实时利用率")
                        {
                            apMemRealtime.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "在线用户异常断开连接的总次数")
                        {
                            DisconnectWireless.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "终端异常断开连接的总次数")
                        {
                            ErrorDownuserNum.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "Portal收到AC的HTTP Request Portal_url次数")
                        {
                            Portal1.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "Portal向用户推送的HTTP Response Portal_url次数")
                        {
                            Portal2.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "Portal向AC发送REQ_CHALLENGE次数")
                        {
                            Portal3.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "Portal收到AC回应ACK_CHALLENGE成功次数")
                        {
                            Portal4.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "Portal向AC发出的REQ_AUTH请求的数目CMCC")
                        {
                            Portal5.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "Portal收到AC的ACK_AUTH成功的数目CMCC")
                        {
                            Portal6.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "端口接收的总字节数")
                        {
                            portReceivedBytes.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "端口发送的总字节数")
                        {
                            portFlow2.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "端口发送的总字节数")
                        {
                            portFlow2.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "当前与AP关联的终端数")
                        {
                            onlineAP.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                        if (item.ToString() == "当前AP下在线的终端数")
                        {
                            onlineAPUser.Add(Convert.ToInt64(row.ItemArray[4]));
                        }
                    }
                }

                // Association success rate per AP is (total - failed) / total: 200 total and 10
                // failed give 190 / 200 = 0.95, and a zero total gives 0. associateNumFault needs
                // at least as many entries as associateNumAll, or indexing throws.
                for (int i = 0; i < associateNumAll.Count; i++)
                {
                    if (associateNumAll[i] != 0)
                    {
                        associateSuccessRate.Add((associateNumAll[i] - associateNumFault[i]) / associateNumAll[i]);
                    }
                    else
                    {
                        associateSuccessRate.Add(0);
                    }

                }

                // DHCP success rate is successes over requests, cast to double so 45 of 50 gives
                // 0.9 rather than 0. A zero request count gives 0, and RequestNum must have at
                // least as many entries as RequesSucNum.
                for (int i = 0; i < RequesSucNum.Count; i++)
                {
                    if (RequestNum[i] != 0)
                    {
                        dhcpSuccessRate.Add((double)RequesSucNum[i] / RequestNum[i]);
                    }
                    else
                    {
                        dhcpSuccessRate.Add(0);
                    }
                }
                // Congestion rate is rejected associations over total associations. The Int64
                // count is divided by a double, so 3 rejected out of 200 gives 0.015.
                for (int i = 0; i < associateNumAll.Count; i++)
                {
                    if (associateNumAll[i] != 0)
                    {
                        associateCongestionRate.Add(rejectedAssociateNum[i] / associateNumAll[i]);
                    }
                    else
                    {
                        associateCongestionRate.Add(0);
                    }
                }

                for (int i = 0; i < authTotalNum.Count; i++)
                {
                    if (authTotalNum[i] != 0)
                    {
                        authSuccessRate.Add((double)ReceptAuthNumSuccess[i] / authTotalNum[i]);
                    }
                    else
                    {
                        authSuccessRate.Add(0);
                    }
                }

                for (int i = 0; i < maxApNum.Count; i++)
                {
                    if (maxApNum[i] != 0)
                    {
                        apConnectRate.Add((double)connectedApNum[i] / maxApNum[i]);
                    }
                    else
                    {
                        apConnectRate.Add(0);
                    }
                }

                for (int i = 0; i < authTotalNum.Count; i++)
                {
                    if (authTotalNum[i] != 0)
                    {
                        disconnectRate.Add((double)DisconnectWireless[i] / authTotalNum[i]);
                    }
                    else
                    {
                        disconnectRate.Add(0);
                    }
                }
                // Abnormal drop rate divides drops by successful associations (total - failed).
                // For example, 6 drops with 200 total and 10 failed give 6 / 190 ≈ 0.0316, and the
                // rate is 0 when no association succeeded.
                for (int i = 0; i < associateNumAll.Count; i++)
                {
                    if (associateNumAll[i] - associateNumFault[i] != 0)
                    {
                        abnormalDropRate.Add(ErrorDownuserNum[i] / (associateNumAll[i] - associateNumFault[i]));
                    }
                    else
                    {
                        abnormalDropRate.Add(0);
                    }
                }

                for (int i = 0; i < Portal2.Count; i++)
                {
                    if (Portal2[i] != 0)
                    {
                        portalUrlRate.Add((double)Portal1[i] / Portal2[i]);
                    }
                    else
                    {
                        portalUrlRate.Add(0);
                    }
                }
                for (int i = 0; i < Portal3.Count; i++)
                {
                    if (Portal3[i] != 0)
                    {
                        portalChallengeSuccessRate.Add((double)Portal4[i] / Portal3[i]);
                    }
                    else
                    {
                        portalChallengeSuccessRate.Add(0);
                    }
                }
                
                // Each call sorts its value list ascending in place, keeps a copy of the names
                // aligned with it, and appends one total row per value under this cycle's column.
                compareArray(associateSuccessRate, apNames, "关联成功率");
                compareArray(associateCongestionRate, apNames, "关联拥塞率");
                compareArray(abnormalDropRate, apNames, "关联终端异常掉线率");
                // Upstream traffic uses the received-bytes values and downstream uses the
                // sent-bytes values; both take their names from acPortNames.
                compareInt64Array(packetReceivedBytes, acPortNames, "无线上行流量(KB)");
                compareInt64Array(packetSentBytes, acPortNames, "无线下行流量(KB)");
                compareArray(dhcpSuccessRate, dhcpNames, "DHCP成功率");
                compareArray(onlineAP, apNames, "AP峰值用户数");
                compareArray(onlineAPUser, apNames, "AP峰值在线用户数");
                compareInt64Array(apCpuRealtime, apNames, "AP上CPU实时利用率");
                compareInt64Array(apCpuAverage, apNames, "AP上CPU利用率平均值");
                compareInt64Array(apMemRealtime, apNames, "AP上内存实时利用率");
                compareInt64Array(apMemAverage, apNames, "AP上内存利用率平均值");
                // AC-wide values are written in list order with an empty name.
                nocomparArray(acCpuAverage, "", "AC CPU平均利用率");
                nocomparArray(acMemAverage, "", "AC 内存平均利用率");
            }

        }


        /// <summary>
        /// Appends one total row per value, with an empty 名称 and the value in the current cycle's
        /// column.
        /// </summary>
        private void nocomparArray(System.Collections.Generic.List<double> array1, string array2, string zb)
        {
            for (int k = 0; k < array1.Count; k++)
            {
                System.Data.DataRow row1 = total.NewRow();
                row1["指标"] = zb;
                row1["名称"] = "";
                row1["第" + (this.timercount + 1) + "次读取值"] = array1[k];

                total.Rows.Add(row1);
            }
        }

        /// <summary>
        /// Sorts array1 ascending in place with a bubble sort, moving array2's names along with the
        /// values, then writes one total row per value. For example, values 0.9, 0.5, 0.7 with
        /// names A, B, C end as 0.5 B, 0.7 C, 0.9 A. array2 needs at least array1.Count entries.
        /// </summary>
        private void compareArray(System.Collections.Generic.List<double> array1, System.Collections.Generic.List<string> array2, string zb)
        {
            double tempus = 0;
            string temprouterss = "";
            // Works on a copy because the same name list, such as apNames, is passed to several
            // calls; sorting the shared list would misalign the names for the next metric.
            array2 = new System.Collections.Generic.List<string>(array2);

            // Each outer pass moves the largest remaining value to position m - 1, so after
            // array1.Count passes the list is ascending. Equal values are never swapped, so they
            // keep their order.
            for (int m = array1.Count; m > 0; m--)
            {
                for (int i = 0; i < m - 1; i++)
                {
                    if (array1[i] > array1[i + 1])
                    {
                        tempus = array1[i];
                        temprouterss = array2[i];
                        array1[i] = array1[i + 1];
                        array2[i] = array2[i + 1];
                        array1[i + 1] = tempus;
                        array2[i + 1] = temprouterss;

                    }
                }
            }
            // Rows are added in ascending value order, each with its matching name.
            for (int k = 0; k < array1.Count; k++)
            {
                System.Data.DataRow row1 = total.NewRow();
                row1["指标"] = zb;
                row1["名称"] = array2[k];
                row1["第" + (this.timercount+1) + "次读取值"] = array1[k];

                total.Rows.Add(row1);
                

            }
        }
        /// <summary>
        /// Same in-place sort and row output as compareArray, applied to Int64 counts.
        /// </summary>
        private void compareInt64Array(System.Collections.Generic.List<Int64> array1, System.Collections.Generic.List<string> array2, string zb)
        {
            Int64 tempus = 0;
            string temprouterss = "";
            array2 = new System.Collections.Generic.List<string>(array2);
            for (int m = array1.Count; m > 0; m--)
            {
                for (int i = 0; i < m - 1; i++)
                {
                    if (array1[i] > array1[i + 1])
                    {
                        tempus = array1[i];
                        temprouterss = array2[i];
                        array1[i] = array1[i + 1];
                        array2[i] = array2[i + 1];
                        array1[i + 1] = tempus;
                        array2[i + 1] = temprouterss;

                    }
                }
            }
            for (int k = 0; k < array1.Count; k++)
            {
                System.Data.DataRow row1 = total.NewRow();
                row1["指标"] = zb;
                row1["名称"] = array2[k];
                // Converted to double before storage, so both sort helpers hand values to the
                // table the same way.
                row1["第" + (this.timercount + 1) + "次读取值"] = Convert.ToDouble(array1[k]);

                total.Rows.Add(row1);
            }
        }
        #endregion
        #region #telnet

        /// <summary>
        /// Runs a command sequence on the device through AssessHelper, using dataInfo for the
        /// connection and the result folder for output. It then polls once a second until
        /// FileHelper.IsCanVisitFile accepts dataInfo.m_fileName, and deletes that file. Called
        /// from the worker threads, it blocks them for at least a second, and the polling has no
        /// time limit.
        /// </summary>
        private void telnetCmd(string[] _cmd)
        {
            AssessHelper ah = new AssessHelper();

            FileHelper.CreateFolder(str_result_folder);
            ThreadHelper.Sleep(1000);
            ah.NetAssessConnectionCoreOperation(this.dataInfo, _cmd, null, null, str_result_folder);
            while (!ZenveLin.NetDetect.Core.FileHelper.IsCanVisitFile(this.dataInfo.m_fileName))
            {
                ThreadHelper.Sleep(1000);
            }
            ZenveLin.NetDetect.Core.FileHelper.DeleteFile(this.dataInfo.m_fileName);
        }

        #endregion

        #region 代码（生成）
        /// <summary>
        /// Standard designer disposal: releases the components container when disposing is true,
        /// then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private System.ComponentModel.IContainer components = null;

        System.Windows.Forms.Button MIBResult;
        private System.Windows.Forms.Label collectTime;
        private System.Windows.Forms.TextBox collectmin;
        private System.Windows.Forms.Label collectNum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox collectNumber;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button collectTimer;

        /// <summary>
        /// Designer layout. Only the two buttons get Click handlers, starting the one-click and the
        /// periodic run, and both text boxes start at 5, so a default periodic run is five cycles
        /// five minutes apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.MIBResult = new System.Windows.Forms.Button();
            this.collectTime = new System.Windows.Forms.Label();
            this.collectmin = new System.Windows.Forms.TextBox();
            this.collectNum = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.collectNumber = new System.Windows.Forms.TextBox();
            this.collectTimer = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // MIBResult
            // 
            this.MIBResult.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MIBResult.Location = new System.Drawing.Point(44, 36);
            this.MIBResult.Name = "MIBResult";
            this.MIBResult.Size = new System.Drawing.Size(98, 35);
            this.MIBResult.TabIndex = 3;
            this.MIBResult.Text = "一键获取";
            this.MIBResult.UseVisualStyleBackColor = true;
            this.MIBResult.Click += new System.EventHandler(this.MIBResult_Click);
            // 
            // collectTime
            // 
            this.collectTime.AutoSize = true;
            this.collectTime.Location = new System.Drawing.Point(13, 100);
            this.collectTime.Name = "collectTime";
            this.collectTime.Size = new System.Drawing.Size(101, 12);
            this.collectTime.TabIndex = 0;
            this.collectTime.Text = "采集周期(分钟）:";
            // 
            // collectmin
            // 
            this.collectmin.Location = new System.Drawing.Point(120, 91);
            this.collectmin.Name = "collectmin";
            this.collectmin.Size = new System.Drawing.Size(100, 21);
            this.collectmin.TabIndex = 2;
            this.collectmin.Text = "5";
            this.collectmin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // collectNum
            // 
            this.collectNum.AutoSize = true;
            this.collectNum.Location = new System.Drawing.Point(55, 123);
            this.collectNum.Name = "collectNum";
            this.collectNum.Size = new System.Drawing.Size(59, 12);
            this.collectNum.TabIndex = 0;
            this.collectNum.Text = "采集次数:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(42, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 12);
            this.label5.TabIndex = 0;
            // 
            // collectNumber
            // 
            this.collectNumber.Location = new System.Drawing.Point(120, 120);
            this.collectNumber.Name = "collectNumber";
            this.collectNumber.Size = new System.Drawing.Size(100, 21);
            this.collectNumber.TabIndex = 2;
            this.collectNumber.Text = "5";
            this.collectNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // collectTimer
            // 
            this.collectTimer.Location = new System.Drawing.Point(45, 147);
            this.collectTimer.Name = "collectTimer";
            this.collectTimer.Size = new System.Drawing.Size(98, 36);
            this.collectTimer.TabIndex = 4;
            this.collectTimer.Text = "周期获取";
            this.collectTimer.UseVisualStyleBackColor = true;
            this.collectTimer.Click += new System.EventHandler(this.collectTimer_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            // 
            // MIBForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(275, 280);
            this.Controls.Add(this.collectTimer);
            this.Controls.Add(this.MIBResult);
            this.Controls.Add(this.collectNumber);
            this.Controls.Add(this.collectmin);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.collectNum);
            this.Controls.Add(this.collectTime);
            this.Name = "MIBForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "无线MIB";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
