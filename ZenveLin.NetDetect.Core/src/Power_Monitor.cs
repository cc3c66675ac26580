/*
 * Checks power supplies by scanning "show power" output for entries that end in "fail". For each
 * such line, callback1 records the first token as a failed position and logs a warning. It then
 * re-sends "show power" and polls isCanSend until SaveFilecallback has saved that output, before
 * moving to the next line. After the scan, the normal message is written if the result is still
 * true, and IsEnd is set.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 电源监控
    /// </summary>
    public class Power_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper power = new TimeMonitorDataHelper();

        /// <summary>
        /// 开始监控
        /// </summary>
        public override void Excute()
        {
            string[] cmd = new string[]
            {
                "show power"
            };

            this.Send(cmd, callback1);
        }

        /// <summary>
        /// 回调
        /// </summary>
        public void callback1(string cmd, string[] strResult)
        {
            power.Monitor_Name = "电源监控";
            power.Monitor_Time = System.DateTime.Now.ToString();
            power.Monitor_WarningMessage = "出现电源故障！";
            power.Monitor_SuggestMessage = "建议更换电源";
            power.Monitor_CollectCmd = new List<string>() { "show power" };
            power.Monitor_Position = new List<string>();
            WriteLog(power.Monitor_Time + "\r\n");
            for (int i = 0; i < strResult.Length; i++)
            {

                // Matches a trimmed line of three whitespace-separated fields, the third made of
                // digits, followed by "fail" at the very end. "A B 2 fail" matches; "A B x fail"
                // and "A B 2 failed" do not.
                string pattern = @"\S+\s+\S+\s+\d+\s+fail$";
                if (Regex.IsMatch(strResult[i].Trim(), pattern))
                {
                    power.Monitor_Result = false;
                    // The position is the text before the first single space of the trimmed line.
                    // The same token names the supply in the log message.
                    power.Monitor_Position.Add(strResult[i].Trim().Split(new char[] { ' ' })[0]);
                    WriteLog("设备：" + data.m_ipAddress + "\r\n" + strResult[i].Trim().Split(new char[] { ' ' })[0] + power.Monitor_WarningMessage + "\r\n" + power.Monitor_SuggestMessage);
                    isCanSend = false;
                    // A fresh "show power" is requested for every failing line, so two failing
                    // supplies save the output twice.
                    this.Send(new string[] { "show power" }, SaveFilecallback);
                    while (!isCanSend)
                    {
                        ThreadHelper.Sleep(1000);
                    }
                }
            }
            if (power.Monitor_Result)
            {
                WriteLog("电源检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;
        }


        /// <summary>
        /// Handshake with SaveFilecallback. It is cleared before each resend and set once that
        /// output has been saved.
        /// </summary>
        bool isCanSend = false;
        /// <summary>
        /// 回调
        /// </summary>
        public void SaveFilecallback(string cmd, string[] strResult)
        {
            SaveFile.SaveLog(cmd, strResult, power, data);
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
