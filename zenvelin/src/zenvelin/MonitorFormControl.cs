using System.Linq;
using System.Windows.Forms;
using zenvelin.FuncWindow.Monitor;

namespace zenvelin
{
    /// <summary>
    /// Routes the monitor's calls to the monitor screen open in the main window; an alert is shown
    /// over the main window without holding up the monitor.
    /// </summary>
    public static class MonitorFormControl
    {
        private static TimeMonitorMainForm Screen
        {
            get { return Program.MainForm == null ? null : Program.MainForm.LeftMainSplitterPanel.Controls.OfType<TimeMonitorMainForm>().FirstOrDefault(); }
        }

        public static void ClearLog()
        {
            var screen = Screen;
            if (screen != null) screen.ClearLog();
        }

        public static void RunLog(string content)
        {
            var screen = Screen;
            if (screen != null) screen.SetCurrentRunLog(content);
        }

        public static void WriteLog(string content)
        {
            var screen = Screen;
            if (screen != null) screen.WriteLog(content);
        }

        public static void ShowAlertForm(string content)
        {
            if (Program.MainForm != null)
            {
                Program.MainForm.BeginInvoke(new MethodInvoker(() => MessageBox.Show(Program.MainForm, content, "监控告警")));
            }
        }
    }
}
