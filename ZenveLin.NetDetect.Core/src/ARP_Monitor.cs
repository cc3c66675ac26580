/*
 * Checks ARP table use on a device. Excute requests "show version slots", and callback1 uses that
 * listing to pick a capacity base before it sends "show arp counter". JudgeArp compares the
 * reported total against the base. callback1 polls isCanSend once a second until JudgeArp has run,
 * then logs the closing line and sets IsEnd.
 */
using System;
using System.Collections.Generic;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// ARP监控 show arp counter
    /// </summary>
    public class ARP_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper ARP = new TimeMonitorDataHelper();
        string Slot = "";
        /// <summary>
        /// The capacity the ARP total is judged against. callback1 may lower it to 8000 before
        /// JudgeArp reads it, so that order must hold.
        /// </summary>
        int baseValue = 16000;

        /// <summary>
        /// 开始监控
        /// </summary>
        public override void Excute()
        {
            string[] cmd = new string[]
            {
                "show version slots"
            };

            this.Send(cmd, callback1);
        }

        /// <summary>
        /// 回调
        /// </summary>
        public void callback1(string cmd, string[] strResult)
        {
            ARP.Monitor_Name = "ARP监控";
            ARP.Monitor_Time = System.DateTime.Now.ToString();
            ARP.Monitor_WarningMessage = "ARP表容量不足！";
            ARP.Monitor_SuggestMessage = "请联系客服！";
            ARP.Monitor_Position = new List<string>();
            WriteLog(ARP.Monitor_Time + "\r\n");
            foreach (string s in strResult)
            {
                // One trimmed line that ends in "ok" and has no "-EA" selects the smaller base,
                // and the break stops the scan at the first such line.
                if (s.Trim().EndsWith("ok") && s.IndexOf("-EA") < 0)
                {
                    baseValue = 8000;
                    break;
                }
            }
            string[] cmds = new string[]
            {
                "show arp counter"
            };

            this.Send(cmds, JudgeArp);
            while (!isCanSend)
            {
                ThreadHelper.Sleep(1000);
            }

            if (ARP.Monitor_Result)
            {
                WriteLog("ARP检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;

        }

        /// <summary>
        /// JudgeArp sets this at its end, whether or not a "Total:" line was found, which releases
        /// the wait loop in callback1.
        /// </summary>
        bool isCanSend = false;
        public void JudgeArp(string cmd, string[] strResult)
        {
            if (strResult.Length > 0)
            {
                foreach (string str in strResult)
                {
                    if (str.IndexOf("Total:") >= 0)
                    {
                        string[] array = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        // The count is the second space-separated token of the "Total:" line.
                        // int.Parse throws if that token is not a number.
                        int total = int.Parse(array[1]);
                        // Warns when the remaining room is at most a fifth of the base. With
                        // 16000, a total of 12800 leaves 3200 = 16000/5 and warns, while 12799
                        // does not. With 8000, the limit is a total of 6400.
                        if (baseValue - total <= baseValue / 5)
                        {


                            ARP.Monitor_Result = false;
                            WriteLog("设备：" + data.m_ipAddress + "\r\n线卡 " + this.Slot + ARP.Monitor_WarningMessage + "\r\n" + ARP.Monitor_SuggestMessage);
                            SaveFile.SaveLogStr(strResult, ARP, data);
                        }
                    }
                }
            }
            isCanSend = true;
        }

        public override int MaxExcuteMinute
        {
            get
            {
                return 5;
            }
        }
    }
}
