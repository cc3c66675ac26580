/*
 * Runs the monitoring loop on a thread started by StartTimerMonitor. m_run is shared between
 * callers and that thread: each start and Close increments it, and the thread checks it before
 * each round, before each monitor and during every wait, so a superseded thread exits at its next
 * check. Each round re-reads the device workbook, reuses or opens one TelnetClient per IP, runs
 * each monitor until it ends or times out, then waits. ClearLog is called at the start of each
 * round and RunLog receives progress text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    /// <summary>
    /// Real-time monitoring: every interval saved in timeMonitorInterval.ini (minutes) runs the
    /// eleven monitors, one after another, over a logged-in Telnet session to each core switch of
    /// the device workbook. Their findings go to 实时监控信息\&lt;ip&gt;-&lt;monitor&gt;.txt.
    /// </summary>
    public class TimeMonitorHelper
    {
        /// <summary>
        /// Also read by TimeMonitorSubForm; record names are "&lt;ip&gt;-&lt;monitor&gt;".
        /// </summary>
        public const string m_folder = "实时监控信息";

        public ITimerMonitorNULLHandler ClearLog;

        public ITimerMonitorAlertHandler RunLog;

        /// <summary>
        /// Each start or close makes a new run number; a monitoring thread stops when its own is
        /// no longer the current one.
        /// </summary>
        private int m_run;

        public void StartTimerMonitor(ITimerMonitorAlertHandler alert, ITimerMonitorAlertHandler writeLog)
        {
            // The captured number marks this thread; a later start or Close makes it stale.
            int run = ++m_run;
            ThreadHelper.Run(() => Monitor(run, alert, writeLog));
        }

        public void Close()
        {
            // Nothing is joined: the thread exits at its next check, after the current
            // StartMonitor call returns or within a second of a wait.
            m_run++;
        }

        /// <summary>
        /// The devices that have records, by IP.
        /// </summary>
        public List<string> GetFolderNames()
        {
            return FileHelper.GetFolderName(m_folder, false).Select(name => name.Split('-')[0]).Distinct().ToList();
        }

        private static IMonitorBaseClassHandler[] GetMonitors()
        {
            // New instances on every call, so each device in each round starts with fresh
            // monitors, always in this order.
            return new IMonitorBaseClassHandler[]
            {
                new CPU_Monitor(), new Memo_Monitor(), new SKB_Monitor(), new RDP_Monitor(), new ARP_Monitor(), new Power_Monitor(),
                new HG_Monitor(), new poePower_Monitor(), new poePort_Monitor(), new Voltage_Monitor(), new Temp_Monitor()
            };
        }

        private static bool IsCoreSwitch(BatchdataInfo data)
        {
            // Only these three device types are monitored.
            return data.m_devType == DevType.str_high || data.m_devType == DevType.str_NewHigh || data.m_devType == DevType.str_high_key;
        }

        private void Monitor(int run, ITimerMonitorAlertHandler alert, ITimerMonitorAlertHandler writeLog)
        {
            // The sessions stay logged in from round to round.
            var sessions = new Dictionary<string, TelnetClient>();
            while (run == m_run)
            {
                if (ClearLog != null) ClearLog();
                // Re-read every round, so workbook edits take effect at the next round.
                foreach (var data in ExcelHelper.Read().Where(IsCoreSwitch))
                {
                    try
                    {
                        TelnetClient telnet;
                        // A failed connection is not stored, so it is retried next round.
                        if (!sessions.TryGetValue(data.m_ipAddress, out telnet))
                        {
                            SetRunLog("正在连接 " + data.m_ipAddress);
                            telnet = new TelnetClient(new ConnectObject(data.m_ipAddress, PortHelper.GetRealPort(data.m_port), data.m_devType,
                                data.m_userName, data.m_password, data.m_enablePwd, new string[0], "", false));
                            if (!telnet.IsConnect())
                            {
                                SetRunLog(data.m_ipAddress + " 连接失败");
                                continue;
                            }
                            sessions[data.m_ipAddress] = telnet;
                        }
                        foreach (var monitor in GetMonitors())
                        {
                            // Returns at once when superseded.
                            if (run != m_run) return;
                            SetRunLog(string.Format("正在监控 {0} {1}", data.m_ipAddress, monitor.GetType().Name));
                            monitor.StartMonitor(data, telnet, alert, writeLog);
                            // Waits until IsExcuteEnd, the MaxExcuteMinute deadline or
                            // supersession, polling every 500 ms; a MaxExcuteMinute of 2 allows
                            // about 240 polls.
                            DateTime end = DateTime.Now.AddMinutes(monitor.MaxExcuteMinute);
                            while (!monitor.IsExcuteEnd() && DateTime.Now < end && run == m_run)
                            {
                                ThreadHelper.Sleep(500);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A broken session logs in again next round.
                        sessions.Remove(data.m_ipAddress);
                        SetRunLog(data.m_ipAddress + " " + ex.Message);
                    }
                }
                int interval;
                // A missing or non-numeric first line falls back to 10 minutes; "5" gives 5.
                if (!int.TryParse(StorageHelper.ReadFirstLine("timeMonitorInterval.ini"), out interval)) interval = 10;
                SetRunLog("本轮监控完成，等待下一轮");
                // Counted from the end of the round, so rounds start one interval after the
                // previous one ends, not on a fixed period.
                DateTime next = DateTime.Now.AddMinutes(interval);
                // One-second steps let Close or a new start end the wait within about a second.
                while (DateTime.Now < next && run == m_run)
                {
                    ThreadHelper.Sleep(1000);
                }
            }
        }

        private void SetRunLog(string content)
        {
            // Skipped when no handler is set.
            if (RunLog != null) RunLog(content);
        }
    }
}
