/*
 * Checks CPU load, first on the management board and then on each card id that GetSuIDList returns
 * from the slot listing. callback1 stores the listing and resets the result to passing. It then
 * runs "show cpu" on unit 0 through a debug-shell command sequence and hands the output to
 * callbackCM. callbackCM judges that output, then sends the same sequence for one card at a time.
 * After each send it polls isCanSend once a second until callbackCard has judged that card. Any
 * failing board clears Monitor_Result, is logged by name and has its output saved; IsEnd is set
 * after the last card.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// CPU监控
    /// </summary>
    public class CPU_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper CPU = new TimeMonitorDataHelper();

        /// <summary>
        /// The slot listing, kept for GetSlot: the later callbacks only receive board output.
        /// </summary>
        string[] slotStr;
        /// <summary>
        /// 板卡标识
        /// </summary>
        string Slot = "";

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
            // Stored here because callbackCM and callbackCard only receive board output, yet the
            // slot name for each card must come from this listing.
            slotStr = strResult;
            CPU.Monitor_Name ="CPU监控";
            CPU.Monitor_Time = System.DateTime.Now.ToString();
            CPU.Monitor_WarningMessage = " CPU利用率太高！";
            CPU.Monitor_SuggestMessage = "建议主从切换，如果无效，请联系客服！";
            CPU.Monitor_Position = new List<string>();
            // Starts as passing. Only the board callbacks clear it, so the closing "normal"
            // message is written only when no board failed.
            CPU.Monitor_Result = true;
            WriteLog(CPU.Monitor_Time + "\r\n");
            GetssID.SuIDList.Clear();
            // These ids drive the card loop in callbackCM. Each id must parse as an int for the
            // GetSlot lookup and is also pasted into the "su" command.
            GetssID.SuIDList = GetssID.GetSuIDList(strResult);

            List<HightSwitchTime> list = new List<HightSwitchTime>();
            // The sequence enables debug on all slots, enters the shell, selects unit 0, turns the
            // console on around "show cpu", then leaves and disables debug. The per-card sequence
            // differs only in the unit id and in the 6 passed with "show cpu".
            list.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            list.Add(new HightSwitchTime("sd", 0, ""));
            list.Add(new HightSwitchTime("su 0", 0, ""));
            list.Add(new HightSwitchTime("cons on", 0, ""));
            list.Add(new HightSwitchTime("show cpu", 0, ""));
            list.Add(new HightSwitchTime("cons off", 0, ""));
            list.Add(new HightSwitchTime("dexit", 0, ""));
            list.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
            this.SendSpecial(list, callbackCM);
        }

        /// <summary>
        /// Handshake between the card loop in callbackCM and callbackCard. callbackCard sets it to
        /// true once it has judged a card's output.
        /// </summary>
        bool isCanSend = false;
        /// <summary>
        /// 回调
        /// </summary>
        public void callbackCM(string cmd, string[] strResult)
        {
            // The management board is judged before any card is sent, so its warning always comes
            // first in the log.
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                CPU.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n管理板" + CPU.Monitor_WarningMessage + "\r\n" + CPU.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, CPU, data);
            }
            for (int j = 0; j < GetssID.SuIDList.Count; j++)
            {
                // The slot name is looked up in the saved listing, not in the board output.
                this.Slot = GetssID.GetSlot(int.Parse(GetssID.SuIDList[j]), slotStr);
                List<HightSwitchTime> cardList = new List<HightSwitchTime>();
                cardList.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
                cardList.Add(new HightSwitchTime("sd", 0, ""));
                cardList.Add(new HightSwitchTime("su " + GetssID.SuIDList[j], 0, ""));
                cardList.Add(new HightSwitchTime("cons on", 0, ""));
                cardList.Add(new HightSwitchTime("show cpu", 6, ""));
                cardList.Add(new HightSwitchTime("cons off", 0, ""));
                cardList.Add(new HightSwitchTime("dexit", 0, ""));
                cardList.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
                // Cleared for each card, so the loop below waits for this card's reply.
                isCanSend = false;
                this.SendSpecial(cardList, callbackCard);
                while (!isCanSend)
                {
                    ThreadHelper.Sleep(1000);
                }
            }

            // Reached only after the last card's wait ends. With no card ids, it follows the
            // management board check directly.
            if (CPU.Monitor_Result)
            {
                WriteLog("CPU检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;
        }

        /// <summary>
        /// Uses the same rule as the management board. isCanSend is set last, even for empty
        /// output, which ends the current wait in callbackCM.
        /// </summary>
        public void callbackCard(string cmd, string[] strResult)
        {
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                CPU.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n线卡 " + this.Slot + CPU.Monitor_WarningMessage + "\r\n" + CPU.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, CPU, data);
            }
            isCanSend = true;
        }

        /// <summary>
        /// 监控结果
        /// </summary>
        public static bool Judge_Result(string[] strResult)
        {
            // Empty output counts as passing.
            if (strResult.Length > 0)
            {
                float cpuuse5sec = 0f; float cpuuse1min = 0f; float cpuuse5min = 0f;
                bool boolResult = true;
                foreach (string str in strResult)
                {
                    // Reset on each line, so a failure survives only through one of the breaks
                    // below. The result is false only when some parsed value exceeded 80.
                    boolResult = true;
                    if (Regex.IsMatch(str, "CPU utilization in five seconds"))//CPU 五秒钟的利用率
                    {
                        string[] strarr = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        string a = strarr[strarr.Length - 1];
                        // Takes the last token and drops its final character, so a token of 85%
                        // yields 85, which is above 80 and fails, while exactly 80 passes.
                        // float.Parse throws if what remains is not a number.
                        cpuuse5sec = float.Parse(a.Substring(0, a.Length - 1));
                        if (cpuuse5sec > 80)
                        {
                            boolResult = false;
                            break;
                        }
                    }

                    if (Regex.IsMatch(str, "CPU utilization in one minute"))//CPU  一分钟的利用率  
                    {
                        string[] strarr = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        string a = strarr[strarr.Length - 1];
                        // Parsed and tested the same way as the five-second value.
                        cpuuse1min = float.Parse(a.Substring(0, a.Length - 1));
                        if (cpuuse1min > 80)
                        {
                            boolResult = false;
                            break;
                        }
                    }

                    if (Regex.IsMatch(str, "CPU utilization in five minutes"))//CPU 五分钟的的利用率  
                    {
                        string[] strarr = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        string a = strarr[strarr.Length - 1];
                        cpuuse5min = float.Parse(a.Substring(0, a.Length - 1));
                        if (cpuuse5min > 80)
                        {
                            boolResult = false;
                            break;
                        }
                        // The five-minute line ends the scan even when it passes, so no later line
                        // is read.
                        break;
                    }  
                }

                return boolResult;
            }
            else
            {
                return true;
            }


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
