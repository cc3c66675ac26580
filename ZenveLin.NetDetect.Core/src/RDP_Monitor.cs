/*
 * Checks RDP queue levels from "show queue", first on management unit 0 and then on each card id
 * from the slot listing. callback1 saves the listing and card ids, resets the result and sends the
 * unit-0 sequence to callbackCM. callbackCM judges it, then for one card at a time sends the same
 * sequence and polls isCanSend until callbackCard has judged it. Failing boards clear
 * Monitor_Result, are logged by name and have their output saved; IsEnd is set after the last
 * card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// RDP监控
    /// </summary>
    public class RDP_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper RDP = new TimeMonitorDataHelper();

        /// <summary>
        /// The slot listing saved by callback1. The card loop looks up slot names here because the
        /// later callbacks only receive board output.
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
            slotStr = strResult;

            RDP.Monitor_Name = "RDP监控";
            RDP.Monitor_Time = System.DateTime.Now.ToString();
            RDP.Monitor_WarningMessage = "RDP状态异常！";
            RDP.Monitor_SuggestMessage = "建议主从切换（重启板卡），如果无效，请联系客服！";
            RDP.Monitor_Position = new List<string>();
            // Starts as passing; only callbackCM and callbackCard clear it.
            RDP.Monitor_Result = true;
            WriteLog(RDP.Monitor_Time + "\r\n");
            GetssID.SuIDList.Clear();
            // Card ids for the loop in callbackCM. Each must parse as an int for GetSlot.
            GetssID.SuIDList = GetssID.GetSuIDList(strResult);
            List<HightSwitchTime> list = new List<HightSwitchTime>();
            list.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            list.Add(new HightSwitchTime("sd", 0, ""));
            list.Add(new HightSwitchTime("su 0", 0, ""));
            list.Add(new HightSwitchTime("cons on", 0, ""));
            list.Add(new HightSwitchTime("show queue", 0, ""));
            list.Add(new HightSwitchTime("cons off", 0, ""));
            list.Add(new HightSwitchTime("dexit", 0, ""));
            list.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
            this.SendSpecial(list, callbackCM);
        }
        /// <summary>
        /// Set by callbackCard. callbackCM clears it before each card and waits until it is true
        /// again.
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
                RDP.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n管理板" + RDP.Monitor_WarningMessage + "\r\n" + RDP.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, RDP, data);
            }
            for (int j = 0; j < GetssID.SuIDList.Count; j++)
            {
                // callbackCard reads this to name the card in its warning.
                this.Slot = GetssID.GetSlot(int.Parse(GetssID.SuIDList[j]), slotStr);
                List<HightSwitchTime> cardList = new List<HightSwitchTime>();
                cardList.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
                cardList.Add(new HightSwitchTime("sd", 0, ""));
                cardList.Add(new HightSwitchTime("su " + GetssID.SuIDList[j], 0, ""));
                cardList.Add(new HightSwitchTime("cons on", 0, ""));
                cardList.Add(new HightSwitchTime("show queue", 0, ""));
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
            if (RDP.Monitor_Result)
            {
                WriteLog("RDP检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;
        }

        /// <summary>
        /// Same rule as unit 0. Setting isCanSend last releases the wait in callbackCM.
        /// </summary>
        public void callbackCard(string cmd, string[] strResult)
        {
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                RDP.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n线卡 " + this.Slot + RDP.Monitor_WarningMessage + "\r\n" + RDP.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, RDP, data);
            }
            isCanSend = true;
        }

        /// <summary>
        /// 监控结果
        /// </summary>
        public static bool Judge_Result(string[] strResult)
        {
            // Empty output skips every check below and stays passing.
            bool boolResult = true;
            if (strResult.Length > 0)
            {
                string total = string.Join("\r\n", strResult);
                // The joined output must hold both names of one queue pair, either the ssp_rdp
                // pair or the rdp_*_queue pair. Otherwise the board fails outright, without any
                // number being read.
                if ((total.IndexOf("ssp_rdp_rcv_q") >= 0 && total.IndexOf("ssp_rdp_send_q") >= 0)
                    || (total.IndexOf("rdp_snd_queue") >= 0 && total.IndexOf("rdp_rcv_queue") >= 0))
                {
                    foreach (string s in strResult)
                    {
                        if (s.IndexOf("ssp_rdp_rcv_q") >= 0 || s.IndexOf("ssp_rdp_send_q") >= 0
                            || s.IndexOf("rdp_snd_queue") >= 0 || s.IndexOf("rdp_rcv_queue") >= 0)
                        {
                            // A queue line is parsed only when it contains both "0x" and "|";
                            // other lines are skipped.
                            int startIndex = s.IndexOf("0x");
                            int endIndex = s.IndexOf("|");
                            if (startIndex >= 0 && endIndex >= 0)
                            {
                                // The text from "0x" up to the first "|" is split on spaces. Token
                                // 0 is the 0x value, token 1 is the limit and token 2 is the value
                                // tested. For example, "0x1f 1000 150 " gives 150 <= 1000 × 0.2 =
                                // 200, so it fails; int.Parse throws on non-numeric tokens.
                                string num = s.Substring(startIndex, endIndex - startIndex);
                                string[] numArray = num.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                                int num1 = int.Parse(numArray[2]);
                                int num2 = int.Parse(numArray[1]);
                                // There is no break: every matching queue line is checked, and any
                                // single failing line leaves the result false.
                                if (num1 <= num2 * (1 - 0.8))
                                {
                                    boolResult = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    boolResult = false;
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
