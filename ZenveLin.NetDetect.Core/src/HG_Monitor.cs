/*
 * Looks for HG error text on two management units and then on each card id from the slot listing,
 * as a chain of callbacks. callback1 stores the listing and the card ids, then runs "show c hg" on
 * unit 0. callbackCM judges that output and runs the command on unit 6. callbackCM2 judges unit 6
 * and then walks the card ids. For each card it sends the sequence and polls isCanSend until
 * callbackCard has judged the output. A failing board clears Monitor_Result, gets a warning naming
 * it and has its raw output saved; IsEnd is set after the last card.
 */
using System;
using System.Collections.Generic;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// HG监控
    /// </summary>
    public class HG_Monitor : MonitorBaseClass
    {
        TimeMonitorDataHelper HG = new TimeMonitorDataHelper();
        /// <summary>
        /// The slot listing, kept for GetSlot: the later callbacks only receive board output.
        /// </summary>
        string[] slotStr;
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
            HG.Monitor_Name = "HG监控";
            HG.Monitor_Time = System.DateTime.Now.ToString();
            HG.Monitor_WarningMessage = "检测到HG错误帧！";
            HG.Monitor_SuggestMessage = "建议主从切换（重启板卡），如果无效，请联系客服！";
            HG.Monitor_Position = new List<string>();
            // Starts as passing. Any of the three judging callbacks can clear it, and nothing sets
            // it back during the run.
            HG.Monitor_Result = true;
            WriteLog(HG.Monitor_Time + "\r\n");
            GetssID.SuIDList.Clear();
            // Card ids that callbackCM2 later walks. Each must parse as an int for GetSlot and is
            // used in "su".
            GetssID.SuIDList = GetssID.GetSuIDList(strResult);

            List<HightSwitchTime> list = new List<HightSwitchTime>();
            list.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            list.Add(new HightSwitchTime("sd", 0, ""));
            list.Add(new HightSwitchTime("su 0", 0, ""));
            list.Add(new HightSwitchTime("cons on", 0, ""));
            list.Add(new HightSwitchTime("show c hg", 0, ""));
            list.Add(new HightSwitchTime("cons off", 0, ""));
            list.Add(new HightSwitchTime("dexit", 0, ""));
            list.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
            // This method ends here; callbackCM continues the chain, so each unit's command goes
            // out only after the previous output has been handled.
            this.SendSpecial(list, callbackCM);
        }

        /// <summary>
        /// 回调
        /// </summary>
        public void callbackCM(string cmd, string[] strResult)
        {
            // Unit 0's output is reported as the main management board.
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                HG.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n主管理板" + HG.Monitor_WarningMessage + "\r\n" + HG.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, HG, data);
            }
            // The second run selects unit 6, the standby management board, and waits longer
            // for its "show c hg"; its findings are reported as the standby board.
            List<HightSwitchTime> list = new List<HightSwitchTime>();
            list.Add(new HightSwitchTime("debug ssp enable slot all", 0, ""));
            list.Add(new HightSwitchTime("sd", 0, ""));
            list.Add(new HightSwitchTime("su 6", 0, ""));
            list.Add(new HightSwitchTime("cons on", 0, ""));
            list.Add(new HightSwitchTime("show c hg", 10, ""));
            list.Add(new HightSwitchTime("cons off", 0, ""));
            list.Add(new HightSwitchTime("dexit", 0, ""));
            list.Add(new HightSwitchTime("no debug ssp enable slot all", 0, ""));
            this.SendSpecial(list, callbackCM2);
        }

        /// <summary>
        /// 回调
        /// </summary>
        public void callbackCM2(string cmd, string[] strResult)
        {
            // Unit 6's result is reported as the standby management board, and the card loop
            // starts only after it.
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                HG.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n从管理板" + HG.Monitor_WarningMessage + "\r\n" + HG.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, HG, data);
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
                // Cards get 7 with "show c hg", where the units before them used 0 and 10.
                cardList.Add(new HightSwitchTime("show c hg", 7, ""));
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
            // Written only when none of the units or cards produced a failing output.
            if (HG.Monitor_Result)
            {
                WriteLog("HG检测正常！");
            }
            WriteLog("----------------------------------------------------------------------------");
            this.IsEnd = true;
        }

        /// <summary>
        /// Handshake between the card loop in callbackCM2 and callbackCard; it is cleared before
        /// each card.
        /// </summary>
        bool isCanSend = false;
        /// <summary>
        /// 回调
        /// </summary>
        public void callbackCard(string cmd, string[] strResult)
        {
            bool judge = Judge_Result(strResult);
            if (!judge)
            {
                HG.Monitor_Result = false;
                WriteLog("设备：" + data.m_ipAddress + "\r\n线卡 " + this.Slot + HG.Monitor_WarningMessage + "\r\n" + HG.Monitor_SuggestMessage);
                SaveFile.SaveLogStr(strResult, HG, data);
            }
            // Set after judging, including for empty output, so the wait in callbackCM2 ends once
            // this callback runs.
            isCanSend = true;
        }

        /// <summary>
        /// 监控结果
        /// </summary>
        public static bool Judge_Result(string[] strResult)
        {
            if (strResult.Length > 0)
            {
                foreach (string s in strResult)
                {
                    // No numbers on the line are parsed: the mere presence of "FCS" or "ERPKT" on
                    // any line fails the board at once. Empty output falls through and passes.
                    if (s.IndexOf("FCS") >= 0 || s.IndexOf("ERPKT") >= 0)
                    {
                        return false;
                    }
                }
            }
            return true;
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
