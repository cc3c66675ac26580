/*
 * Chooses follow-up commands for a new-generation high-end switch as each trigger command
 * completes, and hands them to SendSpecailResponse. The output of "show version slot" is parsed
 * into the slot list, the net type and m_strResult. The later "show logging" step reuses that
 * state, so it relies on the slot command having run first.
 */
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 高端交换机设备(S78E/S86E/N18000/N18014) on the serial console: the slot, fan, CPU, ECC and
    /// fibre commands of the management-port client, sent with their waits, and the reload after
    /// "terminal no length" that ends the collection.
    /// </summary>
    public class ComNewHightSwitch : ComHightSwitch
    {
        private List<string> slotIDList = new List<string>();
        private string[] m_strResult = new string[0];
        private int NetType;

        public ComNewHightSwitch(ConnectObject conn) : base(conn)
        {
            ExcuteCmdCallback = ComNewHightSwitchCallbackHandler;
        }

        public void ComNewHightSwitchCallbackHandler(string cmd)
        {
            // Runs only for DevType.str_NewHigh; other device types get no extra commands here.
            if (conn.DevType != DevType.str_NewHigh)
            {
                return;
            }
            var cmds = new List<HightSwitchTime>();
            if (cmd == "terminal length 0")
            {
                cmds.Add(new HightSwitchTime("config terminal", 0));
                cmds.Add(new HightSwitchTime("no logging console", 0));
                cmds.Add(new HightSwitchTime("end", 0));
            }
            if (cmd == "show version slot")
            {
                m_strResult = GetResult(cmd);
                slotIDList = DutInfoHepler.GetSlotIDList(m_strResult);
                NetType = DutInfoHepler.GetNetType(m_strResult);
                cmds.AddRange(DutInfoHepler.comGetSlotCmdList(slotIDList, true));
                cmds.AddRange(DutInfoHepler.comGetFanCmdList());
                foreach (var cpuSlot in DutInfoHepler.GetCpuSlotIDList(m_strResult, NetType))
                {
                    cmds.Add(new HightSwitchTime("show cpu-protect " + cpuSlot, 0));
                }
            }
            if (cmd == "show logging")
            {
                cmds.Add(new HightSwitchTime(" run-system-shell", 0));
                // Slot commands that are not run-system-shell entries follow the shell entry added
                // just before.
                cmds.AddRange(DutInfoHepler.comGetSlotCmdList(slotIDList, false).FindAll(item => item.cmd.IndexOf("run-system-shell") < 0));
                cmds.AddRange(DutInfoHepler.comGetCBCmdList(slotIDList));
                DutInfoHepler.GetDataCmdList(m_strResult, NetType).ForEach(item => cmds.Add(new HightSwitchTime(item, 0)));
                var eccErrorCmdList = DutInfoHepler.comGetEccErrorCmdList(m_strResult);
                // ECC commands, behind their own shell entry, are added only when the list holds
                // more than one item; a single item adds nothing.
                if (eccErrorCmdList.Count > 1)
                {
                    cmds.Add(new HightSwitchTime("run-system-shell", 0));
                    cmds.AddRange(eccErrorCmdList);
                }
                // Combines the result held for "show interfaces status" with the version output.
                cmds.AddRange(DutInfoHepler.getMediumTypeCmdList(GetResult("show interfaces status"), m_strResult));
            }
            if (cmd == "terminal no length")
            {
                cmds.Add(new HightSwitchTime("reload", 1, "y\r"));
            }
            // Called for every command, with an empty list when no case matched.
            SendSpecailResponse(cmds);
        }
    }
}
