/*
 * Contracts for device connections, the command session, timed monitors, system runners and
 * version control.
 */
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public interface IConnection
    {
        NetAssessState Excute();
    }

    public interface IInfoGather
    {
        bool IsConnect();
        void ExcuteCmd();
        /// <summary>
        /// In SSHHelper, a delaySeconds of 0 or less means waiting up to the expiry set by the last
        /// SendResponse.
        /// </summary>
        bool WaitForString(string endSymbol = "#", int delaySeconds = 0);
        void Close();
    }

    public interface IMonitorBaseClassHandler
    {
        NetAssessState StartMonitor(BatchdataInfo m_data, TelnetClient m_telnet, ITimerMonitorAlertHandler alertHandler, ITimerMonitorAlertHandler writeLog);
        bool IsExcuteEnd();
        int MaxExcuteMinute { get; }
    }

    public interface ISystemBase
    {
        void Excute();
    }

    public interface IDevVersionControlHandler
    {
        string[] ShowDevType { get; }
        bool IsCanUpdate { get; }
    }
}
