/*
 * Maps device-type display names to report templates and rule-library data for the detection tool.
 * The display-name constants are the keys shared by the dictionaries, the shown-type lists and the
 * special-case checks, so a constant's text must match exactly wherever it is used. Report lookups
 * go through GetDevReportTypes, and GetDevReportTypeTemplate and GetDevReportTypeName split its
 * result on '|'. Rule arrays are loaded into two dictionaries when the class is first used.
 * GetStrDevTypes takes the shown types from DevVersionControl.Handler and falls back to a built-in
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    public static class DevType
    {
        #region 类型名称

        /// <summary>
        /// Display names are used as dictionary keys and as switch cases, so editing a string
        /// changes every lookup keyed by it; two constants with the same text would make the
        /// dictionary initializers throw when the class is first used.
        /// </summary>
        public const string str_high = "高端交换机(S76/S78/S86/S12000)";
        public const string str_low = "中低端交换机";
        public const string str_wlan = "无线设备AC";
        public const string str_gate = "网关设备(NPE系列/EG系列/NBR系列)";
        public const string str_gate_new = "网关设备(NPE系列/EG系列)";
        public const string str_router = "路由设备(RSR系列)";
        public const string str_NewHigh = "高端交换机(S78E/S86E/N18000/N18014)";
        public const string str_Com = "串口信息";
        public const string str_11x_Box = "11.x盒式设备定制版";
        public const string str_high_key = "核心交换机(S76/S78/S86/S12000)";
        public const string str_wlan_key = "无线AC设备";
        public const string str_gate_key = "网关(NPE系列/EG系列)设备";
        public const string str_router_key = "路由(RSR系列)设备";
        //高端交换机(S86/S12000)防火墙线卡
        public const string str_fireWall_Key = "高端交换机(S86/S12000)防火墙线卡";
        public const string str_ApWlanExpection = "无线设备AC（AP异常信息收集，每100台耗时2分钟）";
        public const string str_FireWallNew = "防火墙产品（RG-WALL 1600系列）";
        public const string str_FireWall = "高端交换机(S86/S12000)防火墙模块";
        public const string str_mib = "MIB(无线专用)";

        #endregion

        #region 优化报告模版

        /// <summary>
        /// Each entry has the form code|report name|template file. This default entry is returned
        /// for any query that no entry contains.
        /// </summary>
        public const string m_DefaultDevReportType = "Non_Dut_Center|非核心|Exc_NetworkOptimizationReport.dot";
        /// <summary>
        /// Order matters because GetDevReportTypes takes the first entry that contains the query.
        /// "Dut_Center" hits the core entry first, while "Non_Dut_Center" is not contained in that
        /// entry, so it passes it and matches the second.
        /// </summary>
        public static string[] m_strDevReportType = new string[] 
            { 
                "Dut_Center|核心|Exc_NetworkOptimizationReport.dot",
                m_DefaultDevReportType,
                "Dut_EG|网关|Gate_NetworkOptimizationReport.dot",
                "Dut_ROUTER|路由|Router_NetworkOptimizationReport.dot",
                "Dut_WLAN|无线|Wlan_NetworkOptimizationReport.dot",
            };

        /// <summary>
        /// 获取自定义采集项时的优化报告模版
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        public static string GetDevReportTypes(string devType)
        {
            // The match is by substring, not equality. "Dut_WLAN_Ap" is contained in no entry,
            // because the WLAN entry has '|' right after Dut_WLAN, so it gets this default
            // non-core entry. An empty devType matches the first entry because IndexOf("") is 0. A
            // null devType throws ArgumentNullException.
            string result = m_DefaultDevReportType;

            foreach (string str in m_strDevReportType)
            {
                if (str.IndexOf(devType) >= 0)
                {
                    result = str;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 获取优化报告模版
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        public static string GetDevReportTypeTemplate(string devType)
        {
            string reportType = GetDevReportTypes(devType);
            // RemoveEmptyEntries drops empty fields, so a blank middle field would shift the
            // template to index 1 and trip the length check.
            string[] sections = reportType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Every entry in the table as shown splits into three parts, so the empty result only
            // arises if an entry loses a field.
            if (sections.Length < 3)
            {
                return "";
            }

            // For example, "Dut_EG" selects the gateway entry, and this returns
            // "Gate_NetworkOptimizationReport.dot".
            return sections[2];
        }

        /// <summary>
        /// 获取优化报告类型
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        public static string GetDevReportTypeName(string devType)
        {
            string reportType = GetDevReportTypes(devType);
            string[] sections = reportType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (sections.Length < 2)
            {
                return "";
            }

            // Returns the second field, the report's display name, which is shown to users.
            return sections[1];
        }
        #endregion

        #region 设备类型字典表

        /// <summary>
        /// 取得设备的型号和规则库
        /// </summary>
        private static Dictionary<string, string[]> m_dicDevType = new Dictionary<string, string[]> { 
              {DevType.str_NewHigh, RuleLibHelper.GetRuleInfoArray("11.x_High_sw.ini")}
            , {DevType.str_high, RuleLibHelper.GetRuleInfoArray("High_sw.ini")}
            , {DevType.str_low, RuleLibHelper.GetRuleInfoArray("Low_sw.ini")}
            , {DevType.str_wlan, RuleLibHelper.GetRuleInfoArray("Wlan_ac.ini")}
            , {DevType.str_gate, RuleLibHelper.GetRuleInfoArray("Gate_eg.ini")}
            , {DevType.str_gate_new, RuleLibHelper.GetRuleInfoArray("Gate_eg.ini")}
            , {DevType.str_router, RuleLibHelper.GetRuleInfoArray("Router_rsr.ini")}
            , {DevType.str_FireWall, RuleLibHelper.GetRuleInfoArray("Fire_Wall.ini")}
            , {DevType.str_ApWlanExpection, RuleLibHelper.GetRuleInfoArray("Wlan_ap.ini")}
            , {DevType.str_FireWallNew, RuleLibHelper.GetRuleInfoArray("Ng_Fw.ini")}
            , {DevType.str_high_key, RuleLibHelper.GetRuleInfoArray("High_key_sw.ini")}
            , {DevType.str_wlan_key, RuleLibHelper.GetRuleInfoArray("Wlan_key_ac.ini")}
            , {DevType.str_gate_key, RuleLibHelper.GetRuleInfoArray("Gate_key_eg.ini")}
            , {DevType.str_router_key, RuleLibHelper.GetRuleInfoArray("Router_key_rsr.ini")}
            , {DevType.str_fireWall_Key, RuleLibHelper.GetRuleInfoArray("Fire_Wall_key.ini")}
            , {DevType.str_11x_Box, RuleLibHelper.GetRuleInfoArray("11.x_box_sw.ini")}
            , {DevType.str_Com, RuleLibHelper.GetRuleInfoArray("Com_sw.ini")}
        };

        /// <summary>
        /// 取得设备的型号和规则库
        /// </summary>
        private static Dictionary<string, string[]> m_dicMonitorDevType = new Dictionary<string, string[]> { 
              {DevType.str_NewHigh, RuleLibHelper.GetRuleInfoArray("11.x_High_sw.ini")}
            , {DevType.str_high, RuleLibHelper.GetRuleInfoArray("High_sw.ini")}
            , {DevType.str_low, RuleLibHelper.GetRuleInfoArray("Low_sw.ini")}
            , {DevType.str_wlan, RuleLibHelper.GetRuleInfoArray("Wlan_ac.ini")}
            , {DevType.str_gate, RuleLibHelper.GetRuleInfoArray("Gate_eg.ini")}
            , {DevType.str_router, RuleLibHelper.GetRuleInfoArray("Router_rsr.ini")}
            , {DevType.str_FireWall, RuleLibHelper.GetRuleInfoArray("Fire_Wall.ini")}
        };

        /// <summary>
        /// 根据设备类型找出相应的命令规则
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        public static string[] GetDevCommand(string devType)
        {
            // Looks up m_dicDevType, which field initializers fill when the class is first used,
            // with one RuleLibHelper.GetRuleInfoArray call per key. str_gate and str_gate_new
            // share the same rule file.
            string[] commands;
            // TryGetValue throws ArgumentNullException for a null devType.
            if (m_dicDevType.TryGetValue(devType, out commands))
            {
                return commands;
            }
            // An unknown type yields a one-element array holding an empty string, not an empty
            // array, so callers that loop over the result see one entry.
            return new string[] { "" };
        }

        /// <summary>
        /// 根据设备类型找出相应的命令规则
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        public static string[] GetMonitorDevCommand(string devType)
        {
            // m_dicMonitorDevType holds only seven types: new-high, high, low, wlan, gate, router
            // and firewall. The key, AP, box, serial, new-gateway and new-firewall names fall
            // through to the fallback below.
            string[] commands;
            if (m_dicMonitorDevType.TryGetValue(devType, out commands))
            {
                return commands;
            }
            return new string[] { "" };
        }

        /// <summary>
        /// 取得支持的设备类型
        /// </summary>
        public static string[] GetStrDevTypes()
        {
            return m_ShowDevType();
        }

        /// <summary>
        /// 取得显示的设备类型
        /// </summary>
        /// <returns></returns>
        private static string[] m_ShowDevType()
        {
            // Falls back when the handler returns null or an empty array. The fallback has the
            // same nine entries as DefaultDevControl.ShowDevType, so the two lists must be edited
            // together.
            if (DevVersionControl.Handler.ShowDevType == null || DevVersionControl.Handler.ShowDevType.Length <= 0)
            {
                return new string[] 
                    {
                        DevType.str_high, 
                        DevType.str_low, 
                        DevType.str_wlan, 
                        DevType.str_ApWlanExpection, 
                        DevType.str_gate_new, 
                        DevType.str_router, 
                        DevType.str_NewHigh, 
                        DevType.str_FireWall,
                        DevType.str_FireWallNew
                    };
            }

            // Returned as the handler gives it. The shown handlers build a new array on each
            // access, so a caller can change it without affecting later calls.
            return DevVersionControl.Handler.ShowDevType;
        }


        #region 设备列表

        /// <summary>
        /// 取得串口设备类型
        /// </summary>
        public static string[] GetComDevType()
        {
            // A new array is built on each call, holding the two high-end switch types, so callers
            // cannot alter the list that others see.
            return new string[] 
            { 
                DevType.str_NewHigh, 
                DevType.str_high 
            };
        }

        /// <summary>
        /// 取得管理口设备类型
        /// </summary>
        public static string[] GetMgmtDevType()
        {
            return new string[] 
            { 
                DevType.str_NewHigh, 
                DevType.str_high 
            };
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the five *_key names. Each is a key of m_dicDevType, so GetDevCommand resolves
        /// all of them.
        /// </summary>
        public static string[] GetStrDevKeyTypes()
        {
            return new string[] { DevType.str_high_key, DevType.str_wlan_key, DevType.str_gate_key, DevType.str_router_key, DevType.str_fireWall_Key };
        }


        #region 一系列需要特殊处理的例外
        public static bool IsThreadSleep(string devType)
        {
            // A null devType matches no case and returns false.
            switch (devType)
            {
                // Only the wlan, AP-exception and wlan-key types return true.
                case str_wlan: //无线
                case str_ApWlanExpection: //AP异常信息
                case str_wlan_key:
                    return true;
            }
            return false;
        }

        public static bool IsIgnoreReport(string devType)
        {
            // Compares by value against the AP-exception display name only.
            if (devType == DevType.str_ApWlanExpection)
            {
                return true;
            }
            return false;
        }

        public static bool IsIgnoreReportExt(string devType)
        {
            // Compares against a report-type code, not a display name. That code is in no
            // m_strDevReportType entry, so GetDevReportTypes would give it the default.
            if (devType == "Dut_WLAN_Ap")
            {
                return true;
            }
            return false;
        }
        #endregion

    }
}
