/*
 * Telnet client for one switch type that, after certain commands finish, reads their saved output
 * and sends further collection commands. HightSwitchCallbackHandler is hooked into
 * ExcuteCmdCallback. When it sees "show version slot", it uses GetResult to read that output and
 * the "show version detail" section from the save file. From these it decides whether collection
 * is allowed, finds the slot IDs, network type and CPU slots, and sends the derived commands. A
 * later "show logging" reuses the slotIDList, strResult and NetType stored by that step; it
 * returns at once unless an earlier "show version slot" filled slotIDList.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 新高端交换机设备
    /// </summary>
    public class NewHightSwitch : TelnetClient
    {
        /// <summary>
        /// The "show version slot" lines from GetResult, kept for the later "show logging" step.
        /// </summary>
        string[] strResult;
        int NetType;
        /// <summary>
        /// Defaults to true, so "show logging" passes its first gate until "show version slot" has
        /// decided otherwise.
        /// </summary>
        bool isCanCollect = true;

        /// <summary>
        /// Marker entry in a command list that makes the sender press a key combination instead of
        /// sending text.
        /// </summary>
        string m_cmdEndStr = "keyboardExit";
        List<string> CpuSlotIDList = new List<string>();
        List<string> slotIDList = new List<string>();
        List<string> slotCmdList = new List<string>();
        public NewHightSwitch(ConnectObject conn) : base(conn)
        {
            ExcuteCmdCallback = HightSwitchCallbackHandler;
        }

        /// <summary>
        /// 执行某些特殊的命令
        /// </summary>
        /// <param name="cmd">命令</param>
        public void HightSwitchCallbackHandler(string cmd)
        {
            // Only a connection whose device type equals this one fixed string gets the extra
            // commands.
            if (conn.DevType != "高端交换机(S78E/S86E/N18000/N18014)")
            {
                return;
            }
            if (cmd == "show version slot")
            {
                // The pause gives the just-finished output time to reach the save file before
                // GetResult reads it.
                ThreadHelper.Sleep(2000);
                // This reads the "show version detail" section already present in the session
                // record; this path does not send that command.
                var strResDetail = GetResult("show version detail"); ;
                isCanCollect = DutInfoHepler.JudgeIsCanCollect(strResDetail);
                List<string> cmdListResult = new List<string>();

                strResult = GetResult(cmd);
                slotIDList = DutInfoHepler.GetSlotIDList(strResult);

                NetType = DutInfoHepler.GetNetType(strResult);
                slotCmdList = DutInfoHepler.getSlotCmdList(slotIDList, true);
                if(isCanCollect)
                {
                    // With no slot IDs, nothing is sent, not even the CPU-protect commands.
                    if (slotIDList == null || slotIDList.Count <= 0)
                    {
                        return;
                    }
                    foreach (var item in slotCmdList)
                    {
                        cmdListResult.Add(item);
                    }
                    CpuSlotIDList = DutInfoHepler.GetCpuSlotIDList(strResult, NetType);
                    foreach (var item in CpuSlotIDList)
                    {
                        // One "show cpu-protect <slot>" per CPU slot, sent after all slot
                        // commands.
                        cmdListResult.Add("show cpu-protect " + item);
                    }

                    foreach (var item in cmdListResult)
                    {
                        if (item != m_cmdEndStr)
                        {
                            SendResponse(item, "#", 0);
                            // Commands containing "debug-ssa", "session device" or "session slot"
                            // get a fixed 2 s pause instead of WaitForString; every other command
                            // waits for its prompt.
                            if (item.IndexOf("debug-ssa") >= 0 || item.IndexOf("session device") >= 0 || item.IndexOf("session slot") >= 0)
                            {
                                ThreadHelper.Sleep(2000);
                            }
                            else
                            {
                                WaitForString();
                            }
                        }
                        else
                        {
                            // The pause comes before the key combination, so pending output can
                            // arrive first.
                            ThreadHelper.Sleep(2000);
                            SendControlCombinationKey();
                        }
                    }
                }
            }
            else if (cmd == "show logging" && isCanCollect)
            {
                // slotIDList starts as an empty list, so this returns unless "show version slot"
                // has already filled it.
                if (slotIDList == null || slotIDList.Count <= 0)
                {
                    return;
                }
                var tempSlotCmdList = new List<string>();
                slotCmdList = DutInfoHepler.getSlotCmdList(slotIDList, false);
                // A leading " run-system-shell" (with a space) is added when any slot command
                // exists, and slot commands that contain "dump all l2_entry" or "run-system-shell"
                // are left out.
                if (slotCmdList.Count >= 1)
                {
                    tempSlotCmdList.Add(" run-system-shell");
                }
                foreach (var item in slotCmdList)
                {
                    if(item.IndexOf("dump all l2_entry") < 0 && item.IndexOf("run-system-shell") < 0)
                    {
                        tempSlotCmdList.Add(item);
                    }  
                }

                var dataCmdList = DutInfoHepler.GetDataCmdList(strResult, NetType);

                foreach (var item in dataCmdList)
                {
                    tempSlotCmdList.Add(item);
                }
                if(isCanCollect)
                {
                    var CBList = DutInfoHepler.GetCBCmdList(slotIDList);
                    // The list must have two or more entries to be sent. The ECC list follows the
                    // same rule and is preceded by its own "run-system-shell".
                    if (CBList.Count > 1)
                    {
                        foreach (var item in CBList)
                        {
                            tempSlotCmdList.Add(item);
                        }
                    }
                    var eccErrorList = DutInfoHepler.getEccErrorCmdList(strResult);
                    if (eccErrorList.Count > 1)
                    {
                        tempSlotCmdList.Add("run-system-shell");
                        foreach (var item in eccErrorList)
                        {
                            tempSlotCmdList.Add(item);
                        }
                    }
                }
                
                foreach (var item in tempSlotCmdList)
                {
                    if (item != m_cmdEndStr)
                    {
                        SendResponse(item, "#", 0);
                        if (item.IndexOf("debug-ssa") >= 0 || item.IndexOf("session device") >= 0 || item.IndexOf("session slot") >= 0)
                        {
                            ThreadHelper.Sleep(2000);
                        }
                        else
                        {
                            WaitForString();
                        }
                    }
                    else
                    {
                        ThreadHelper.Sleep(2000);
                        SendControlCombinationKey();
                    }

                }
            }
        }

        protected string[] GetResult(string cmd)
        {
            // Polls once a second, for about 20 s at most, until the save file can be accessed,
            // then reads it even if the wait ran out.
            ThreadHelper.Sleep(1000);
            var stps = DateTime.Now.AddSeconds(20);
            while (!FileHelper.IsCanVisitFile(conn.SaveFileName))
            {
                ThreadHelper.Sleep(1000);
                if (stps < DateTime.Now)
                {
                    break;
                }
            }
            var strs = FileHelper.ReadFile(conn.SaveFileName);
            // A null or empty read gives one empty line instead of an empty array.
            if (strs == null || strs.Length <= 0)
            {
                return new string[] { "" };
            }
            bool isStart = false;
            List<string> strlist = new List<string>();
            // Collects lines from the first one containing cmd up to, but not including, the next
            // line with '#'. For example, "Core#show version slot", "Slot 1 ..." and "Core#" yield
            // the first two. If cmd is never found, the result is empty.
            for (int i = 0; i < strs.Length; i++)
            {
                if (isStart && strs[i].IndexOf("#") >= 0)
                {
                    break;
                }
                if (strs[i].IndexOf(cmd) >= 0)
                {
                    isStart = true;
                }
                if (isStart)
                {
                    strlist.Add(strs[i]);
                }
            }
            return strlist.ToArray();
        }
    }
}
