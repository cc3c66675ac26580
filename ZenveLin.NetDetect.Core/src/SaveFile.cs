/*
 * Appends one block of command output to a text file for each device and monitor, kept in the
 * "实时监控信息" folder. A block is the monitor time, then each result line, then a dashed separator
 * line. The two methods write the same block to the same file name, built from the device IP
 * address and the monitor name.
 */
namespace ZenveLin.NetDetect.Core
{
    public class SaveFile
    {
        public static void SaveLog(string cmd, string[] strResult, TimeMonitorDataHelper mdata, BatchdataInfo basedata)
        {
            FileHelper.CreateFolder("实时监控信息");
            // The path is rebuilt for every write and each write appends, so repeated calls stack
            // blocks in one file, such as 实时监控信息\<ip>-<name>.txt.
            FileHelper.WriteFile(FileHelper.GetPath("实时监控信息" + "\\" + basedata.m_ipAddress + "-" + mdata.Monitor_Name + ".txt"), true, mdata.Monitor_Time + "\r\n");
            foreach (var item in strResult)
            {
                FileHelper.WriteFile(FileHelper.GetPath("实时监控信息" + "\\" + basedata.m_ipAddress + "-" + mdata.Monitor_Name + ".txt"), true, item + "\r\n");
            }
            FileHelper.WriteFile(FileHelper.GetPath("实时监控信息" + "\\" + basedata.m_ipAddress + "-" + mdata.Monitor_Name + ".txt"), true, "-------------------------------------------------------------\r\n");
        }

        public static void SaveLogStr(string[] strResult, TimeMonitorDataHelper mdata, BatchdataInfo basedata)
        {
            FileHelper.CreateFolder("实时监控信息");
            FileHelper.WriteFile(FileHelper.GetPath("实时监控信息" + "\\" + basedata.m_ipAddress + "-" + mdata.Monitor_Name + ".txt"), true, mdata.Monitor_Time + "\r\n");
            foreach (var item in strResult)
            {
                FileHelper.WriteFile(FileHelper.GetPath("实时监控信息" + "\\" + basedata.m_ipAddress + "-" + mdata.Monitor_Name + ".txt"), true, item + "\r\n");
            }
            FileHelper.WriteFile(FileHelper.GetPath("实时监控信息" + "\\" + basedata.m_ipAddress + "-" + mdata.Monitor_Name + ".txt"), true, "-------------------------------------------------------------\r\n");
        }
    }
}
