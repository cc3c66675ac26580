using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 高端交换机设备(S76/S78/S86/S12000) over Telnet: after "show logging" the HG counters of the
    /// main board, the standby board and each line card are read in the debug shell.
    /// </summary>
    public class HightSwitch : NewHightSwitch
    {
        public HightSwitch(ConnectObject conn) : base(conn)
        {
            ExcuteCmdCallback = HgCallbackHandler;
        }

        public void HgCallbackHandler(string cmd)
        {
            if (conn.DevType != DevType.str_high || cmd != "show logging")
            {
                return;
            }
            SendSpecailResponse(GetHgCmds(GetResult("show version slot")));
        }

        /// <summary>
        /// su 0 is the main board, su 6 the standby board, then the line cards of the slot list.
        /// </summary>
        public static List<HightSwitchTime> GetHgCmds(string[] slotResults)
        {
            var cmds = new List<HightSwitchTime> { new HightSwitchTime("debug ssp enable slot all", 0), new HightSwitchTime("sd", 0) };
            var suIDs = new List<string> { "0", "6" };
            suIDs.AddRange(GetssID.GetSuIDList(slotResults));
            foreach (var suID in suIDs)
            {
                cmds.Add(new HightSwitchTime("su " + suID, 0));
                cmds.Add(new HightSwitchTime("cons on", 0));
                cmds.Add(new HightSwitchTime("show c hg", 2, "\r"));
                cmds.Add(new HightSwitchTime("cons off", 0));
            }
            cmds.Add(new HightSwitchTime("dexit", 0));
            cmds.Add(new HightSwitchTime("no debug ssp enable slot all", 0));
            return cmds;
        }
    }
}
