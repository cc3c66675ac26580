/*
 * Gathers the shared names and numbers that other code refers to: file and folder names, result
 * titles, format patterns, timing values, rule file names and ini names. Nearly every member is a
 * compile-time const, so its value is copied into the calling code at build time, and changing it
 * means rebuilding any other assembly that uses it. Three members are mutable static fields
 * instead: strInvalidContentString, m_dicWeek and m_dicWeekDefaultDay. They are initialised when
 * the type is first used and shared by all code in the process.
 */
using System.Collections.Generic;
using System.Xml.Schema;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// The class is not static, but it declares only static and const members, so none of them
    /// needs an instance.
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// This is a composite format string with one {0} slot. Because it is static rather than
        /// const, it can be reassigned at runtime, and every reader then sees the new text.
        /// </summary>
        public static string strInvalidContentString = "抱歉，该软件暂不支持{0}设备！?";
        /// <summary>
        /// Key strings for the timed-check configuration, with "root" as the XML root name.
        /// </summary>
        public const string xmlRoot = "root";
        public const string strPeriod = "period";
        public const string strStartTime = "startTime";
        public const string strEndTime = "endTime";
        #region 定时检测相关

        public const string strIsStart = "isStart";
        public const string strDevType = "devType";

        #endregion

        #region 检测配置文件
        
        public const string strNetAssess = "netAssess.xml";//网络质量评估

        public const string strResourceAssess = "resourceAssess.xml";//网络资源评估
      
        #endregion

        #region  更新配置文件
        public const string UpdateVersionInstruction = "VersionInstruction";//更新 记录下当前版本需要更新哪些内容
        public const int VersionInstructionTimeDelaySeconds = 2; //更新页面前进后退延时操作时间（秒）
        public const string strFtpConfigPath = "zenvelin.ini";//FTP配置文件
        public const string strFtpConfigAddress_Ext = "203.0.113.10";//FTP配置地址测试外网
        public const string strFtpConfigAddress = "ftp.vendor.example";//FTP配置地址生产服务器
        public const string strFtpConfigUserName = "<FTP_USERNAME>";//FTP配置用户名
        public const string strFtpConfigPassword = "<FTP_PASSWORD>";//FTP配置密码

        #endregion

        #region 批量下载配置文件
     
        /// <summary>
        /// The same batch configuration in two Excel formats, the newer .xlsx and the older .xls.
        /// </summary>
        public const string strBatchExcelPath = "batchConfig.xlsx";//批量配置文件xlsx格式

        public const string strBatchExcelExtendPath = "batchConfig.xls";//批量配置文件xls格式

        #endregion

        #region 默认常量信息

        /// <summary>
        /// Flags stored as text use the exact single letters "Y" and "N".
        /// </summary>
        public const string strTrue = "Y";

        public const string strFalse = "N";

        public const string strBlankNullTips = "提示：带*项为必填，其他可选，请根据设备情况正确填写登入信息";
        public const string strTitleTips = "提示";
        public const string strSuccessTips = "操作成功";
                
        #endregion

        #region 检测日志解析临时信息

        public const string strTmpFolder = "temp";//经过命令比对有问题的解释性文件目录

        public const string strWorkPlaceFolder = "workspace";//与ios升级相关的文本目录

        public const string strCommonFileSuffix = "txt";//通用txt文件后缀
        
        //默认结果输出文件

        public const string strTempFilePrefix = "JOBID";  //检测日志默认保存临时目录

        public const string strComParisonCheckFolder = "UpgradeCheck";  //经过命令比对有问题的解释性文件目录

        public const string strComparisonCheckFiles = "CheckResult.txt"; //比对日志文件名

        //临时信息处理
        public const string strTempProgress = "progress.txt";

        public const string strTxtTotalItem = "TotalItem.txt";//有问题，有风险，待确认检测项数统计结果信息（添加时间戳）

        /// <summary>
        /// This holds an int minute count, 10, even though it has the str prefix used by the string
        /// constants around it.
        /// </summary>
        public const int strLocalAssessExpiredTimeMinute = 10;

        public const string strTempProblemItem = "ProblemItem.txt"; //存放有问题的检测项

        public const string strTxtTmpConfig = "Config.txt";

        public const string strTxtInValidKeyWord = "invalid_"; //特殊处理，如果出现关机的这类的特殊标志，特殊处理

        public const string strInvalidTitleTips = "暂不支持";

        /// <summary>
        /// This is the same "?" character that ends strInvalidContentString, kept as a separate
        /// constant.
        /// </summary>
        public const string strInvalidContentStringEnd = "?";
     
        public const string strTxtTmpConfigTotalCount = "TotalCount";//有问题，有风险，待确认检测项数统计结果信息（添加时间戳）

        /// <summary>
        /// These are the four result titles. 有问题 and 有风险 reappear in the detail patterns below, but
        /// the 待确认 detail pattern uses a different phrase.
        /// </summary>
        public const string strTxtTrueTitleKeyWord = "无风险";

        public const string strTxtRiskTitleKeyWord = "有风险";

        public const string strTxtproblemTitleKeyWord = "有问题";

        public const string strTxtUncomTitleKeyWord = "待确认";

        /// <summary>
        /// This is a composite format pattern. For example, filling {0} with 有风险 gives the wildcard
        /// *---有风险---*.txt, with three dashes on each side.
        /// </summary>
        public const string strTxtKeyWordSearchInfo = "*---{0}---*.txt";

        public const string strWordReportID = "风险ID：";

        public const string strWordReportDetails = "风险描述：";

        public const string strWordReportDealwith = "处理建议：";

        public const string strTempRiskItem = "RiskItem.txt";//存放有风险的检测项

        public const string strTempUncomfirmItem = "UncomfirmItem.txt";//存放待确认的检测项
        
        /// <summary>
        /// These detail patterns put two dashes on each side of the keyword, while
        /// strTxtKeyWordSearchInfo puts three.
        /// </summary>
        public const string strTempProblemItemDetail = "*--有问题--*.txt";//有问题的检测项详情

        public const string strTempRiskItemDetail = "*--有风险--*.txt";//有风险详情存放

        public const string strTempUncomfirmItemDetail = "*--请在环境中检查命令--*.txt";//请在环境中检查命令

        #endregion

        #region 版本更新信息

        public const string strVersionFile = "version.txt";

        public const string strRuleVersonFile = "RuleVersion.txt";

        public const string strRuleUpdateXmlFile = "RuleUpdate.xml";//规则升级文件名，按照服务端为准

        /// <summary>
        /// These are two days of the month, 1 and 15, stored as ints. Both exist in every month.
        /// </summary>
        public const int strAutoUpdateDayOfMonth = 1;//每月自动检测的一日

        public const int strAutoUpdateDayOfMonth1 = 15;//每月自动检测的十五日


        #endregion

        #region 配置修改相关

        /// <summary>
        /// Once values are joined with ";", a value that itself contains ";" can no longer be told
        /// apart from two separate values.
        /// </summary>
        public const string strDelimiter = ";";

        /// <summary>
        /// Maps weekday labels to numbers: 周一 to 周六 give 1 to 6 and 周日 gives 0, the same numbering
        /// as System.DayOfWeek. 每天 and 每小时 map to the sentinels 99 and 100. The initializer can use
        /// consts declared further down because consts are resolved at compile time. The collection
        /// initializer calls Add, so a duplicate key would throw when the type initialises.
        /// </summary>
        public static Dictionary<string, int> m_dicWeek = new Dictionary<string, int>
                                                              {
                                                                  {"周一", 1},
                                                                  {"周二", 2},
                                                                  {"周三", 3},
                                                                  {"周四", 4},
                                                                  {"周五", 5},
                                                                  {"周六", 6},
                                                                  {"周日", 0},
                                                                  {"每天", m_everyDayIndex},
                                                                  {"每小时", m_everyHoursTime}
                                                              };
        /// <summary>
        /// This default key looks up the value 1 in m_dicWeek.
        /// </summary>
        public static string m_dicWeekDefaultDay = "周一";

        /// <summary>
        /// Both sentinels, 99 and 100, lie outside 0 to 6, so they never collide with a weekday
        /// value.
        /// </summary>
        public const int m_everyDayIndex = 99;

        public const int m_everyHoursTime = 100;

        public const string strHostName = "hostname";

        public const string strFinnalyName = "客户名称";

        public const string strHostNameDefaultValue = "Zenvelin";

        public const int NumWaittelnetMaxSeconds = 30;//Telnet连接超时时间（秒）

        #endregion

        #region 设备逻辑建筑物解析相关

        /// <summary>
        /// 核心设备
        /// </summary>
        public const string strCoreEquipLower = "dut_center";

        /// <summary>
        /// "dut" is a prefix of strCoreEquipLower, so a starts-with test against it also matches
        /// "dut_center".
        /// </summary>
        public const string strCoreEquipPreLower = "dut";
        #endregion

        #region 检测进度统计
        public const string strNetAssessFirstLineString = "####################";

        #endregion

        #region 文件保存文件名

        public const string m_user_ini = "user.ini";
        public const string m_phone_ini = "phone.ini";
        public const string m_buyser_ini = "buyser.ini";
        public const string m_customtype_ini = "customerType.ini";
        public const string m_uploadType_ini = "m_uploadType_ini.ini";
        public const string m_uploaderProvince_ini = "m_uploaderProvince_ini.ini";
        public const string m_upload_customtype_ini = "m_upload_customtype_ini.ini";
        public const string m_ftp_email_ini = "m_ftp_email_ini.ini";
        public const string m_uploadtype_friend_ini = "m_uploadtype_friend_ini.ini";
        public const string m_customer_name = "m_uploadtype_customer_name.ini";
        public const string m_customer_telphone = "m_uploadtype_customer_telphone.ini";
        public const string m_customer_role = "m_uploadtype_customer_role.ini";
        public const string m_RegistryName = "ZenvelinNetDetect";
        public const string m_AboutVerInfo = "AboutVerInfo.txt";
        #endregion
        #region 上传
        public const string m_unUploadFilePre = "UnUpload_";
        /// <summary>
        /// The two flags differ only in their final digit, 1 for success and 0 for failure.
        /// </summary>
        public const string m_SuccessUploadFlag = "_1";
        public const string m_FailedUploadFlag = "_0";
        #endregion
        #region 上传log相关
        /// <summary>
        /// Sixty minutes is 3,600 seconds, or 3,600,000 milliseconds once converted for a timer.
        /// </summary>
        public const int m_timeUploadLog_interval_minutes = 60;//上传日志计时器到0时是60分钟
        #endregion
        #region 规则库相关
        /// <summary>
        /// This is the main rule base file. Each R_ constant below is a bare file name with no
        /// folder part.
        /// </summary>
        public const string m_RuleFile = "PlatformRuleBase.prl";
        public const string R_Gate_eg = "Gate_eg.ini";
        public const string R_High_sw = "High_sw.ini";
        public const string R_Low_sw = "Low_sw.ini";
        public const string R_Router_rsr = "Router_rsr.ini";
        public const string R_Wlan_ac = "Wlan_ac.ini";
        public const string R_NewHigh_sw = "11.x_High_sw.ini";
        public const string R_FireWall_sw = "Fire_Wall.ini";
        public const string R_Wlan_ap = "Wlan_ap.ini";
        public const string R_Ng_Fw = "Ng_Fw.ini";
        public const string R_Com = "Com_sw.ini";
        public const string R_11x_Box = "11.x_box_sw.ini";
        public const string R_High_Key_sw = "High_key_sw.ini";
        public const string R_Wlan_key_ac = "Wlan_key_ac.ini";
        public const string R_Gate_key_eg = "Gate_key_eg.ini";
        public const string R_Router_key_rsr = "Router_key_rsr.ini";
        public const string R_FireWall_key_sw = "Fire_Wall_key.ini";

        #endregion
        #region 注册信息
        public const string m_default_uploadType = "直接用户";
        #endregion
        #region 定时上传相关
        /// <summary>
        /// Ini file names for the timed-upload interval and its started state.
        /// </summary>
        public const string m_timeMonitorInterval_ini = "timeMonitorInterval.ini";
        public const string m_timeMonitorIsStart_ini = "timeMonitorIsStart.ini";
        #endregion
    }
}
