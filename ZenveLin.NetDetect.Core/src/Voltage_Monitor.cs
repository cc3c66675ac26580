/*
 * Checks device voltages through command callbacks. Excute sends show version, and JudgeDutType
 * picks a follow-up command by whether any output line contains Switch(N18. For those devices the
 * card voltage table goes to callback18K, which checks each row against its own low and high
 * thresholds; otherwise show version slot is sent to callbackS12K. Each out-of-range row marks the
 * result as failed, logs the slot, and blocks until SaveFilecallback has saved a fresh card
 * voltage reading.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class Voltage_Monitor : MonitorBaseClass
    {
        /// <summary>
        /// Handshake flag: callback18K clears it and waits, and SaveFilecallback sets it.
        /// </summary>
        private bool isCanSend;
        /// <summary>
        /// Shared result object, reset at the start of callback18K and passed to SaveFile.SaveLog.
        /// </summary>
        private TimeMonitorDataHelper voltage = new TimeMonitorDataHelper();

        public override int MaxExcuteMinute
        {
            get { return 5; }
        }

        public override void Excute()
        {
            //15.03.128 电压监控 
            //检测设备当前是否存在电压异常，若存在则发出告警
            //判断产品型号

            string[] cmd = new string[1] { "show version" };

            this.Send(cmd, new TimeMonitorSendCMdCallBack(JudgeDutType));

        }

        public void JudgeDutType(string cmd, string[] strResult)
        {
            Boolean isN18k = false;
            foreach (string strR in strResult)
            {
                // The escaped parenthesis makes the pattern match the literal text Switch(N18
                // anywhere in the line.
                if (System.Text.RegularExpressions.Regex.IsMatch(strR, "Switch\\(N18"))
                {
                    isN18k = true;
                    break;
                }
            }

            if (isN18k)
            {
                string[] cmdArray = new string[1] { "show card voltage" };
                Send(cmdArray, new TimeMonitorSendCMdCallBack(callback18K));
            }
            else
            {
                string[] cmdArray = new string[1] { "show version slot" };
                Send(cmdArray, new TimeMonitorSendCMdCallBack(callbackS12K));
            }
            this.IsEnd = true;

        }

        public void callbackS12K(string cmd, string[] strResult)
        {
        }

        public static bool Judge_CM(string Low, string Hight)
        {
            bool b = true;

            return b;
        }

        public void callback18K(string cmd, string[] strResult)
        {
            voltage.Monitor_Time = System.DateTime.Now.ToString();
            voltage.Monitor_Name = "电压监控";
            voltage.Monitor_WarningMessage = "电压异常！";
            voltage.Monitor_SuggestMessage = "建议更换板卡，请联系客服！";
            voltage.Monitor_Result = true;
            WriteLog(voltage.Monitor_Time + "\r\n");
            voltage.Monitor_CollectCmd = new List<string>();
            string slotID = "1";
            foreach (string res in strResult)
            {
                // Reset for each row, so a 5-token row without a slot column is reported as slot 1
                // even after a 6-token row.
                slotID = "1";
                //判断是否有不一致的情况
                string[] s = res.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Only 5- or 6-token rows are parsed. Counting from the end, the status, value,
                // low and high sit at the same offsets in both forms, and a 6-token row adds the
                // slot in s[0].
                if (s.Length == 5 || s.Length == 6)
                {
                    if (s.Length == 6)
                        slotID = s[0];

                    // The status word only selects which rows are checked. A row marked FAIL whose
                    // value is in range is not flagged.
                    if (s[s.Length - 4].Trim() == "NORMAL" || s[s.Length - 4].Trim() == "FAIL")
                    {
                        // float.Parse throws on non-numeric text, so an unexpected row ends the
                        // whole callback. The device writes "12.1" whatever the host's culture.
                        float value = float.Parse(s[s.Length - 3].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        float LowThreshold = float.Parse(s[s.Length - 2].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        float HighThreshold = float.Parse(s[s.Length - 1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        // A row passes only when low <= value <= high. With low 11.0, high 13.0
                        // and value 12.1, it passes; 13.5 is flagged.
                        if (!(LowThreshold <= value && value <= HighThreshold))
                        {
                            //存在电压异常则发出告警
                            voltage.Monitor_Result = false;
                            WriteLog("设备：" + data.m_ipAddress + "\r\nslot-" + slotID + voltage.Monitor_WarningMessage + "\r\n" + voltage.Monitor_SuggestMessage);
                            isCanSend = false;
                            string[] cmdArray = new string[1] { "show card voltage" };
                            // The alert resends show card voltage and waits once a second until
                            // SaveFilecallback has saved it, so the remaining rows are checked
                            // only after that.
                            Send(cmdArray, new TimeMonitorSendCMdCallBack(SaveFilecallback));
                            while (!isCanSend)
                            {
                                ThreadHelper.Sleep(1000);
                            }
                        }
                    }
                }

            }

            // Stays true only when no row fell outside its thresholds.
            if (voltage.Monitor_Result)
            {
                //检测结束，没有问题
                WriteLog("电压监控正常！");
            }

            WriteLog("----------------------------------------------------------------------------");
            //检测结束
            this.IsEnd = true;


        }

        public void SaveFilecallback(string cmd, string[] strResult)
        {
            // Saves the resent output with the voltage result and device data, then releases the
            // wait in callback18K.
            SaveFile.SaveLog(cmd, strResult, voltage, data);
            isCanSend = true;
        }
    }


}
