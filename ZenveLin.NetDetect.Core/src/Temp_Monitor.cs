/*
 * Runs a temperature check on a device through a chain of command callbacks. Excute sends a debug
 * command sequence whose output gives the maximum peak temperature. callback1 parses that value
 * into peak_Value and sends show temperature, and callback2 applies threshold rules to each CM
 * row. Every row that breaks a rule marks the result as failed, logs a warning with the slot, and
 * calls ss, which resends show temperature and blocks until SaveFilecallback has saved that
 * output. callback2 ends the run by setting IsEnd.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class Temp_Monitor : MonitorBaseClass
    {
        /// <summary>
        /// One result object is reused. callback2 resets its fields at the start of each check, and
        /// SaveFilecallback passes it to SaveFile.SaveLog.
        /// </summary>
        private TimeMonitorDataHelper temp = new TimeMonitorDataHelper();
        /// <summary>
        /// Stays 0 until callback1 finds the peak line. callback2 treats 0 as having no reference
        /// peak and skips the 30-degree comparison.
        /// </summary>
        int peak_Value;
        /// <summary>
        /// Handshake between ss and SaveFilecallback: ss clears it and waits, and the callback sets
        /// it once the log is saved.
        /// </summary>
        private bool m_isCanSend;
        private bool isCanSend;
        // 15.03.127 温度监控 
        //检测设备温度，存在温度过高或温度过低则发出告警
        //显示过低不会检查
        public override int MaxExcuteMinute
        {
            get { return 5; }
        }
        public override void Excute()
        {
            List<HightSwitchTime> lstCmds = new List<HightSwitchTime>();
            lstCmds.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            lstCmds.Add(new HightSwitchTime("sd", 0, ""));
            lstCmds.Add(new HightSwitchTime("su 0", 0, ""));
            lstCmds.Add(new HightSwitchTime("cons on", 0, ""));
            lstCmds.Add(new HightSwitchTime("show temp", 0, ""));
            lstCmds.Add(new HightSwitchTime("cons off", 0, ""));
            lstCmds.Add(new HightSwitchTime("dexit", 0, ""));
            lstCmds.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));

            // SendSpecial runs the whole sequence and hands the output to callback1, which looks
            // for the peak line.
            SendSpecial(lstCmds, new TimeMonitorSendCMdCallBack(callback1));
        }
        public void callback1(string cmd, string[] strResult)
        {
            for (int i = 0; i < strResult.Length; i++)
            {
                //temperature NO. 3 (monitor hits) in slot 1 is 77, exceeds maximum peak temperature is 59

                if (strResult[i].IndexOf("maximum peak temperature is") >= 0)
                {
                    // For the sample line above, the last token is 59, which becomes peak_Value.
                    // int.Parse throws if that token is not a whole number.
                    string[] s = strResult[i].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    // Too few tokens leave peak_Value unchanged and stop the search, but show
                    // temperature is still sent.
                    if (s.Length < 5) break;
                    peak_Value = int.Parse(s[s.Length - 1]);
                    break;
                }
            }
            string[] cmdArray = new string[] { "show temperature" };
            // The second reading is sent whatever callback1 found, so callback2 always follows it.
            Send(cmdArray, new TimeMonitorSendCMdCallBack(callback2));
        }

        public void callback2(string cmd, string[] strResult)
        {
            temp.Monitor_Time = System.DateTime.Now.ToString();
            temp.Monitor_Name = "温度监控";
            temp.Monitor_WarningMessage = "温度异常！";
            temp.Monitor_SuggestMessage = "请检查风扇是否正常，如果风扇正常，请联系客服!";
            temp.Monitor_Result = true;
            temp.Monitor_CollectCmd = new List<string>();
            WriteLog(temp.Monitor_Time + "\r\n");
            //Current Maximum Peak
            //ID  Temperature(C) Temp1(C) Temp2(C)
            foreach (string res in strResult)
            {
                // Only rows that contain both a | separator and CM are examined. Header and other
                // lines are ignored.
                if (res.IndexOf("|") >= 0)
                {
                    if (res.IndexOf("CM") >= 0)
                    {
                        string[] s = res.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // Only rows with 7 or 8 tokens are parsed. s[0] is the slot shown in the
                        // warning, s[3] is the current temperature, and s[4] to s[6] give Temp1,
                        // Temp2 and the row's peak.
                        if (s.Length == 7 || s.Length == 8)
                        {
                            int tempValue = int.Parse(s[3]);
                            // Substring(1, Length - 1) drops the token's first character before
                            // parsing. Any non-numeric remainder makes int.Parse throw and
                            // abandons the rest of callback2.
                            int temp1Value = int.Parse(s[4].Substring(1, s[4].Length - 1));
                            int temp2Value = int.Parse(s[5].Substring(1, s[5].Length - 1));
                            int peak_Value_New = int.Parse(s[6].Substring(1, s[6].Length - 1));
                            if (peak_Value != 0)
                            {
                                //分两种情况
                                //读取后台数据设备的温度最高值 模拟它
                                if (Math.Abs(peak_Value - temp1Value) > 30 || Math.Abs(peak_Value - temp2Value) > 30)
                                {
                                    temp.Monitor_Result = false;
                                    WriteLog("设备：" + data.m_ipAddress + "\r\nslot-" + s[0] + temp.Monitor_WarningMessage + "\r\n" + temp.Monitor_SuggestMessage);
                                    ss();
                                }
                                else if (tempValue < 40 && (temp1Value > 50 || temp2Value > 50))
                                {
                                    // ①、如果 Temperature(C) <40，则 查看 Temp1(C) 或 Temp2(C) >50，判定为有问题
                                    temp.Monitor_Result = false;
                                    WriteLog("设备：" + data.m_ipAddress + "\r\nslot-" + s[0] + temp.Monitor_WarningMessage + "\r\n" + temp.Monitor_SuggestMessage);
                                    ss();
                                }
                                else if (temp1Value > 50 && Math.Abs(peak_Value_New - temp1Value) > 5 || temp2Value > 50 && Math.Abs(peak_Value_New - temp2Value) > 5) 
                                {
                                    //②、如果Temperature(C) >= 40，则查看 Temp1(C) 或 Temp2(C)是否大于50，且两个数值与 MAX（峰值）的差的绝对值大于5，则判定为有问题
                                    temp.Monitor_Result = false;
                                    WriteLog("设备：" + data.m_ipAddress + "\r\nslot-" + s[0] + temp.Monitor_WarningMessage + "\r\n" + temp.Monitor_SuggestMessage);
                                    ss();
                                }
                            }
                            else
                            {
                                // Without a reference peak the same two rules apply; only the
                                // 30-degree comparison is skipped.
                                if (tempValue < 40 && (temp1Value > 50 || temp2Value > 50))
                                {
                                    // ①、如果 Temperature(C) <40，则 查看 Temp1(C) 或 Temp2(C) >50，判定为有问题
                                    temp.Monitor_Result = false;
                                    WriteLog("设备：" + data.m_ipAddress + "\r\nslot-" + s[0] + temp.Monitor_WarningMessage + "\r\n" + temp.Monitor_SuggestMessage);
                                    ss();
                                }
                                else if (temp1Value > 50 && Math.Abs(peak_Value_New - temp1Value) > 5 || temp2Value > 50 && Math.Abs(peak_Value_New - temp2Value) > 5)
                                {
                                    //②、如果Temperature(C) >= 40，则查看 Temp1(C) 或 Temp2(C)是否大于50，且两个数值与 MAX（峰值）的差的绝对值大于5，则判定为有问题
                                    temp.Monitor_Result = false;
                                    WriteLog("设备：" + data.m_ipAddress + "\r\nslot-" + s[0] + temp.Monitor_WarningMessage + "\r\n" + temp.Monitor_SuggestMessage);
                                    ss();
                                }
                            }


                        }
                    }
                }
            }

            // Stays true only if no row triggered ss.
            if (temp.Monitor_Result)
            {
                //检测结束，没有问题
                WriteLog("温度检测正常！");
            }

            WriteLog("----------------------------------------------------------------------------");
            //检测结束
            this.IsEnd = true;
            this.isCanSend = true;
        }

        public void ss()
        {
            // The flag is cleared before sending, so a callback that runs quickly still ends the
            // wait.
            m_isCanSend = false;
            string[] cmdArray = new string[1] { "show temperature" };
            Send(cmdArray, new TimeMonitorSendCMdCallBack(SaveFilecallback));
            // Polls once a second and returns only after SaveFilecallback has run, so callback2
            // moves to the next row only after this row's output is saved.
            while (!m_isCanSend)
            {
                ThreadHelper.Sleep(1000);
            }
        }
        public void SaveFilecallback(string cmd, string[] strResult)
        {
            // Saves the fresh show temperature output with the shared result object and device
            // data, then releases the wait in ss.
            SaveFile.SaveLog(cmd, strResult, temp, data);
            m_isCanSend = true;
        }
    }
}
