/*
 * Checks PoE ports for power faults. Excute sends show version, JudgeDutType chooses show poe
 * interfaces status when any line contains Switch(N18 and show poe interfaces otherwise, and the
 * matching callback scans the port table. callback18K and callback10x apply the same row rule.
 * They differ in the command they resend, and callback18K also records the port in
 * Monitor_Position. For each faulty port the callback logs a warning and blocks until
 * SaveFilecallback has saved a fresh copy of the table; the callback then sets IsEnd.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class poePort_Monitor:MonitorBaseClass
    {
        /// <summary>
        /// Handshake between the callbacks' wait loops and SaveFilecallback.
        /// </summary>
        private bool isCanSend;
        /// <summary>
        /// Shared result object. Each callback resets its fields before scanning, and
        /// SaveFilecallback passes it on.
        /// </summary>
        TimeMonitorDataHelper poePort = new TimeMonitorDataHelper();
        public override int MaxExcuteMinute
        {
            get { return 5; }
        }

        //15.03.132 POE端口状态监控 
        //检测设备POE端口是否有异常引起的供电异常，若存在则发出告警
        ///// poe interfaces status Gu1/1/1 enable on 1 2 3 4 0 7 5 0 0 0 

        public override void Excute()
        {
            // 判断是不是N18K 还是N6500
            string[] cmd = new string[1] { "show version" };

            this.Send(cmd, new TimeMonitorSendCMdCallBack(JudgeDutType));

        }

        public void JudgeDutType(string cmd, string[] strResult)
        {
            Boolean isN18k = false;
            foreach (string strR in strResult)
            {
                // The escaped parenthesis makes this match the literal text Switch(N18.
                if (System.Text.RegularExpressions.Regex.IsMatch(strR, "Switch\\(N18"))
                {
                    isN18k = true;
                    break;
                }
            }

            if (isN18k)
            {
                string[] cmdArray = new string[1] { "show poe interfaces status" };
                Send(cmdArray, new TimeMonitorSendCMdCallBack(callback18K));
            }
            else
            {
                string[] cmdArray = new string[1] { "show poe interfaces" };
                Send(cmdArray, new TimeMonitorSendCMdCallBack(callback10x));
            }

        }

        public void callback18K(string cmd, string[] strResult)
        {
            poePort.Monitor_Time = System.DateTime.Now.ToString();
            poePort.Monitor_Name = "POE端口状态监控";
            poePort.Monitor_WarningMessage = "供电异常，建议更换板卡！";
            poePort.Monitor_SuggestMessage = "请联系客服！";
            poePort.Monitor_Result = true;
            poePort.Monitor_CollectCmd = new List<string>();
            WriteLog(poePort.Monitor_Time + "\r\n");
            foreach (string res in strResult)
            {
                //判断是否有不一致的情况
                string[] s = res.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Rows with at least 10 tokens are tested: s[0] is the port, s[1] and s[2] are its
                // enable and on state, and s[7] must be 0. For the sample line Gu1/1/1 enable on 1
                // 2 3 4 0 7 5 0 0 0, s[7] is 0, so the port passes.
                if (s.Length >= 10)
                {
                    // Ports that are not both enabled and on are skipped, whatever s[7] holds.
                    if (s[1] == "enable" && s[2] == "on")
                    {
                        // The comparison is on text, so any token other than exactly 0 flags the
                        // port.
                        if (s[7] != "0")
                        {
                            //存在POE端口供电异常，则发出告警
                            poePort.Monitor_Result = false;
                            // Only this callback records the port name in Monitor_Position.
                            poePort.Monitor_Position.Add(s[0]);
                            WriteLog("设备：" + data.m_ipAddress + "\r\n" + s[0] + poePort.Monitor_WarningMessage + "\r\n" + poePort.Monitor_SuggestMessage);

                            isCanSend = false;	
                            string[] cmdArray = new string[1] { "show poe interfaces status" };
                            Send(cmdArray, new TimeMonitorSendCMdCallBack(SaveFilecallback));
                            // Waits in one-second steps until SaveFilecallback runs, so each
                            // faulty port gets its own save before the next row is read.
                            while (!isCanSend)
                            {
                                ThreadHelper.Sleep(1000);
                            }
                        }
                    }

                }

            }
            // True only when no enabled, powered port had a nonzero s[7].
            if (poePort.Monitor_Result)
            {
                //检测结束，没有问题
                WriteLog("POE端口检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            //检测结束
            this.IsEnd = true;
        }
        public void callback10x(string cmd, string[] strResult)
        {
            poePort.Monitor_Time = System.DateTime.Now.ToString();
            poePort.Monitor_Name = "POE端口状态监控";
            poePort.Monitor_WarningMessage = "供电异常，建议更换板卡！";
            poePort.Monitor_SuggestMessage = "请联系客服！";
            poePort.Monitor_Result = true;
            poePort.Monitor_CollectCmd = new List<string>();
            WriteLog(poePort.Monitor_Time + "\r\n");
            foreach (string res in strResult)
            {
                //判断是否有不一致的情况
                string[] s = res.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length >= 10)
                {
                    if (s[1] == "enable" && s[2] == "on")
                    {
                        // Same rule as callback18K. Here the port appears only in the log line.
                        if (s[7] != "0")
                        {
                            //存在POE端口供电异常，则发出告警
                            poePort.Monitor_Result = false;
                            WriteLog("设备：" + data.m_ipAddress + "\r\n" + s[0] + poePort.Monitor_WarningMessage + "\r\n" + poePort.Monitor_SuggestMessage);
                            isCanSend = false;
                            string[] cmdArray = new string[1] { "show poe interfaces" };
                            Send(cmdArray, new TimeMonitorSendCMdCallBack(SaveFilecallback));
                            while (!isCanSend)
                            {
                                ThreadHelper.Sleep(1000);
                            }
                        }
                    }

                }

            }
            if (poePort.Monitor_Result)
            {
                //检测结束，没有问题
                WriteLog("POE端口检测正常！");
            }

            WriteLog("----------------------------------------------------------------------------");
            //检测结束
            this.IsEnd = true;
        }

        public void SaveFilecallback(string cmd, string[] strResult)
        {
            // Saves the resent output with the shared result and device data, then ends the wait
            // in whichever callback is blocked.
            SaveFile.SaveLog(cmd, strResult, poePort, data);
            isCanSend = true;
        }
    }
}
