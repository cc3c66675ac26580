/*
 * Checks packet buffer use with "show skb", first on management unit 0 and then on each card id
 * from the slot listing. callback1 saves the listing and ids, resets the result and sends the
 * unit-0 sequence to callbackCM. callbackCM judges it, then for one card at a time sends the same
 * sequence and polls isCanSend until callbackCard has judged that card. Failing boards clear
 * Monitor_Result, are logged with their slot and have their output saved; IsEnd is set after the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Packets buffer命令监控
    /// </summary>
    public class SKB_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper SKB = new TimeMonitorDataHelper();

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

        public void callback1(string cmd, string[] strResult)
        {
            slotStr = strResult;
            SKB.Monitor_Name = "SKB监控";
            SKB.Monitor_Time = System.DateTime.Now.ToString();
            SKB.Monitor_WarningMessage = " SKB不足！";
            SKB.Monitor_SuggestMessage = "建议主从切换（重启板卡），如果无效，请联系客服！";
            SKB.Monitor_Position = new List<string>();
            // Starts as passing; only callbackCM and callbackCard clear it.
            SKB.Monitor_Result = true;
            WriteLog(SKB.Monitor_Time + "\r\n");
            GetssID.SuIDList.Clear();
            // Card ids for the loop in callbackCM. Each must parse as an int for GetSlot and is
            // also used in the "su" command.
            GetssID.SuIDList = GetssID.GetSuIDList(strResult);
         
            List<HightSwitchTime> list = new List<HightSwitchTime>();
            list.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            list.Add(new HightSwitchTime("sd", 0, ""));
            list.Add(new HightSwitchTime("su 0", 0, ""));
            list.Add(new HightSwitchTime("cons on", 0, ""));
            list.Add(new HightSwitchTime("show skb", 0, ""));
            list.Add(new HightSwitchTime("cons off", 0, ""));
            list.Add(new HightSwitchTime("dexit", 0, ""));
            list.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
            this.SendSpecial(list, callbackCM);
        }

        /// <summary>
        /// Set by callbackCard once a card's output is judged; callbackCM clears it before each
        /// card.
        /// </summary>
        bool isCanSend = false;
        /// <summary>
        /// 回调
        /// </summary>
        public void callbackCM(string cmd, string[] strResult)
        {
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                SKB.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n管理板" + SKB.Monitor_WarningMessage + "\r\n" + SKB.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, SKB, data);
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
                cardList.Add(new HightSwitchTime("show skb", 0, ""));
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

            if (SKB.Monitor_Result)
            {
                WriteLog("SKB检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;
        }

        /// <summary>
        /// Same rule as unit 0. isCanSend is set even for empty output, so the caller's wait ends.
        /// </summary>
        public void callbackCard(string cmd, string[] strResult)
        {
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                SKB.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n线卡 " + this.Slot + SKB.Monitor_WarningMessage + "\r\n" + SKB.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, SKB, data);
            }
            isCanSend = true;

        }

        /// <summary>
        /// 监控结果
        /// </summary>
        public static bool Judge_Result(string[] strResult)
        {
            // Stays true for empty output and whenever either figure is missing.
            bool boolResult = true;
            if (strResult.Length > 0)
            {
                // These hold the raw last tokens. If either is still empty after the scan, the
                // ratio stays 0 and the board passes.
                string packet_size = "";
                string used_Packet = "";
                foreach (string str in strResult)
                {
                    if (Regex.IsMatch(str, "Packets size"))//每个Packets的大小
                    {
                        string[] strArr = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        // The last space-separated token of the "Packets size" line; a later
                        // matching line overwrites it.
                        packet_size = strArr[strArr.Length - 1];
                    }

                    if (Regex.IsMatch(str, "Used Packets"))//已使用的Packets的数量
                    {
                        string[] strArr = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        used_Packet = strArr[strArr.Length - 1];
                        // The scan stops at the "Used Packets" line, so a "Packets size" line that
                        // comes after it is never read and the board passes.
                        break;
                    }
                }

                {
                    double result = 0;
                    if (packet_size != "" && used_Packet != "")
                    {
                        // The ratio of used to size, rounded to two places. Used 1700 of size 2000
                        // gives 0.85, which is above 0.8 and fails; 1600 gives exactly 0.80 and
                        // passes. float.Parse throws if either token is not a number.
                        result = System.Math.Round(float.Parse(used_Packet) / float.Parse(packet_size), 2);
                    }
                    if (result > 0.8)
                    {
                        boolResult = false;
                    }
                }
            }
            return boolResult;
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
