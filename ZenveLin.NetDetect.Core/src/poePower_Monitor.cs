/*
 * Checks whether the PoE power supply delivers power. Excute sends show poe powersupply, and
 * callback1 flags a fault when the output reports both total and available power as 0 W. On a
 * fault it logs a warning and blocks until SaveFilecallback has saved a fresh copy of the output.
 * It then ends the run by setting IsEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenveLin.NetDetect.Core
{
    public class poePower_Monitor:MonitorBaseClass
    {
        private bool isCanSend;

        TimeMonitorDataHelper poePower = new TimeMonitorDataHelper();
        public override int MaxExcuteMinute
        {
            get { return 5; }
        }


        //15.03.131 POE电源监控 
        //检测设备当前是否提供电源
        // |POE:PSE Total Power : 0 W, 

        public override void Excute()
        {
            string[] cmd = new string[1] { "show poe powersupply" };
            Send(cmd, new TimeMonitorSendCMdCallBack(callback1));
        }

        public void callback1(string cmd, string[] strResult)
        {
            poePower.Monitor_Time = System.DateTime.Now.ToString();
            poePower.Monitor_Name = "POE电源监控";
            poePower.Monitor_WarningMessage = "设备POE电源出现故障！";
            poePower.Monitor_SuggestMessage = "请联系客服！";
            WriteLog(poePower.Monitor_Time + "\r\n");
            // Joining the lines lets each pattern match anywhere in the output. Both must be found
            // for a fault, so total 0 W with nonzero available power passes.
            string content = string.Join("\r\n", strResult);
            // The patterns contain no special regex characters, so they match the text as written.
            // A reading of 10 W does not match, because the colon and space must come directly
            // before 0.
            if (System.Text.RegularExpressions.Regex.IsMatch(content, "PSE Total Power : 0 W")
                && System.Text.RegularExpressions.Regex.IsMatch(content, "PSE Available Power : 0 W"))
            {
                //存在POE电源供电异常，则发出告警
                poePower.Monitor_Result = false;
                poePower.Monitor_CollectCmd = new List<string>() { "show poe powersupply" };
                WriteLog("设备：" + data.m_ipAddress + "\r\n" + poePower.Monitor_WarningMessage + "\r\n" + poePower.Monitor_SuggestMessage);
                isCanSend = false;
                string[] cmdArray = new string[1] { "show poe powersupply" };
                Send(cmdArray, new TimeMonitorSendCMdCallBack(SaveFilecallback));
                // Polls once a second until SaveFilecallback sets the flag.
                while (!isCanSend)
                {
                    ThreadHelper.Sleep(1000);
                }
            }
            if (poePower.Monitor_Result)
            {
                //检测结束，没有问题
                WriteLog("POE电源检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            //检测结束
            this.IsEnd = true;
        }

        public void SaveFilecallback(string cmd, string[] strResult)
        {
            // Saves the resent output with poePower and the device data, then releases the wait in
            // callback1.
            SaveFile.SaveLog(cmd, strResult, poePower, data);
            isCanSend = true;
        }
    }
}
