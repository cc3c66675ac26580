/*
 * Runs a telnet collection session for one device type by reacting to specific command strings and
 * queuing follow-up commands built from helper lists. Command output is read back from the
 * session's save file by taking the lines from the command echo up to the next prompt line. The
 * "show version slot" branch stores slot IDs, network type and raw output that the "show logging"
 * branch reuses, so that order matters. Collection counts as finished once the save file holds
 * both "terminal no length" and "reload".
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZenveLin.NetDetect.Core
{
    public class MgmtNewHightSwitch : TelnetClient
    {
        /// <summary>
        /// Marker entry in a command list: sendCmd sends a control key combination for it instead
        /// of text.
        /// </summary>
        private string m_cmdEndStr = "keyboardExit";
        /// <summary>
        /// 端口列表
        /// </summary>
        private List<string> slotIDList;

        /// <summary>
        /// 网络类型
        /// </summary>
        private int NetType;

        private List<string> CpuSlotIDList;
        private List<string> DataCmdList;
        private List<string> CBCmdList;
        private string[] m_strResult;
        private List<string> slotCmdList;

        public MgmtNewHightSwitch(ConnectObject conn)
            : base(conn)
        {
            // Routes command notifications to the handler below.
            ExcuteCmdCallback = MgmtNewHightSwitchCallbackHandler;
        }
        /// <summary>
        /// 管理型高端交换机回调函数
        /// </summary>
        /// <param name="cmd"></param>
        public void MgmtNewHightSwitchCallbackHandler(string cmd)
        {
            // Every other device type label is ignored.
            if (conn.DevType != "高端交换机(S78E/S86E/N18000/N18014)")
            {
                return;
            }

            if (cmd == "terminal length 0")
            {
                // Turns off console logging in config mode, then leaves config mode with end.
                var cmds = new List<string>();
                cmds.Add("config terminal");
                cmds.Add("no logging console");
                cmds.Add("end");
                sendCmd(cmds);
            }
            if (cmd == "show version slot")
            {
                // These fields are read again in the "show logging" branch, which relies on this
                // branch having run first.
                m_strResult = GetResult(cmd);
                slotIDList = DutInfoHepler.GetSlotIDList(m_strResult);
                NetType = DutInfoHepler.GetNetType(m_strResult);
                //获得主备槽位信息
                CpuSlotIDList = DutInfoHepler.GetCpuSlotIDList(m_strResult, NetType);

                var fancmds = new List<string>();
                fancmds = DutInfoHepler.mgmtGetFanCmdList();

                var list = new List<string>();
                slotCmdList = DutInfoHepler.mgmtGetSlotCmdList(slotIDList, true);
                foreach(var val in slotCmdList)
                {
                    list.Add(val);
                }
                foreach(var val in fancmds)
                {
                    list.Add(val);
                }
                // One cpu-protect command is added per CPU slot ID.
                foreach(var val in CpuSlotIDList)
                {
                    list.Add("show cpu-protect " + val);
                }
                sendCmd(list);
            }

            if (cmd == "show logging")
            {
                var cmds = new List<string>();
                cmds.Add(" run-system-shell");
                slotCmdList = DutInfoHepler.mgmtGetSlotCmdList(slotIDList, false);
                foreach (var val in slotCmdList)
                {
                    // Entries containing run-system-shell are dropped because one shell command
                    // was already queued first.
                    if (val.IndexOf("run-system-shell") < 0)
                    {
                        cmds.Add(val);
                    }
                }
                var eccErrorCmdList = DutInfoHepler.mgmtGetEccErrorCmdList(m_strResult);
                CBCmdList = DutInfoHepler.mgmtGetCBCmdList(slotIDList);

                foreach (var val in CBCmdList)
                {
                    cmds.Add(val);
                }
                DataCmdList = DutInfoHepler.GetDataCmdList(m_strResult, NetType);
                foreach (var val in DataCmdList)
                {
                    cmds.Add(val);
                }
                // Only runs when there is more than one entry: a list with a single entry adds
                // nothing.
                if (eccErrorCmdList.Count > 1)
                {
                    cmds.Add("run-system-shell");
                    foreach (var val in eccErrorCmdList)
                    {
                        cmds.Add(val);
                    }
                }
                // Interface status output is taken from the save file and combined with the slot
                // output to build medium-type commands.
                string[] strIntf = GetResult("show interfaces status");

                var mediumTypeCmdList = new List<string>();
                mediumTypeCmdList = DutInfoHepler.mgmtMediumTypeCmdList(strIntf,m_strResult);
                foreach(var val in mediumTypeCmdList)
                {
                    cmds.Add(val);
                }
                sendCmd(cmds);
            }
            if (cmd == "terminal no length")
            {
                // Sends reload and confirms it with Y; IsEndCollection looks for "reload" in the
                // save file.
                SendResponse("reload", "#", 0);
                SendResponse("Y", "#", 0);
            }
        }


        /// <summary>
        /// Sends each command and waits for the "#" prompt before the next one; debug-ssa and
        /// session commands get a fixed 2-second pause instead.
        /// </summary>
        protected void sendCmd(List<string> cmds)
        {
            foreach (string s in cmds)
            {
                if (s == m_cmdEndStr)
                {
                    ThreadHelper.Sleep(2000);

                    SendControlCombinationKey();
                }
                else
                {
                    SendResponse(s, "#", 0);
                
                    if (s.IndexOf("debug-ssa") >= 0 || s.IndexOf("session device") >= 0 || s.IndexOf("session slot") >= 0)
                    {
                        ThreadHelper.Sleep(2000);
                    }
                    else
                    {
                        WaitForString("#", 0);
                    }
                }
            }
        }
        public override bool IsEndCollection()
        {
            // Any exception while reading the file counts as not finished.
            try
            {
                if (!FileHelper.IsCanVisitFile(conn.SaveFileName))
                {
                    return false;
                }
                string readString = FileHelper.ReadFileString(conn.SaveFileName);
                if (readString.IndexOf("terminal no length") >= 0 && readString.IndexOf("reload") >= 0)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        protected String[] GetResult(string cmd)
        {
            // Polls about once a second for up to roughly 20 seconds for the file to become
            // accessible, then reads it even if the wait timed out.
            ThreadHelper.Sleep(1000);
            DateTime endTime = DateTime.Now.AddSeconds(20);
            while (!FileHelper.IsCanVisitFile(conn.SaveFileName))
            {
                ThreadHelper.Sleep(1000);
                if (endTime < DateTime.Now)
                {
                    break;
                }
            }

            string[] lines = FileHelper.ReadFile(conn.SaveFileName);
            if (lines == null || lines.Length <= 0)
            {
                // An empty or unreadable file yields a one-element array holding an empty string.
                return new string[] { "" };
            }

            bool isRead = false;
            List<string> list = new List<string>();
            // Collecting starts at the first line containing cmd and stops before the next line
            // containing "#". The starting line is kept even if it holds "#", because the stop
            // check runs before the match. For example, "SW#show version slot", "Slot 1 ...",
            // "SW#" gives the first two lines. If cmd is never found, the result is an empty
            // array.
            for (int i = 0; i < lines.Length; i++)
            {
                if (isRead && lines[i].IndexOf("#") >= 0)
                {
                    break;
                }

                if (lines[i].IndexOf(cmd) >= 0)
                {
                    isRead = true;
                }
                if (isRead)
                {
                    list.Add(lines[i]);
                }
            }

            return list.ToArray();
        }
    }
}
