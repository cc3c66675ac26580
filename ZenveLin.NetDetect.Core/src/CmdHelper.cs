/*
 * Runs shell commands by feeding them to a hidden cmd.exe, by default on a new thread so the
 * caller returns at once. The kill helpers build taskkill command lines and pass them to Excute.
 * Any failure to start or drive cmd.exe is discarded, and the caller gets no result.
 */
using System; using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
namespace ZenveLin.NetDetect.Core
{
    public static class CmdHelper
    {
        public static void KillWinWord(bool isRunThread = true)
        {
            Excute("taskkill -f -im winword.exe", isRunThread);
        }
        public static void KillProcess(string processname, bool isRunThread = true)
        {
            // Removes quotes, &, |, <, >, ^, %, CR and LF and turns null into an empty name before
            // the name is placed inside quotes.
            string safeName = Regex.Replace(processname ?? string.Empty, "[\"&|<>^%\r\n]", string.Empty);
            Excute(string.Format("taskkill -f -im \"{0}\"", safeName), isRunThread);
        }
        public static void KillToolProcess()
        {
            Excute("taskkill -f -im tool.exe");
        }
        /// <summary>
        /// 运行cmd命令
        /// </summary>
        /// <param name="m_Command">"taskkill -f -im winword.exe"</param>
        public static void Excute(string m_Command, bool isRunThread = true)
        {
            // A threaded run gives the caller no way to wait for completion, so a caller that
            // needs the process gone before continuing must pass false.
            if (isRunThread)
            {
                (new Thread(delegate()
                {
                    RunExcute(m_Command);
                })).Start();
                return;
            }
            RunExcute(m_Command);

        }
        private static void RunExcute(string m_Command)
        {
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = "cmd.exe";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    process.StandardInput.WriteLine(m_Command);
                    // cmd.exe keeps reading input until told to exit; without this line
                    // WaitForExit would not return.
                    process.StandardInput.WriteLine("exit");
                    process.WaitForExit();
                    process.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
