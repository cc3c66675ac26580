/*
 * Turns the rows of "show version slot" and related outputs into slot IDs of the form
 * "<device>/<slot>/<card>", a network type and CPU slot names. It then turns those into ordered
 * shell command lists for counters, fabric state, ECC views, data-partition usage, fan levels and
 * fiber ports. GetSlotIDList feeds the slot and backplane builders, which split each ID on "/" and
 * ask getChipCount how many chips to walk. GetNetType's result picks the address form in
 * GetCpuSlotIDList and GetDataCmdList. Everything is static and keeps no state apart from
 * m_cmdEndStr, so the builders can run in any order once the input rows exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Parses "show version slot" rows split on double spaces, so text with single spaces stays in
    /// one field. It then builds command lists. The get* and mgmt* lists are plain strings with
    /// m_cmdEndStr sentinels; the com* lists hold HightSwitchTime entries.
    /// </summary>
    public static class DutInfoHepler
    {
        /// <summary>
        /// Any unlisted card defaults to 1. Matching is by substring and later checks overwrite
        /// earlier ones, so a type matching two groups gets the later count. Example:
        /// "M18000-24QXS-CB" gives 4, "M18000-40GX16GT-CF" gives 1.
        /// </summary>
        public static int getChipCount(string cardType)
        {
            int chipCount = 1;
            if (cardType.IndexOf("M18000-40XS-CB") >= 0 || cardType.IndexOf("M18000-10QXS-CB") >= 0
                || cardType.IndexOf("M18000-44SFP4XS-CB") >= 0 || cardType.IndexOf("M18014-FE-C II") >= 0
                || cardType.IndexOf("M18000-24QXS-DB") >= 0 || cardType.IndexOf("M18010-FE-D III") >= 0)
            {
                chipCount = 2;
            }
            if (cardType.IndexOf("M18010-FE-C III") >= 0 || cardType.IndexOf("M18014-FE-D III") >= 0)
            {
                chipCount = 3;
            }
            if (cardType.IndexOf("M18000-24QXS-CB") >= 0)
            {
                chipCount = 4;
            }

            return chipCount;
        }

        //获取网络类型
        public static int GetNetType(string[] strResult)
        {
            // Returns 1 as soon as any row has at least six double-space fields and "2" as its
            // trimmed first field. Otherwise it returns 0, also for an empty array. The switch
            // class passes the value on to GetCpuSlotIDList and GetDataCmdList, where 1 selects
            // the form that names the device as well as the slot.
            foreach (string str in strResult)
            {
                string[] temps = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (temps.Length >= 6 && temps[0].Trim() == "2")
                {
                    return 1;
                }
            }
            return 0;
        }
        //获取命令列表
        public static List<string> getSlotCmdList(List<string> slotIDList, bool isCollect)
        {
            List<string> cmds = new List<string>();
            // An empty slot list yields an empty list, with neither the shell preamble nor the
            // closing "exit".
            if (slotIDList.Count <= 0)
            {
                return cmds;
            }
            // Preamble: open the shell, send debug-mpsp, and run "show c" on chip 1 and then chip
            // 0, which leaves chip 0 selected. The sentinel then closes this block before any slot
            // is visited.
            cmds.Add("run-system-shell");
            // The trailing space and newline are part of the string and are sent as given.
            cmds.Add("debug-mpsp \n");
            cmds.Add("show c");
            cmds.Add("1:");
            cmds.Add("show c");
            cmds.Add("0:");
            cmds.Add(m_cmdEndStr);
            foreach (string slotID in slotIDList)
            {
                //slotID的格式为:0/1/M18000-40GX16GT-CF
                string[] tmp = slotID.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                // Each ID needs at least three non-empty parts, so "0/1" alone throws
                // IndexOutOfRangeException on tmp[2]. Example: "1/3/M18000-40XS-CB" gives chip
                // count 2.
                int chipCount = getChipCount(tmp[2].Trim());

                // One space follows debug-ssa for first part "1", two for "2". Any other first
                // part gets no debug-ssa line.
                if (tmp[0].Trim() == "1")
                {
                    cmds.Add("debug-ssa " + tmp[1].Trim());
                }
                if (tmp[0].Trim() == "2")
                {
                    cmds.Add("debug-ssa  " + tmp[1].Trim());
                }
                // Chip 0 is current by default. Later chips are selected with "i:", and chip 0 is
                // reselected after the loop. Example for 3 chips: show c hg, 1:, show c hg, 2:,
                // show c hg, 0:.
                for (int i = 0; i < chipCount; i++)
                {
                    if (i != 0)
                    {
                        cmds.Add(i + ":");
                    }
                    cmds.Add("show c hg");
                    if (isCollect)
                    {
                        // With isCollect, each chip also gets the dump command right after its
                        // counters.
                        cmds.Add("dump all l2_entry 0 1");
                    }
                }
                if (chipCount != 1)
                {
                    cmds.Add("0:");
                }
                // Every slot ends with the sentinel. Example with isCollect false and
                // "1/3/M18000-40XS-CB": debug-ssa 3, show c hg, 1:, show c hg, 0:, sentinel.
                cmds.Add(m_cmdEndStr);
            }
            // Leaves the shell opened by the preamble. The list is 7 preamble entries, then the
            // slot blocks, then this exit.
            cmds.Add("exit");
            return cmds;
        }
        //获取命令列表
        public static List<HightSwitchTime> comGetSlotCmdList(List<string> slotIDList, bool isCollect)
        {
            // Same shape as getSlotCmdList, but each entry is a HightSwitchTime that carries a
            // number and a second string besides the command text.
            List<HightSwitchTime> cmds = new List<HightSwitchTime>();
            List<HightSwitchTime> offLineCmds = new List<HightSwitchTime>();
            if (slotIDList.Count <= 0)
            {
                // Empty input returns an empty list, as in getSlotCmdList.
                return cmds;
            }
            cmds.Add(new HightSwitchTime("run-system-shell", 0, ""));
            // An entry with empty text and 2 as its second argument sits between the shell and
            // debug-mpsp entries. The string lists have no such entry and end debug-mpsp with a
            // newline instead.
            cmds.Add(new HightSwitchTime("", 2, ""));
            cmds.Add(new HightSwitchTime("debug-mpsp", 2, ""));
            cmds.Add(new HightSwitchTime("show c", 0, ""));
            cmds.Add(new HightSwitchTime("1:", 2, ""));
            cmds.Add(new HightSwitchTime("show c", 0, ""));
            // "\x1D" as third argument on this entry, followed by an "e" entry, closes the
            // preamble where the string lists place the sentinel.
            cmds.Add(new HightSwitchTime("0:", 0, "\x1D"));
            cmds.Add(new HightSwitchTime("e", 0, ""));
            // Any slot of device 2 ("2/<slot>/<card>") adds its debug step.
            if (slotIDList.Exists(slotID => slotID.StartsWith("2/")))
            {
                // Runs once, with slot 31, however many device-2 slots there are, and before any
                // per-slot lines.
                cmds.Add(new HightSwitchTime("debug-ssa 31", 2, ""));
                cmds.Add(new HightSwitchTime("show c", 0, "\x1D"));
                cmds.Add(new HightSwitchTime("e", 0, ""));

            }
            foreach (string slotID in slotIDList)
            {
                //slotID的格式为:0/1/M18000-40GX16GT-CF
                string[] tmp = slotID.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                // Rebuilt per slot because the card type decides whether TCAM lines are added.
                offLineCmds = getOffLineCmdList(tmp[2].Trim());
                // Example: "2/4/M18010-FE-C III" gives 3 chips and "debug-ssa  4" below.
                int chipCount = getChipCount(tmp[2].Trim());

                if (tmp[0].Trim() == "1")
                {
                    cmds.Add(new HightSwitchTime("debug-ssa " + tmp[1].Trim(), 2, ""));
                }
                if (tmp[0].Trim() == "2")
                {
                    cmds.Add(new HightSwitchTime("debug-ssa  " + tmp[1].Trim(), 2, ""));
                }
                // Unlike getSlotCmdList, nothing reselects chip 0 after the last chip; the close
                // pair below follows it directly.
                for (int i = 0; i < chipCount; i++)
                {
                    if (i != 0)
                    {
                        cmds.Add(new HightSwitchTime(i + ":", 0, ""));
                    }
                    cmds.Add(new HightSwitchTime("show c hg", 0, ""));
                    if (isCollect)
                    {
                        cmds.Add(new HightSwitchTime("dump all l2_entry 0 1", 0, ""));
                        cmds.Add(new HightSwitchTime("ps", 0, ""));
                        // The same offline objects are added once per chip. A multi-chip card
                        // therefore puts repeated references into the list, and the whole offline
                        // sequence runs once per chip.
                        foreach (HightSwitchTime h in offLineCmds)
                        {
                            cmds.Add(h);
                        }
                    }
                    // getOffLineCmdList never returns an empty list, so this close follows every
                    // slot's last chip.
                    if (i == chipCount - 1 && offLineCmds.Count > 0)
                    {
                        cmds.Add(new HightSwitchTime("", 0, "\x1D"));
                        cmds.Add(new HightSwitchTime("e", 0, ""));
                    }

                }

            }
            // A single exit ends the list, after the last slot's close pair.
            cmds.Add(new HightSwitchTime("exit", 0, ""));
            return cmds;
        }
        /// <summary>
        /// String form of comGetSlotCmdList, with the sentinel where that one closes a slot.
        /// Example with isCollect set and a 2-chip card without "-EF": debug-ssa, then 19 lines for
        /// chip 0 (show c hg, dump, ps, 16 offline), then "1:" plus 19 for chip 1, then the
        /// sentinel, for 41 entries.
        /// </summary>
        public static List<string> mgmtGetSlotCmdList(List<string> slotIDList, bool isCollect)
        {
            List<string> cmds = new List<string>();
            // Reassigned per slot from mgmtOffLineCmdList before it is read.
            List<string> offLineCmds = new List<string>();
            if (slotIDList.Count <= 0)
            {
                return cmds;
            }
            cmds.Add("run-system-shell");
            cmds.Add("debug-mpsp \n");
            cmds.Add("show c");
            cmds.Add("1:");
            cmds.Add("show c");
            cmds.Add("0:");
            cmds.Add(m_cmdEndStr);
            // Any slot of device 2 ("2/<slot>/<card>") adds its debug step.
            if (slotIDList.Exists(slotID => slotID.StartsWith("2/")))
            {
                // Uses slot 31 once, before any per-slot lines, and closes with the sentinel.
                cmds.Add("debug-ssa 31");
                cmds.Add("show c");
                cmds.Add(m_cmdEndStr);

            }
            foreach (string slotID in slotIDList)
            {
                //slotID的格式为:0/1/M18000-40GX16GT-CF
                string[] tmp = slotID.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                // Rebuilt per slot because the card type decides whether the four TCAM lines are
                // included.
                offLineCmds = mgmtOffLineCmdList(tmp[2].Trim());
                int chipCount = getChipCount(tmp[2].Trim());

                if (tmp[0].Trim() == "1")
                {
                    cmds.Add("debug-ssa " + tmp[1].Trim());
                }
                if (tmp[0].Trim() == "2")
                {
                    cmds.Add("debug-ssa  " + tmp[1].Trim());
                }
                for (int i = 0; i < chipCount; i++)
                {
                    if (i != 0)
                    {
                        cmds.Add(i + ":");
                    }
                    cmds.Add("show c hg");
                    if (isCollect)
                    {
                        // With isCollect, each chip gets dump, ps and the full offline sequence,
                        // so an n-chip card runs that sequence n times.
                        cmds.Add("dump all l2_entry 0 1");
                        cmds.Add("ps");
                        foreach (string h in offLineCmds)
                        {
                            cmds.Add(h);
                        }
                    }
                    // mgmtOffLineCmdList is never empty, so every slot ends with the sentinel,
                    // also when isCollect is false.
                    if (i == chipCount - 1 && offLineCmds.Count > 0)
                    {
                        cmds.Add(m_cmdEndStr);
                    }
                }
            }
            cmds.Add("exit");
            return cmds;
        }

        //获取命令列表
        public static List<string> mgmtGetFanCmdList()
        {
            // A fixed 11-command list. In configuration mode it sets speed level 2 and runs show
            // fa, then level 3 and show fa, then fan mode normal. After end it lists config.text,
            // copies it to usb0 with "y" as the next line, and lists the copy.
            return new List<string>()
            {
                "conf t",
                "fan mode defined speed-level 2",
                "show fa",
                "fan mode defined speed-level 3",
                "show fa",
                "fan mode normal",
                "end",
                "dir config.text",
                "copy flash:/config.text usb0:/config.text",
                "y",
                "dir usb0:/config.text"                
            };
        }
        //获取命令列表
        public static List<HightSwitchTime> comGetFanCmdList()
        {
            // Same 11 commands in the same order as mgmtGetFanCmdList. The five lines after "conf
            // t" carry 2 as second argument; all others carry 0.
            return new List<HightSwitchTime>()
            {
                new HightSwitchTime("conf t", 0, ""),
                new HightSwitchTime("fan mode defined speed-level 2", 2, ""),
                new HightSwitchTime("show fa", 2, ""),
                new HightSwitchTime("fan mode defined speed-level 3", 2, ""),
                new HightSwitchTime("show fa", 2, ""),
                new HightSwitchTime("fan mode normal", 2, ""),
                new HightSwitchTime("end", 0, ""),
                new HightSwitchTime("dir config.text", 0, ""),
                new HightSwitchTime("copy flash:/config.text usb0:/config.text", 0, ""),
                new HightSwitchTime("y", 0, ""),
                new HightSwitchTime("dir usb0:/config.text", 0, "")
            };
        }
        //获取端口列表/0/39/M18000-40GX16GT-CF
        public static List<string> GetSlotIDList(string[] strResult)
        {
            // Accepts two row shapes, each needing at least six double-space fields and "ok" as
            // the sixth. Fabric rows, where field 1 contains "FE", map FE1..FE4 to slots 22..25.
            // Other rows qualify only if field 1 contains neither "M" nor "FE", so no row matches
            // both branches.
            List<string> slotIDList = new List<string>();
            for (int i = 0; i < strResult.Length; i++)
            {
                //1 FE1 FE-C ii 00030062 ok  FE-1 ok
                string[] temps = strResult[i].Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (temps.Length >= 6 && temps[1].IndexOf("FE") >= 0 && temps[5].Trim() == "ok")
                {
                    // Example: fields "1", "FE2", "a", "b", "M18014-FE-C II", "ok" pass the FE2
                    // check and give "1/23/M18014-FE-C II". Field 1 is only tested with
                    // "contains", so a value holding two of FE1..FE4 adds two IDs.
                    if (temps[1].IndexOf("FE1") >= 0)
                    {
                        slotIDList.Add(temps[0].Trim() + "/22/" + temps[4].Trim());
                    }
                    if (temps[1].IndexOf("FE2") >= 0)
                    {
                        slotIDList.Add(temps[0].Trim() + "/23/" + temps[4].Trim());
                    }
                    if (temps[1].IndexOf("FE3") >= 0)
                    {
                        slotIDList.Add(temps[0].Trim() + "/24/" + temps[4].Trim());
                    }
                    if (temps[1].IndexOf("FE4") >= 0)
                    {
                        slotIDList.Add(temps[0].Trim() + "/25/" + temps[4].Trim());
                    }
                }

                //0      1   1        M18000-40GX16GT-CF 00030101   normal  0002     ok        
                if (temps.Length >= 6 && temps[1].IndexOf("M") < 0 && temps[1].IndexOf("FE") < 0 && temps[5].Trim() == "ok")
                {
                    // Fields are joined as split, without Trim, so any single spaces around them
                    // stay in the ID.
                    slotIDList.Add(temps[0] + "/" + temps[1] + "/" + temps[4]);
                }
            }
            // Rows that match neither shape are skipped, and an empty array gives an empty list.
            return slotIDList;
        }
        //获取ecc错误命令列表,5GXS-1 ok
        public static List<string> getEccErrorCmdList(string[] strResult)
        {
            // Each row with at least six fields and "ok" as the sixth, and a first field of "1" or
            // "2", yields an lc line with the slot from ChangeNum, then debug-ssa, then the
            // sentinel. Example: fields "1", "FE3", ..., "ok" give "lc 24 \r". Device 2 uses two
            // spaces after lc.
            List<string> viewsAndCmds = new List<string>();
            foreach (string str in strResult)
            {
                string[] temps = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (temps.Length >= 6 && temps[5].Trim() == "ok")
                {
                    // The first field is compared after Trim here, but as split in the "2" branch
                    // below.
                    if (temps[0].Trim() == "1")
                    {
                        viewsAndCmds.Add("lc " + ChangeNum(temps[1].Trim()) + " \r");
                        viewsAndCmds.Add("debug-ssa");
                        viewsAndCmds.Add(m_cmdEndStr);
                    }
                    if (temps[0] == "2")
                    {
                        viewsAndCmds.Add("lc  " + ChangeNum(temps[1].Trim()) + " \r");
                        viewsAndCmds.Add("debug-ssa");
                        viewsAndCmds.Add(m_cmdEndStr);
                    }
                }
            }
            // The trailing exit is always present, so input with no qualifying row gives just one
            // entry.
            viewsAndCmds.Add("exit");
            return viewsAndCmds;
        }
        //获取ecc错误命令列表,5GXS-1 ok
        public static List<HightSwitchTime> comGetEccErrorCmdList(string[] strResult)
        {
            List<HightSwitchTime> viewsAndCmds = new List<HightSwitchTime>();
            foreach (string str in strResult)
            {
                string[] temps = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (temps.Length >= 6 && temps[5].Trim() == "ok")
                {
                    // Unlike getEccErrorCmdList, both first-field checks compare the untrimmed
                    // field.
                    if (temps[0] == "1")
                    {
                        // Each unit gets three entries: lc with 1 and "\r" as extra arguments,
                        // then debug-ssa with 2 and "\x1D", then "e". This is the same close pair
                        // the com slot lists use in place of the sentinel.
                        viewsAndCmds.Add(new HightSwitchTime("lc " + ChangeNum(temps[1].Trim()), 1, "\r"));
                        viewsAndCmds.Add(new HightSwitchTime("debug-ssa", 2, "\x1D"));
                        viewsAndCmds.Add(new HightSwitchTime("e", 0, ""));
                    }
                    if (temps[0] == "2")
                    {
                        viewsAndCmds.Add(new HightSwitchTime("lc  " + ChangeNum(temps[1].Trim()), 1, "\r"));
                        viewsAndCmds.Add(new HightSwitchTime("debug-ssa", 2, "\x1D"));
                        viewsAndCmds.Add(new HightSwitchTime("e", 0, ""));
                    }
                }
            }
            viewsAndCmds.Add(new HightSwitchTime("exit", 0, "")); ;
            return viewsAndCmds;
        }
        //获取ecc错误命令列表,5GXS-1 ok
        public static List<string> mgmtGetEccErrorCmdList(string[] strResult)
        {
            // Same output as getEccErrorCmdList, except that the "1" check also uses the untrimmed
            // first field.
            List<string> viewsAndCmds = new List<string>();
            foreach (string str in strResult)
            {
                string[] temps = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (temps.Length >= 6 && temps[5].Trim() == "ok")
                {
                    if (temps[0] == "1")
                    {
                        viewsAndCmds.Add("lc " + ChangeNum(temps[1].Trim()) + " \r");
                        viewsAndCmds.Add("debug-ssa");
                        viewsAndCmds.Add(m_cmdEndStr);
                    }
                    if (temps[0] == "2")
                    {
                        viewsAndCmds.Add("lc  " + ChangeNum(temps[1].Trim()) + " \r");
                        viewsAndCmds.Add("debug-ssa");
                        viewsAndCmds.Add(m_cmdEndStr);
                    }
                }
            }
            viewsAndCmds.Add("exit");
            return viewsAndCmds;
        }
        /// <summary>
        /// Maps FE1..FE4 to 22..25, the numbers GetSlotIDList also uses. Anything else goes to
        /// Int32.Parse, which throws FormatException on non-numeric text and ends the whole list
        /// build.
        /// </summary>
        private static int ChangeNum(string FEstr)
        {
            if (FEstr == "FE1")
            {
                return 22;
            }
            else if (FEstr == "FE2")
            {
                return 23;
            }
            else if (FEstr == "FE3")
            {
                return 24;
            }
            else if (FEstr == "FE4")
            {
                return 25;
            }
            return Int32.Parse(FEstr);
        }
        /// <summary>
        /// True when the fifth field, the card column, contains "-ED" or "-EF". Rows with fewer
        /// than five fields give false.
        /// </summary>
        public static bool isEDEF(string str)
        {
            string[] temps = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
            if (temps.Length >= 5)
            {
                if (temps[4].IndexOf("-ED") >= 0 || temps[4].IndexOf("-EF") >= 0)
                {
                    return true;
                }
            }
            return false;
        }
        //取得主备CPU列表
        public static List<string> GetCpuSlotIDList(string[] strResult, int NetType)
        {
            // Takes every row with at least six fields and "ok" as the sixth, with no check on
            // slot or card. Example: fields "2", "5", ..., "ok" give "device 2 slot 5" with
            // NetType 1 and "slot 5" otherwise. The switch class prefixes each entry with "show
            // cpu-protect ".
            List<string> CpuSlotIDList = new List<string>();
            foreach (string str in strResult)
            {
                string[] temps = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (temps.Length >= 6 && temps[5].Trim() == "ok")
                {
                    if (NetType == 1)
                    {
                        CpuSlotIDList.Add("device " + temps[0].Trim() + " slot " + temps[1].Trim());
                    }
                    else
                    {
                        CpuSlotIDList.Add("slot " + temps[1].Trim());
                    }
                }
            }
            return CpuSlotIDList;
        }
        //取得背板命令
        public static List<string> GetCBCmdList(List<string> slotIDList)
        {
            // There is no empty check, so an empty slot list gives just "run-system-shell" and
            // "exit". Only IDs whose card part contains "-CB" produce lines; all others are
            // skipped.
            List<string> cmds = new List<string>();
            cmds.Add("run-system-shell");
            foreach (string slotID in slotIDList)
            {
                //slotID的格式为:0/1/M18000-40GX16GT-CF
                string[] tmp = slotID.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                if (tmp[2].IndexOf("-CB") >= 0)
                {
                    int chipCount = getChipCount(tmp[2].Trim());
                    if (tmp[0].Trim() == "1")
                    {
                        cmds.Add("debug-ssa " + tmp[1].Trim());
                    }
                    if (tmp[0].Trim() == "2")
                    {
                        cmds.Add("debug-ssa  " + tmp[1].Trim());
                    }
                    for (int i = 0; i < chipCount; i++)
                    {
                        if (i != 0)
                        {
                            cmds.Add(i + ":");
                        }
                        cmds.Add("show c fabric");
                        // Each chip runs "show c fabric" twice in a row.
                        cmds.Add("show c fabric");
                    }
                    // A single-chip card never left chip 0, so "0:" is needed only after other
                    // chips were selected.
                    if (chipCount != 1)
                    {
                        cmds.Add("0:");
                    }
                    // Example, "1/3/M18000-24QXS-CB": 4 chips give debug-ssa 3 and two shows, then
                    // "1:", "2:" and "3:" each with two shows, then "0:" and the sentinel, for 14
                    // entries.
                    cmds.Add(m_cmdEndStr);
                }
            }
            cmds.Add("exit");
            return cmds;
        }
        //取得背板命令
        public static List<HightSwitchTime> comGetCBCmdList(List<string> slotIDList)
        {
            List<HightSwitchTime> cmds = new List<HightSwitchTime>();
            cmds.Add(new HightSwitchTime("run-system-shell", 0, ""));
            foreach (string slotID in slotIDList)
            {
                //slotID的格式为:0/1/M18000-40GX16GT-CF
                string[] tmp = slotID.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                if (tmp[2].IndexOf("-CB") >= 0)
                {
                    int chipCount = getChipCount(tmp[2].Trim());
                    if (tmp[0].Trim() == "1")
                    {
                        // The slot part is used without Trim here, unlike in GetCBCmdList.
                        cmds.Add(new HightSwitchTime("debug-ssa " + tmp[1], 2, ""));
                    }
                    if (tmp[0].Trim() == "2")
                    {
                        cmds.Add(new HightSwitchTime("debug-ssa  " + tmp[1], 2, ""));
                    }
                    for (int i = 0; i < chipCount; i++)
                    {
                        if (i != 0)
                        {
                            cmds.Add(new HightSwitchTime(i + ":", 0, ""));
                        }
                        cmds.Add(new HightSwitchTime("show c fabric", 0, ""));
                        cmds.Add(new HightSwitchTime("show c fabric", 0, ""));
                    }
                    // Chip 0 is reselected even for single-chip cards, and this entry carries the
                    // "\x1D" close that the "e" entry completes.
                    cmds.Add(new HightSwitchTime("0:", 0, "\x1D"));
                    cmds.Add(new HightSwitchTime("e", 0, ""));
                }
            }
            cmds.Add(new HightSwitchTime("exit", 0, ""));
            return cmds;
        }
        //取得背板命令
        public static List<string> mgmtGetCBCmdList(List<string> slotIDList)
        {
            List<string> cmds = new List<string>();
            cmds.Add("run-system-shell");
            foreach (string slotID in slotIDList)
            {
                //slotID的格式为:0/1/M18000-40GX16GT-CF
                string[] tmp = slotID.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                if (tmp[2].IndexOf("-CB") >= 0)
                {
                    int chipCount = getChipCount(tmp[2].Trim());
                    if (tmp[0].Trim() == "1")
                    {
                        cmds.Add("debug-ssa " + tmp[1]);
                    }
                    if (tmp[0].Trim() == "2")
                    {
                        cmds.Add("debug-ssa  " + tmp[1]);
                    }
                    for (int i = 0; i < chipCount; i++)
                    {
                        if (i != 0)
                        {
                            cmds.Add(i + ":");
                        }
                        cmds.Add("show c fabric");
                        cmds.Add("show c fabric");
                    }
                    // Unlike GetCBCmdList, "0:" is added for every card, single-chip ones
                    // included, before the sentinel.
                    cmds.Add("0:");
                    cmds.Add(m_cmdEndStr);
                }
            }
            cmds.Add("exit");
            return cmds;
        }
        //判断是否可以收集
        public static bool JudgeIsCanCollect(string[] verList)
        {
            // Returns false once any line holds both texts. Otherwise it returns true, also for an
            // empty array.
            for (int i = 0; i < verList.Length; i++)
            {
                if (verList[i].IndexOf("System software version") >= 0 && verList[i].IndexOf("11.0(2)B1") >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        //取得data分区命令
        public static List<string> GetDataCmdList(string[] strResult, int NetType)
        {
            // The first three commands check the data partition from the current prompt. Each row
            // ending in "backup" or "candidate" then adds a six-command block that opens a session
            // to that unit, sends en and repeats the same check.
            List<string> cmds = new List<string>();
            cmds.Add("run-system-shell");
            cmds.Add("df -h | grep data");
            cmds.Add("exit");

            if (NetType == 1)
            {
                for (int i = 0; i < strResult.Length; i++)
                {
                    // Trim makes trailing spaces on the row harmless.
                    if (strResult[i].Trim().EndsWith("backup") || strResult[i].Trim().EndsWith("candidate"))
                    {
                        //show version slot  2 ok  cmp ok s7800_11_0_5t4s.pck than 
                        string[] tmps = strResult[i].Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                        // NetType 1 addresses a unit by device and slot; any other value addresses
                        // it by slot alone.
                        cmds.Add("session device " + tmps[0] + " slot " + tmps[1]);
                        // The device-and-slot form uses fields 0 and 1 as split, without Trim.
                        cmds.Add("en");
                        cmds.Add("run-system-shell");
                        cmds.Add("df -h | grep data");
                        cmds.Add("exit");
                        // These two exits close the shell and then the session opened at the start
                        // of this block.
                        cmds.Add("exit");
                    }
                }
            }
            else
            {
                for (int i = 0; i < strResult.Length; i++)
                {
                    if (strResult[i].Trim().EndsWith("backup") || strResult[i].Trim().EndsWith("candidate"))
                    {
                        string[] tmps = strResult[i].Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                        // Only field 1 is used here, and it is trimmed.
                        cmds.Add("session slot " + tmps[1].Trim());
                        cmds.Add("en");
                        cmds.Add("run-system-shell");
                        cmds.Add("df -h | grep data");
                        cmds.Add("exit");
                        cmds.Add("exit");
                    }
                }
            }

            return cmds;
        }

        //获取端口的命令
        public static string[] GetPortList(string[] strIntf, string[] strResult)
        {
            List<string> fibers = new List<string>();
            List<string> Intfs = new List<string>();

            // This local value is 2 when any row's first single-space token is "2", and 1
            // otherwise. It is not the 0/1 value that GetNetType returns.
            int netType = 1;
            foreach (string str in strResult)
            {
                string[] tmps = str.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (tmps.Length > 0 && tmps[0] == "2")
                {
                    netType = 2;
                    break;
                }
            }
            //show int status  1 1   M18000-44GX4XS-CI 00030161  ok
            foreach (string str in strResult)
            {
                string[] tmps = str.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                // A row counts when its fifth token holds "/" and its sixth contains "ok". Tokens
                // here are split on single spaces, unlike the rest of this class.
                if (tmps.Length >= 6 && tmps[4].IndexOf("/") >= 0 && tmps[5].IndexOf("ok") >= 0)
                {
                    if (netType == 2)
                    {
                        // Example: tokens "2", "3", "a", "b", "c/d", "ok" give prefix "2/3/" when
                        // netType is 2, and "3/" otherwise.
                        fibers.Add(tmps[0] + "/" + tmps[1] + "/");
                    }
                    else
                    {
                        fibers.Add(tmps[1] + "/");
                    }
                }
            }
            foreach (string str in strIntf)
            {
                string[] temp = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                // Matching is "contains", not "starts with", and runs once per prefix, so one line
                // can be added more than once.
                foreach (string fiber in fibers)
                {
                    //Ethernet0/0/0 80004000                      active             0100-5e00-0001 auto     auto  runauto  N/A      N/A      N/A  
                    if (temp.Length > 3 && str.IndexOf("Ethernet") >= 0 && temp[1].IndexOf(fiber) >= 0)
                    {
                        // Example: a line holding "Ethernet" whose first two double-space fields
                        // are "Ethernet" and "2/3/1" gives "Ethernet 2/3/1" for prefix "2/3/". The
                        // line needs at least four fields.
                        Intfs.Add(temp[0] + " " + temp[1]);
                    }
                }
            }
            return Intfs.ToArray();
        }
        //经典端口命令
        public static List<HightSwitchTime> getMediumTypeCmdList(string[] m_strIntf, string[] m_strResult)
        {
            // Ports from GetPortList each get "interface" and "medium-type fiber" inside one conf
            // t ... end block. With no ports, that block is left out.
            string[] Intfs = GetPortList(m_strIntf, m_strResult);

            List<HightSwitchTime> cmds = new List<HightSwitchTime>();
            if (Intfs.Length > 0)
            {
                // A single "conf t" covers all listed ports.
                cmds.Add(new HightSwitchTime("conf t", 0, ""));
                foreach (string intfname in Intfs)
                {
                    cmds.Add(new HightSwitchTime("interface " + intfname, 0, ""));
                    cmds.Add(new HightSwitchTime("medium-type fiber", 0, ""));
                }
                cmds.Add(new HightSwitchTime("end", 0, ""));
            }
            // The monitoring steps are added in every case: terminal monitor, turning on debug lsm
            // fiber-tran, show int tran, then turning that debug off, the last entry with 2 as
            // second argument.
            cmds.Add(new HightSwitchTime("terminal monitor", 0, ""));
            cmds.Add(new HightSwitchTime("debug lsm fiber-tran", 0, ""));
            cmds.Add(new HightSwitchTime("show int tran", 0, ""));
            cmds.Add(new HightSwitchTime("no debug lsm fiber-tran", 2, ""));
            return cmds;

        }
        /// <summary>
        /// Same list as getMediumTypeCmdList, as plain strings.
        /// </summary>
        public static List<string> mgmtMediumTypeCmdList(string[] m_strIntf, string[] m_strResult)
        {
            string[] Intfs = GetPortList(m_strIntf, m_strResult);

            List<string> cmds = new List<string>();
            if (Intfs.Length > 0)
            {
                cmds.Add("conf t");
                foreach (string intfname in Intfs)
                {
                    cmds.Add("interface " + intfname);
                    cmds.Add("medium-type fiber");
                }
                cmds.Add("end");
            }
            cmds.Add("terminal monitor");
            cmds.Add("debug lsm fiber-tran");
            cmds.Add("show int tran");
            cmds.Add("no debug lsm fiber-tran");
            return cmds;

        }
        /// <summary>
        /// The lists embed this value and MgmtNewHightSwitch compares against its own copy, so the
        /// two must stay equal.
        /// </summary>
        public static string m_cmdEndStr = "keyboardExit";
        /// <summary>
        /// Writes 0x55 and then 0xAA, reading back after each write. The two are bitwise
        /// complements, so every bit of that byte is set once and cleared once. Ports go into phy
        /// loopback, ps runs, and both return to lb=none; without those two lines they stay in
        /// loopback.
        /// </summary>
        private static List<HightSwitchTime> getOffLineCmdList(string cardType)
        {
            List<HightSwitchTime> cmds = new List<HightSwitchTime>();
            // Each call returns new objects: 16 entries, or 20 for "-EF" cards.
            cmds.Add(new HightSwitchTime("sh", 0, ""));
            cmds.Add(new HightSwitchTime("cd sbin", 0, ""));
            cmds.Add(new HightSwitchTime("insmod dram_hwtest.ko", 0, ""));
            cmds.Add(new HightSwitchTime("chmod 0777 /sbin/hw_test.bin", 0, ""));
            cmds.Add(new HightSwitchTime("hw_test.bin  reg_wr8 0x14000055 0x55", 0, ""));
            cmds.Add(new HightSwitchTime("hw_test.bin  reg_rd8 0x14000055", 0, ""));
            cmds.Add(new HightSwitchTime("hw_test.bin  reg_wr8 0x14000055 0xAA", 0, ""));
            cmds.Add(new HightSwitchTime("hw_test.bin  reg_rd8 0x14000055", 0, ""));
            // This exit pairs with the "sh" at the top; the closing "sh" and "exit" below form a
            // second such pair.
            cmds.Add(new HightSwitchTime("exit", 2, ""));
            // These two entries carry 3 as second argument, the only entries in this class with
            // that value.
            cmds.Add(new HightSwitchTime("port xe lb=phy", 3, ""));
            cmds.Add(new HightSwitchTime("port ge lb=phy", 3, ""));
            cmds.Add(new HightSwitchTime("ps", 0, ""));
            cmds.Add(new HightSwitchTime("port xe lb=none", 0, ""));
            cmds.Add(new HightSwitchTime("port ge lb=none", 0, ""));
            // Only "-EF" cards get the two TCAM writes and their dumps.
            if (cardType.IndexOf("-EF") >= 0)
            {
                // Writes d=0x1234 and d=0x5678 to indices 0 and 1, then dumps both indices back.
                cmds.Add(new HightSwitchTime("tcam write p=FWD_IP4 i=0 d=0x1234 m=0", 0, ""));
                cmds.Add(new HightSwitchTime("tcam write p=FWD_IP4 i=1 d=0x5678 m=0", 0, ""));
                cmds.Add(new HightSwitchTime("tcam dump p=FWD_IP4 i=0", 0, ""));
                cmds.Add(new HightSwitchTime("tcam dump p=FWD_IP4 i=1", 0, ""));
            }
            cmds.Add(new HightSwitchTime("sh", 0, ""));
            cmds.Add(new HightSwitchTime("exit", 2, ""));

            return cmds;
        }
        /// <summary>
        /// String form of getOffLineCmdList: 16 lines, or 20 for "-EF" cards.
        /// </summary>
        private static List<string> mgmtOffLineCmdList(string cardType)
        {
            List<string> cmds = new List<string>();
            cmds.Add("sh");
            cmds.Add("cd sbin");
            cmds.Add("insmod dram_hwtest.ko");
            cmds.Add("chmod 0777 /sbin/hw_test.bin");
            cmds.Add("hw_test.bin  reg_wr8 0x14000055 0x55");
            cmds.Add("hw_test.bin  reg_rd8 0x14000055");
            cmds.Add("hw_test.bin  reg_wr8 0x14000055 0xAA");
            cmds.Add("hw_test.bin  reg_rd8 0x14000055");
            cmds.Add("exit");
            cmds.Add("port xe lb=phy");
            cmds.Add("port ge lb=phy");
            cmds.Add("ps");
            cmds.Add("port xe lb=none");
            cmds.Add("port ge lb=none");
            if (cardType.IndexOf("-EF") >= 0)
            {
                cmds.Add("tcam write p=FWD_IP4 i=0 d=0x1234 m=0");
                cmds.Add("tcam write p=FWD_IP4 i=1 d=0x5678 m=0");
                cmds.Add("tcam dump p=FWD_IP4 i=0");
                cmds.Add("tcam dump p=FWD_IP4 i=1");
            }
            cmds.Add("sh");
            cmds.Add("exit");
            return cmds;
        }
    }
}
