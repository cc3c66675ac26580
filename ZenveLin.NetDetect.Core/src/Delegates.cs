namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Progress {total, current} or live text {ip, port, text} of a device session.
    /// </summary>
    public delegate void ExcuteConnectionCallBack(params object[] obj);

    public delegate void IExcuteEndCmdCallBack(InfoGather info, string cmd, string[] strResult);

    public delegate void IExcuteCmdCallback(string cmd);

    public delegate void TimeMonitorSendCMdCallBack(string cmd, string[] strResult);

    public delegate void ITimerMonitorAlertHandler(string content);

    public delegate void ITimerMonitorNULLHandler();
}
