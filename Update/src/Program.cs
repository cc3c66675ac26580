using System;
using System.Windows.Forms;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// Update.exe [isResultTips] [isAutoUpdate] [main program file name]: the flags are
        /// "true" or "false" (missing: false, true), the name defaults to 网络健康检查.exe.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool isResultTips = args.Length > 0 && bool.TryParse(args[0], out isResultTips) && isResultTips;
            bool isAutoUpdate = args.Length <= 1 || !bool.TryParse(args[1], out isAutoUpdate) || isAutoUpdate;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var form = new UpdateApplication(isResultTips, isAutoUpdate);
            if (args.Length > 2)
            {
                form.m_mainProgramName = args[2];
            }
            Application.Run(form);
        }
    }
}
