/*
 * Base for monitors that run one check against a device. StartMonitor stores the target, the
 * telnet connection and two handlers, then runs the subclass's Excute on the calling thread.
 * Excute issues commands through Send or SendSpecial. Each of these first tries
 * MonitorBaseContainer's stored data and uses the live telnet connection only when that path
 * declines. Results reach the caller's callback, and WriteLog passes messages to the log handler
 * and, for some messages, to the alert handler.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenveLin.NetDetect.Core
{
    public abstract class MonitorBaseClass : IMonitorBaseClassHandler
    {
        //监控上限报警处理
        ITimerMonitorAlertHandler MonitorAlertHandler;

        //监控写入日志
        ITimerMonitorAlertHandler MonitorWriteLog;

        // 目标地址
        protected BatchdataInfo data
        {
            // The setter is private, so only StartMonitor assigns the target.
            get;
            private set;
        }

        //当前使用连接
        private TelnetClient telnet;

        #region 监控线程执行入口
        /// <summary>
        /// 监控线程执行入口
        /// </summary>
        /// <param name="m_data"></param>
        /// <param name="m_telnet"></param>
        /// <param name="alertHandler"></param>
        /// <param name="writeLog"></param>
        public NetAssessState StartMonitor(
            BatchdataInfo m_data,
            TelnetClient m_telnet,
            ITimerMonitorAlertHandler alertHandler,
            ITimerMonitorAlertHandler writeLog)
        {
            this.data = m_data;
            this.telnet = m_telnet;
            // Reset before Excute so that IsExcuteEnd reports false until the subclass sets IsEnd.
            IsEnd = false;
            this.MonitorAlertHandler = alertHandler;
            this.MonitorWriteLog = writeLog;

            // Runs synchronously, so StartMonitor returns success only after Excute returns.
            Excute();

            return NetAssessState.success;
        }
        #endregion

        //是否执行完毕
        public bool IsEnd
        {
            get;
            // The protected setter lets a subclass mark completion from inside Excute.
            protected set;
        }
        //是否线程执行完毕并结束
        public bool IsExcuteEnd()
        {
            return IsEnd;
        }

        //最大执行的运行时间
        public abstract int MaxExcuteMinute
        {
            get;
        }

        //执行命令
        public abstract void Excute();

        /// <summary>
        /// Sentinel appended as the last command on the stored-data path. The callback on that path
        /// receives it as its command argument.
        /// </summary>
        string EndCmd = "hellokitty";

        /// <summary>
        /// 发送简单命令
        /// </summary>
        /// <param name="strcmd"></param>
        /// <param name="callback"></param>
        public void Send(string strcmd, TimeMonitorSendCMdCallBack callback)
        {
            string[] cmds = new string[] { strcmd };
            Send(cmds, callback);
        }

        /// <summary>
        /// 发送多条命令
        /// </summary>
        /// <param name="strcmds"></param>
        /// <param name="callback"></param>
        public void Send(string[] strcmds, TimeMonitorSendCMdCallBack callback)
        {
            //页面式显示警告
            if (SendSimila(strcmds, callback))
            {
                // Stored data answered the commands, so nothing goes over telnet.
                return;
            }

            //telnet实时监控是
            SendTelnet(strcmds, callback);
        }

        public void SendSpecial(List<HightSwitchTime> cmds, TimeMonitorSendCMdCallBack callback)
        {
            //页面式显示警告,相似数据支持，增加了开始和结束时间
            if (SendSimilaExtend(cmds, callback))
            {
                return;
            }

            // With no connection, the commands are dropped and the callback is never invoked.
            if (telnet == null)
            {
                return;
            }

            telnet.SendSpecailResponse(cmds, callback);
        }


        /// <summary>
        /// 命令通过telnet发送
        /// </summary>
        /// <param name="strCmds"></param>
        /// <param name="callback"></param>
        private void SendTelnet(string[] strCmds, TimeMonitorSendCMdCallBack callback)
        {
            if (telnet == null)
            {
                return;
            }

            // Sends the commands expecting the "#" prompt, then blocks on WaitForString for "#"
            // before returning.
            this.telnet.SendResponse(strCmds, @"#", 0, false, callback, true, false);
            this.telnet.WaitForString(@"#", 0);
        }

        /// <summary>
        /// 发送带开始结束时间的相似命令
        /// </summary>
        /// <param name="cmds"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        private bool SendSimilaExtend(List<HightSwitchTime> cmds, TimeMonitorSendCMdCallBack callback)
        {
            List<string> listcmds = new List<string>();

            foreach (HightSwitchTime item in cmds)
            {
                // Only each item's cmd is passed on; the start and end times play no part on the
                // stored-data path.
                listcmds.Add(item.cmd);
            }

            return SendSimila(listcmds.ToArray(), callback);
        }

        /// <summary>
        /// 命令通过页面式发送
        /// </summary>
        /// <param name="strcmds"></param>
        /// <param name="callback"></param>
        private bool SendSimila(string[] strcmds, TimeMonitorSendCMdCallBack callback)
        {
            // 如果不是页面发送，而是telnet发送，则直接返回
            if (!MonitorBaseContainer.IsHasSimilaData)
            {
                // Returning false sends the caller down the telnet path.
                return false;
            }

            if (strcmds == null || strcmds.Length <= 0)
            {
                // A null or empty command array also falls back to telnet instead of querying
                // stored data.
                return false;
            }

            List<string> listcmds = new List<string>();
            listcmds.AddRange(strcmds);
            // The sentinel is added only once: a list that already ends with it is left unchanged.
            if (listcmds[listcmds.Count - 1] != EndCmd)
            {
                listcmds.Add(EndCmd);
            }

            // All commands, sentinel included, are looked up together and answered as a single
            // array of lines.
            string[] strresultline = MonitorBaseContainer.GetCmdData(listcmds.ToArray());
            if (callback != null)
            {
                // The command argument is the last list entry, which is always EndCmd rather than
                // the caller's own command.
                callback.Invoke(listcmds[listcmds.Count - 1], strresultline);
            }

            // Returns true even when callback is null, so the telnet path is still skipped.
            return true;
        }
        #region 写文件操作
        /// <summary>
        /// 写文件操作
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isAppend"></param>
        /// <param name="content"></param>
        public void WriteFile(string fileName, bool isAppend, string content)
        {
            FileHelper.WriteLineFile(
                FileHelper.GetPath(fileName, false),
                isAppend, content);
        }

        #endregion

        public void MonitorAlert(string content)
        {
            // Without an alert handler, the message is dropped.
            if (this.MonitorAlertHandler != null)
            {
                this.MonitorAlertHandler(content);
            }
        }

        public void WriteLog(string content)
        {
            // The monitors write "设备：<ip>" only for a value past its alarm line: that is the alert.
            if (content.StartsWith("设备："))
            {
                MonitorAlert(content);
            }
            // Alert messages also reach the log handler, after the alert handler.
            if (this.MonitorWriteLog != null)
            {
                this.MonitorWriteLog(content);
            }
        }
    }
}
