/*
 * Launches external executables after resetting a working folder under temp, with one shared lock
 * serializing every launch. The first overload derives a folder name from a job number, passes the
 * input file and the folder as one quoted, comma-joined argument, then registers the file with
 * AssessHelper. The second overload takes the folder name and an argument array directly.
 */
using System;
using System.Diagnostics;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 进程助手
    /// </summary>
    public class ProcessHelper
    {
        /// <summary>
        /// Both Start overloads lock on this, so one thread cannot reset a folder while another is
        /// launching.
        /// </summary>
        static object m_object = new object();

        /// <summary>
        /// 启动文件
        /// </summary>
        public static void Start(string fileName, int num, string excuteFile = "tool.exe")
        {
            lock (m_object)
            {
                // num 3 gives the folder temp\JOBID3.
                string tmpFolderName = string.Format("{0}{1}", "JOBID", num);
                string tmpFolder = string.Format(@"{0}\{1}", "temp", tmpFolderName);
                // Errors while deleting or recreating the folder are swallowed, so the process is
                // started anyway.
                try
                {
                    FileHelper.DeleteFolderFile(tmpFolder);
                    FileHelper.CreateFolder(tmpFolder);
                }
                catch
                { }
                ThreadHelper.Sleep(100);
                Process.Start(FileHelper.GetPath(excuteFile, false), string.Format("\"{0},{1}\"", FileHelper.GetPath(fileName, false), FileHelper.GetPath(tmpFolder, false)));
                AssessHelper.AddAssessFile(FileHelper.GetFileName(fileName), num);
            }
        }

        public static void Start(string tmpFolderName,string excuteFile, string[] args)
        {
            lock (m_object)
            {
                string tmpFolder = string.Format(@"{0}\{1}", "temp", tmpFolderName);
                try
                {
                    FileHelper.DeleteFolderFile(tmpFolder);
                    FileHelper.CreateFolder(tmpFolder);
                }
                catch
                { }
                ThreadHelper.Sleep(100);

                string argStr = "";
                if (args != null && args.Length > 0)
                {
                    foreach (var item in args)
                    {
                        // ["a","b"] builds "a,b," here, and the trailing comma is trimmed below.
                        argStr += item + ",";
                    }
                }

                argStr = argStr.TrimEnd(',');
                // With no arguments, or only blank ones, the executable is started with no command
                // line.
                if (StringHelper.IsNullOrWhiteSpace(argStr))
                    Process.Start(FileHelper.GetPath(excuteFile, false));
                else
                    Process.Start(FileHelper.GetPath(excuteFile, false), "\"" + argStr + "\"");
            }
        }
    }
}
