/*
 * Checks memory use with "show slabinfo", first on management unit 0 and then on each card id from
 * the slot listing. callback1 stores the listing and card ids, resets the result and sends the
 * unit-0 sequence to callbackCM. callbackCM judges it, then for one card at a time sends the same
 * sequence and polls isCanSend until callbackCard has judged that card. Failures clear
 * Monitor_Result, log the board and save its output; IsEnd is set once the loop finishes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 内存监控
    /// </summary>
    public class Memo_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper Memo = new TimeMonitorDataHelper();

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
            // Kept so that the card loop can map each card id to a slot name after this callback
            // returns.
            slotStr = strResult;
            Memo.Monitor_Name = "内存监控";
            Memo.Monitor_Time = System.DateTime.Now.ToString();
            Memo.Monitor_WarningMessage = " 内存不足！";
            Memo.Monitor_SuggestMessage = "建议主从切换，如果无效，请联系客服！";
            Memo.Monitor_Position = new List<string>();
            // Starts as passing; only callbackCM and callbackCard clear it.
            Memo.Monitor_Result = true;
            WriteLog(Memo.Monitor_Time + "\r\n");
            GetssID.SuIDList.Clear();
            // Fills the card ids that callbackCM iterates. Each id must parse as an int for
            // GetSlot.
            GetssID.SuIDList = GetssID.GetSuIDList(strResult);

            GetssID.SuIDList = GetssID.GetSuIDList(strResult);
            List<HightSwitchTime> list = new List<HightSwitchTime>();
            list.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            list.Add(new HightSwitchTime("sd", 0, ""));
            list.Add(new HightSwitchTime("su 0", 0, ""));
            list.Add(new HightSwitchTime("cons on", 0, ""));
            list.Add(new HightSwitchTime("show slabinfo", 0, ""));
            list.Add(new HightSwitchTime("cons off", 0, ""));
            list.Add(new HightSwitchTime("dexit", 0, ""));
            list.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
            this.SendSpecial(list, callbackCM);
        }
        /// <summary>
        /// callbackCard sets this to true after judging a card, which ends the one-second polling
        /// in callbackCM for that card.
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
                Memo.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n管理板" + Memo.Monitor_WarningMessage + "\r\n" + Memo.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, Memo, data);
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
                // Cards get 3 with "show slabinfo", where unit 0 got 0.
                cardList.Add(new HightSwitchTime("show slabinfo", 3, ""));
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
            if (Memo.Monitor_Result)
            {
                WriteLog("内存检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;
        }

        /// <summary>
        /// Same rule as unit 0. isCanSend is set even when the output is empty, so the caller's
        /// wait ends.
        /// </summary>
        public void callbackCard(string cmd, string[] strResult)
        {
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                Memo.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n线卡 " + this.Slot + Memo.Monitor_WarningMessage + "\r\n" + Memo.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, Memo, data);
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
                bool boolResult = true;
                foreach (string str in strResult)
                {
                    // Reset on every line, so a line that throws inside the try leaves the result
                    // passing and the scan continues.
                    boolResult = true;
                    if (Regex.IsMatch(str, "System Total Memory"))//系统总内存的利用率
                    {
                        try
                        {
                            // The total is expected as the fourth token ending in MB, and the free
                            // amount as the last token ending in KB. If either suffix is missing,
                            // IndexOf gives -1, Substring throws and the catch skips the line.
                            string[] input = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            string totalmemory = input[3];
                            string freememory = input[input.Length - 1];
                            int t_index = totalmemory.IndexOf("MB");
                            int f_index = freememory.IndexOf("KB");
                            float t_number = int.Parse(totalmemory.Substring(0, t_index));
                            float f_immory = int.Parse(freememory.Substring(0, f_index));
                            // Used fraction = 1 - free / (total × 1024), rounded to two places.
                            // For example, total 512MB and free 65536KB give 1 - 65536/524288 =
                            // 0.875, which rounds to 0.88, is above 0.8 and fails. A result of
                            // exactly 0.80 passes.
                            double num = System.Math.Round(1 - (f_immory / (t_number * 1024)), 2);
                            if (num > 0.8)
                            {
                                boolResult = false;
                            }
                            // The first line that parses ends the scan, so only one "System Total
                            // Memory" line is ever judged.
                            break;
                        }
                        catch (Exception)
                        {

                        }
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
