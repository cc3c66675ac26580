using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Runs a device assessment, and remembers which temp\JOBID&lt;n&gt; folder holds the analysis of
    /// each log.
    /// </summary>
    public class AssessHelper
    {
        private static Dictionary<string, string> m_dicAssessFiles = new Dictionary<string, string>();
        private static object m_assessFilesObj = new object();

        /// <summary>
        /// The JOBID folder name of a log file name, or "" when none was started for it.
        /// </summary>
        public static string GetTempFolderName(string fileName)
        {
            string folderName;
            lock (m_assessFilesObj)
            {
                if (fileName != null && m_dicAssessFiles.TryGetValue(fileName, out folderName))
                {
                    return folderName;
                }
            }
            return "";
        }

        /// <summary>
        /// Collects the rule file's commands of the device type.
        /// </summary>
        public NetAssessState NetAssessConnectionOperation(BatchdataInfo data, ExcuteConnectionCallBack progress, ExcuteConnectionCallBack liveText, string folder)
        {
            return NetAssessConnectionCoreOperation(data, DevType.GetDevCommand(data.m_devType), progress, liveText, folder);
        }

        /// <summary>
        /// Runs cmds over the link the port names and writes the device's answers to
        /// folder\ip_port_time.txt. data.m_fileName becomes that path, or the bare name for folder
        /// "", which is workspace, where the upload looks for it. A link that fails while its port
        /// answers is a refused login.
        /// </summary>
        public NetAssessState NetAssessConnectionCoreOperation(BatchdataInfo data, string[] cmds, ExcuteConnectionCallBack progress, ExcuteConnectionCallBack liveText, string folder)
        {
            try
            {
                string port = PortHelper.GetRealPort(data.m_port);
                string strFolder = StringHelper.IsNullOrWhiteSpace(folder) ? "workspace" : folder;
                FileHelper.CreateFolder(strFolder);
                string fileName = string.Format("{0}_{1}_{2}.txt", data.m_ipAddress, port, DateTimeHelper.GetCurrentTimeFileString());
                data.m_fileName = StringHelper.IsNullOrWhiteSpace(folder) ? fileName : string.Format("{0}\\{1}", folder, fileName);
                var conn = new ConnectObject(data.m_ipAddress, port, data.m_devType, data.m_userName, data.m_password, data.m_enablePwd, cmds,
                    FileHelper.GetPath(string.Format("{0}\\{1}", strFolder, fileName)), data.IsShowTelnetDetails)
                {
                    ProgressBarCallback = progress,
                    SelectCollectionDevCallBack = liveText,
                    IsThreadSleep = DevType.IsThreadSleep(data.m_devType)
                };
                IConnection connection;
                switch (port)
                {
                    case "22":
                        connection = new SSHConnection(conn);
                        break;
                    case "COM":
                        connection = new COMConnection(conn);
                        break;
                    case "MIB":
                        conn.SetPort("23");
                        connection = new MIBConnection(conn);
                        break;
                    case "Mgmt":
                        conn.SetPort("23");
                        connection = new MgmtConnection(conn);
                        break;
                    default:
                        connection = new TelnetConnection(conn);
                        break;
                }
                if (connection.Excute() != NetAssessState.success)
                {
                    return IsPortOpen(conn.IP, conn.Port) ? NetAssessState.UsernameorPasswordCheckFail : NetAssessState.ConnectionFail;
                }
                return FileHelper.Exist(conn.SaveFileName) ? NetAssessState.Success : NetAssessState.FileCreateFail;
            }
            catch (Exception ex)
            {
                data.strException = ex.Message;
                return NetAssessState.FileReadFail;
            }
        }

        private static bool IsPortOpen(string ip, string port)
        {
            int portNum;
            if (!int.TryParse(port, out portNum))
            {
                return false;
            }
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(ip, portNum).Wait(3000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void AddAssessFile(string fileName, int num)
        {
            lock (m_assessFilesObj)
            {
                m_dicAssessFiles[fileName] = string.Format("{0}{1}", "JOBID", num);
            }
        }
    }
}
