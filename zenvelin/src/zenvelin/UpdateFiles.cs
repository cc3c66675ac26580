using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace zenvelin
{
    public static class UpdateFiles
    {
        /// <summary>
        /// Starts Update.exe with the two flags and ends the program, which the updater restarts.
        /// A message is asked first, and "no" leaves the program running.
        /// </summary>
        public static void UpdateFile(bool isResultTips, bool isAutoUpdate, string msg)
        {
            if (!string.IsNullOrEmpty(msg) && MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update.exe"),
                string.Format("{0} {1} \"{2}\"", isResultTips, isAutoUpdate, Path.GetFileName(Application.ExecutablePath)));
            Environment.Exit(0);
        }

        /// <summary>
        /// The update offered after an upload.
        /// </summary>
        public class FtpUploadFile
        {
            private readonly string m_msg;

            public FtpUploadFile(string msg)
            {
                m_msg = msg;
            }

            public void Excute()
            {
                UpdateFile(true, false, m_msg);
            }
        }
    }
}
