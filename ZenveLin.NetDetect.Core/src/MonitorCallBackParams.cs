/*
 * Bundles a command, its output lines and the monitor callback.
 */
namespace ZenveLin.NetDetect.Core
{
    public class MonitorCallBackParams
    {
        public string cmd;
        public string[] strResult;
        public TimeMonitorSendCMdCallBack m_MonitCallBack;
    }
}
