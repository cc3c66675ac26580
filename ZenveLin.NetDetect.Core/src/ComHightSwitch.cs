/*
 * Adds a command hook for one device type to the serial console client. The constructor registers
 * HightSwitchCallbackHandler as ExcuteCmdCallback, and when the handler runs with a matching
 * command text it queues further command batches through SendSpecailResponse. Its decisions rest
 * on output already written to the capture file conn.SaveFileName, which GetResult reads back,
 * cutting out the block that follows a given command. The slot table from "show version slot"
 * feeds the parsers that pick the fiber ports, CPU slots, voltage commands and su IDs. suIDList,
 * kept between calls, links the "show interfaces status" pass to the later "show logging" pass.
 * IsEndCollection reports the collection finished once the file shows the reload step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
namespace ZenveLin.NetDetect.Core
{
    public class ComHightSwitch : ComClient
    {
        /// <summary>
        /// Stays null until a "show interfaces status" pass gets past the chassis model check.
        /// </summary>
        List<string> suIDList;
        public ComHightSwitch(ConnectObject conn)
            : base(conn)
        {
            this.ExcuteCmdCallback = new IExcuteCmdCallback(HightSwitchCallbackHandler);
        }
        /// <summary>
        /// Branches on the exact command text. Each matching branch builds a list of
        /// HightSwitchTime entries and hands it to SendSpecailResponse as one batch.
        /// </summary>
        public void HightSwitchCallbackHandler(string cmd)
        {
            // This is a local, so it starts false on every call. It is set only while scanning the
            // "show ver" output in the interface-status branch.
            bool bolIsSV650 = false;//是否是650系统
            // Any other device type string returns at once, so other device types get no extra
            // commands.
            if (conn.DevType != "高端交换机(S76/S78/S86/S12000)")
                return;
            if (cmd == "terminal length 0")
            {
                var spaecialCmds = new List<HightSwitchTime>();
                spaecialCmds.Add(new HightSwitchTime("config terminal", 0));
                spaecialCmds.Add(new HightSwitchTime("no logging console", 0));
                spaecialCmds.Add(new HightSwitchTime("end", 0));
                SendSpecailResponse(spaecialCmds);
            }
            if (cmd == "show interfaces status")
            {
                // Clears the shared list before GetSuIDList rebuilds it from the current slot
                // table.
                GetssID.SuIDList.Clear();
                // A "show ver" block containing "10.3(" turns on the M86 part of the model check
                // below.
                foreach (var item in this.GetResult("show ver"))
                {
                    if (item.IndexOf("10.3(") >= 0)
                        bolIsSV650 = true;
                }
                var slotResults = this.GetResult("show version slot");
                for (int iIndex = 0; iIndex < slotResults.Length; iIndex++)
                {
                    // A slot row that names M76 or M78, or M86 when the flag is set, ends the call
                    // with nothing queued and leaves suIDList unchanged.
                    if (slotResults[iIndex].IndexOf("M76") >= 0 || slotResults[iIndex].IndexOf("M78") >= 0
                        || (slotResults[iIndex].IndexOf("M86") >= 0 && bolIsSV650))
                        return;
                }
                //获取槽位号，获取CPU的槽位号
                suIDList = GetssID.GetSuIDList(slotResults);
                int NetType = GetNetType(slotResults);
                List<string> cpuSlots = GetCpuSlotIDList(slotResults, NetType);
                List<HightSwitchTime> spaecialCmds = new List<HightSwitchTime>();

                string[] interfacestatus = this.GetResult("show interfaces status");
                string[] strslot = slotResults;
                // Each returned port gets its own pair of lines, interface and medium-type fiber,
                // inside a single conf t … end block.
                string[] strPortList = GetPortList(interfacestatus, strslot);
                spaecialCmds.Add(new HightSwitchTime("conf t", 0));
                foreach (var portItem in strPortList)
                {
                    spaecialCmds.Add(new HightSwitchTime("interface " + portItem, 0));
                    spaecialCmds.Add(new HightSwitchTime("medium-type fiber", 0));
                }
                spaecialCmds.Add(new HightSwitchTime("end", 3));

                spaecialCmds.Add(new HightSwitchTime("dir config.text", 0));
                spaecialCmds.Add(new HightSwitchTime("copy flash:/config.text usb0:/config.text", 0));
                spaecialCmds.Add(new HightSwitchTime("y", 0, "\r"));
                spaecialCmds.Add(new HightSwitchTime("dir usb0:/config.text", 0));

                spaecialCmds.Add(new HightSwitchTime("terminal monitor", 0));
                spaecialCmds.Add(new HightSwitchTime("debug fiber-tran", 0));
                spaecialCmds.Add(new HightSwitchTime("show int tran", 0));
                spaecialCmds.Add(new HightSwitchTime("no debug fiber-tran", 0));

                // From here on the commands run in the debug shell. su 0 and su 6 are always
                // visited, then every ID in suIDList, each one wrapped in cons on and cons off.
                // After that, dexit leaves the shell and debugging is turned off.
                spaecialCmds.Add(new HightSwitchTime("debug ssp enable slot all", 0));
                spaecialCmds.Add(new HightSwitchTime("sd", 0));
                spaecialCmds.Add(new HightSwitchTime("su 0", 0));
                spaecialCmds.Add(new HightSwitchTime("cons on", 0));
                spaecialCmds.Add(new HightSwitchTime("show temp", 0));
                string[] strResults;//电压值
                // Voltage reads are added only when the slot table names a 12000-CM or -DA card.
                // GetVoltageCmd maps each row to a command.
                if (isCanCollect(slotResults))
                {
                    strResults = new string[0];//电压值
                    strResults = GetVoltageCmd(slotResults);//电压值
                    for (int iIndex = 0; iIndex < strResults.Length; iIndex++)
                    {
                        spaecialCmds.Add(new HightSwitchTime(strResults[iIndex], 1, "\r"));//电压值
                    }
                }
                spaecialCmds.Add(new HightSwitchTime("show c hg", 0));
                spaecialCmds.Add(new HightSwitchTime("show exception", 0));
                spaecialCmds.Add(new HightSwitchTime("dump all L2_entry 0 1", 0));
                spaecialCmds.Add(new HightSwitchTime("port xe lb=phy", 3, "\r"));
                spaecialCmds.Add(new HightSwitchTime("port ge lb=phy", 3, "\r"));
                spaecialCmds.Add(new HightSwitchTime("ps", 2, "\r"));

                spaecialCmds.Add(new HightSwitchTime("port xe lb=none", 0));
                spaecialCmds.Add(new HightSwitchTime("port ge lb=none", 0));

                spaecialCmds.Add(new HightSwitchTime("cons off", 0));
                spaecialCmds.Add(new HightSwitchTime("su 6", 0));
                spaecialCmds.Add(new HightSwitchTime("cons on", 0));
                spaecialCmds.Add(new HightSwitchTime("show temp", 2, "\r"));
                spaecialCmds.Add(new HightSwitchTime("show c hg", 2, "\r"));
                spaecialCmds.Add(new HightSwitchTime("show exception", 2, "\r"));
                spaecialCmds.Add(new HightSwitchTime("dump all L2_entry 0 1", 2, "\r"));
                spaecialCmds.Add(new HightSwitchTime("port xe lb=phy", 3, "\r"));
                spaecialCmds.Add(new HightSwitchTime("port ge lb=phy", 3, "\r"));
                spaecialCmds.Add(new HightSwitchTime("ps", 2, "\r"));

                spaecialCmds.Add(new HightSwitchTime("port xe lb=none", 0));
                spaecialCmds.Add(new HightSwitchTime("port ge lb=none", 0));

                spaecialCmds.Add(new HightSwitchTime("cons off", 0));


                foreach (string suID in suIDList)
                {
                    spaecialCmds.Add(new HightSwitchTime("su " + suID, 0));
                    spaecialCmds.Add(new HightSwitchTime("cons on", 0));
                    spaecialCmds.Add(new HightSwitchTime("show c hg", 2, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("show exception", 10, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("dump all L2_entry 0 1", 2, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("port xe lb=phy", 3, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("port ge lb=phy", 3, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("ps", 2, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("port xe lb=none", 0));
                    spaecialCmds.Add(new HightSwitchTime("port ge lb=none", 0));
                    spaecialCmds.Add(new HightSwitchTime("cons off", 0));
                }

                spaecialCmds.Add(new HightSwitchTime("dexit", 0));
                spaecialCmds.Add(new HightSwitchTime("no debug ssp enable slot all", 0));

                // Sends one cpu-protect query per slot from GetCpuSlotIDList, after the debug
                // shell has been left.
                foreach (string cpuItem in cpuSlots)
                {
                    spaecialCmds.Add(new HightSwitchTime("show cpu-protect slot " + cpuItem, 0));
                }

                SendSpecailResponse(spaecialCmds);
            }
            // reload is queued with "y\r" as its third argument. IsEndCollection later looks for
            // this reload text in the capture file.
            if (cmd == "terminal no length")
            {
                var spaecialCmds = new List<HightSwitchTime>();
                spaecialCmds.Add(new HightSwitchTime("reload", 1, "y\r"));
                SendSpecailResponse(spaecialCmds);
            }
            // suIDList must already be filled by an earlier "show interfaces status" pass; when
            // that pass skipped the chassis or has not run, this one is skipped too.
            if (cmd == "show logging" && suIDList != null)
            {
                // Repeats the model check on a fresh read of the slot table before queuing the
                // shorter debug batch.
                var slotResults = this.GetResult("show version slot");
                for (int iIndex = 0; iIndex < slotResults.Length; iIndex++)
                {
                    if (slotResults[iIndex].IndexOf("M76") >= 0 || slotResults[iIndex].IndexOf("M78") >= 0
                        || (slotResults[iIndex].IndexOf("M86") >= 0 && bolIsSV650))
                        return;
                }
                var spaecialCmds = new List<HightSwitchTime>();
                spaecialCmds.Add(new HightSwitchTime("debug ssp enable slot all", 0));
                spaecialCmds.Add(new HightSwitchTime(" sd", 0));
                spaecialCmds.Add(new HightSwitchTime("su 0", 0));
                spaecialCmds.Add(new HightSwitchTime("cons on", 0));
                spaecialCmds.Add(new HightSwitchTime("show c hg", 2, "\r"));
                spaecialCmds.Add(new HightSwitchTime("cons off", 0));

                spaecialCmds.Add(new HightSwitchTime("su 6", 0));
                spaecialCmds.Add(new HightSwitchTime("cons on", 0));
                spaecialCmds.Add(new HightSwitchTime("show c hg", 2, "\r"));
                spaecialCmds.Add(new HightSwitchTime("cons off", 0));

                foreach (string suID in suIDList)
                {
                    spaecialCmds.Add(new HightSwitchTime("su " + suID, 0));
                    spaecialCmds.Add(new HightSwitchTime("cons on", 0));
                    spaecialCmds.Add(new HightSwitchTime("show c hg", 2, "\r"));
                    spaecialCmds.Add(new HightSwitchTime("cons off", 0));
                }
                spaecialCmds.Add(new HightSwitchTime("dexit", 0));
                spaecialCmds.Add(new HightSwitchTime("no debug ssp enable slot all", 0));
                SendSpecailResponse(spaecialCmds);
            }
        }
        /// <summary>
        /// Rows are split on double spaces. The method returns 1 when any row has at least seven
        /// fields and its first field is "2", and 0 otherwise.
        /// </summary>
        int GetNetType(string[] strResult)
        {
            foreach (var item in strResult)
            {
                var strArray = item.Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length >= 7)
                {
                    if (strArray[0].Trim() == "2")
                        return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Adds an ID for each row (split on double spaces, seven or more fields) whose seventh
        /// field is "ok". With NetType 1 the first two fields are joined, so "2" and "M1" give
        /// "2/M1". Otherwise only the second field is kept, giving "M1".
        /// </summary>
        List<string> GetCpuSlotIDList(string[] strResult, int NetType)
        {
            var slots = new List<string>();
            foreach (var item in strResult)
            {
                var strArray = item.Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length >= 7)
                {
                    if (strArray[6].Trim() == "ok")//N8503无框
                    {
                        if (NetType == 1)
                        {
                            //双主控加速卡
                            slots.Add(strArray[0].Trim() + "/" + strArray[1].Trim());
                        }
                        else
                        {
                            //单主控2槽位
                            slots.Add(strArray[1].Trim());
                        }
                    }
                }
            }
            return slots;
        }

        /// <summary>
        /// Any failure to reach or read the file counts as not finished. The collection is finished
        /// only when both "terminal no length" and "reload" appear somewhere in the capture.
        /// </summary>
        public override bool IsEndCollection()
        {
            try
            {
                if (!FileHelper.IsCanVisitFile(conn.SaveFileName))
                {
                    return false;
                }
                string str = FileHelper.ReadFileString(conn.SaveFileName);
                if (str.IndexOf("terminal no length") >= 0 && str.IndexOf("reload") >= 0)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }
        /// <summary>
        /// Unlike GetNetType and GetCpuSlotIDList, this method splits on single spaces, so every
        /// word becomes its own field.
        /// </summary>
        private string[] GetPortList(string[] strResult, string[] strSlot)
        {
            List<string> slots = new List<string>();
            List<string> Ports = new List<string>();
            // flag becomes 2 when any slot row's first field is "2". This test does not use the
            // seven-field check applied below.
            int flag = 1;
            foreach (var item in strSlot)
            {
                var strArray = item.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length > 0 && strArray[0] == "2")
                {
                    flag = 2;
                    break;
                }
            }

            foreach (var item in strSlot)
            {
                var strArray = item.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length >= 7)
                {
                    // A row qualifies when its fifth field contains "/" and its seventh contains
                    // "ok". Its prefix is chassis/slot/ when flag is 2, for example "1/3/", and
                    // slot/ otherwise, for example "3/".
                    if (strArray[4].IndexOf("/") >= 0 && strArray[6].IndexOf("ok") >= 0)
                    {
                        if (flag == 2)
                        {
                            slots.Add(strArray[0] + "/" + strArray[1] + "/");
                        }
                        else
                        {
                            slots.Add(strArray[1] + "/");
                        }
                    }
                }
            }

            // A status line qualifies when it has more than three fields, contains "Ethernet", and
            // its second field starts with a prefix. It then yields its first and second fields,
            // so "TenGigabitEthernet 3/1 …" with prefix "3/" gives "TenGigabitEthernet 3/1". A
            // line is added once for each prefix it matches.
            foreach (var item in strResult)
            {
                var strArray = item.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var slotitem in slots)
                {
                    if (strArray.Length > 3)
                    {
                        if (item.IndexOf("Ethernet") >= 0 && strArray[1].StartsWith(slotitem))
                        {
                            Ports.Add(strArray[0] + " " + strArray[1]);
                        }
                    }
                }
            }
            return Ports.ToArray();
        }
        /// <summary>
        /// Starts at "1". Every line ending in "master" overwrites it with that line's first field,
        /// so the last such line wins, and "1" remains when there is none.
        /// </summary>
        private string GetChassisID(string[] strResult)
        {
            string ID = "1";
            for (int i = 0; i < strResult.Length; i++)
            {
                if (strResult.Length > i)
                {
                    if (strResult[i].EndsWith("master"))
                    {
                        string[] strArray = strResult[i].Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArray.Length > 0)
                        {
                            ID = strArray[0];
                        }
                    }
                }
            }
            return ID;
        }
        /// <summary>
        /// Considers only rows of that chassis that contain "12000-CM III" or "-DA" after position
        /// 0. Slot M1 maps to vol_read 9 and M2 to vol_read 10, and any other slot field is
        /// appended as is, so "5" gives "ucdtest vol_read 5".
        /// </summary>
        private string[] GetVoltageCmd(string[] strResult)
        {
            List<string> strVoltage = new List<string>();
            string ChassisID = GetChassisID(strResult);
            for (int i = 0; i < strResult.Length; i++)
            {
                string[] strArray = strResult[i].Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length > 0)
                {
                    if (strArray[0] == ChassisID)
                    {
                        if (strResult[i].IndexOf("12000-CM III") > 0 || strResult[i].IndexOf("-DA") > 0)
                        {
                            if (strArray[1] == "M1")
                            {
                                strVoltage.Add("ucdtest vol_read 9");
                            }
                            else if (strArray[1] == "M2")
                            {
                                strVoltage.Add("ucdtest vol_read 10");
                            }
                            else
                            {
                                strVoltage.Add("ucdtest vol_read " + strArray[1]);
                            }
                        }
                    }
                }
            }
            return strVoltage.ToArray();
        }
        /// <summary>
        /// True when any line contains "12000-CM" or "-DA" at an index above 0, so a match at the
        /// very start of a line does not count. This test is wider than GetVoltageCmd's "12000-CM
        /// III", so it can be true while no voltage command comes out.
        /// </summary>
        private bool isCanCollect(string[] strResult)
        {
            bool result = false;
            for (int i = 0; i < strResult.Length; i++)
            {
                if (strResult[i].IndexOf("12000-CM") > 0 || strResult[i].IndexOf("-DA") > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Waits one second, then up to about 20 more seconds for the capture file to become
        /// reachable. It reads the file even if that wait runs out.
        /// </summary>
        protected string[] GetResult(string cmd)
        {
            ThreadHelper.Sleep(1000);
            DateTime TimeCount = DateTime.Now.AddSeconds(20);
            while (!FileHelper.IsCanVisitFile(conn.SaveFileName))
            {
                ThreadHelper.Sleep(1000);
                if (TimeCount < DateTime.Now)
                {
                    break;
                }
            }
            string[] strResult = FileHelper.ReadFile(conn.SaveFileName);
            // Collects the first line containing cmd and the lines after it, stopping before the
            // next line that contains "#". The command line itself is kept even if it contains
            // "#", because the "#" test runs before check is set. An empty file gives a single
            // empty string, and a command that is never found gives an empty array.
            if (strResult != null && strResult.Length > 0)
            {
                bool check = false;
                List<string> strFinalResult = new List<string>();
                for (int i = 0; i < strResult.Length; i++)
                {
                    if (check && strResult[i].IndexOf("#") >= 0)
                    {
                        break;
                    }
                    if (strResult[i].IndexOf(cmd) >= 0)
                    {
                        check = true;
                    }
                    if (check)
                    {
                        strFinalResult.Add(strResult[i]);
                    }
                }
                return strFinalResult.ToArray();
            }
            else
            {
                return new string[] { "" };
            }
        }
    }
}
