/*
 * Base for probes that send commands over a terminal session and decide from the accumulated reply
 * when a command has finished. Each incoming chunk goes through ReceiveDataOperation. That method
 * stamps the time of the last data and writes the chunk to the record once sending has started and
 * recording is on. It then appends the chunk to m_strBuilder and tests the buffer with
 * IsEndReceiveString against the prompt learned by IsFirstSendData, GetTelnetEndSymbol and
 * SetEndString. When a reply ends, the end-command handler and the monitor callback run, and
 * m_isEndReceive is set for WaitForString to see. The monitor path writes the buffer to a
 * per-IP-and-port temp file, which a worker thread reads back, deletes and passes to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;


namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// NetProbe基类
    /// </summary>
    public abstract class NetAssessBaseClass : InfoGather
    {
        #region 变量
        /// <summary>
        /// Set by ReceiveDataOperation once the buffered reply matches an end condition; phase one
        /// of WaitForString polls it.
        /// </summary>
        protected bool m_isEndReceive;
        /// <summary>
        /// This class only ever sets it to true, the first time a cleaned chunk contains '#'.
        /// </summary>
        protected bool m_isHasRightFlag;
        /// <summary>
        /// While false, or while IsWriteRecord is false, IsFirstSendData treats each chunk as
        /// banner text rather than command output.
        /// </summary>
        protected bool m_isStartSend;
        protected bool m_isAuthCheck;
        /// <summary>
        /// When true, a matched end leaves the buffer growing and skips both handlers, so the
        /// output of a command sequence accumulates.
        /// </summary>
        protected bool m_isSendCmdArray;
        /// <summary>
        /// Guard that lets only one monitor callback run be in flight; it is set under
        /// m_ExcuteMonitorHandlerLock and cleared by the core operation.
        /// </summary>
        private bool m_isExcuteMonitorHandler;
        protected string m_startString = "";
        protected string m_endString = "";
        /// <summary>
        /// The prompt split into all but its last character and that last character, filled by
        /// SetEndString only for prompts longer than one character and used by the looser match in
        /// IsEndReceiveString.
        /// </summary>
        protected string m_endStringPre = "";
        protected string m_endStringEnd = "";
        protected string strRecieves = "";
        protected int m_maxDelaySeconds = 2;
        protected System.Text.StringBuilder m_strBuilder = new System.Text.StringBuilder();
        protected System.Text.StringBuilder m_strBuilderCopy = new System.Text.StringBuilder();
        public Boolean IsWriteRecord { get; set; }
        #endregion

        /// <summary>
        /// 最近一次接收数据的时间
        /// </summary>
        public DateTime m_WaitForDatetime = DateTime.Now;

        public NetAssessBaseClass(ConnectObject conn)
            : base(conn)
        { }

        #region 判定测试是否已执行完
        /// <summary>
        /// Waits for completion, then keeps waiting until no data has arrived for the timeout
        /// period, at most m_MaxExpiredTimeSeconds. The return value is true even if data keeps
        /// arriving.
        /// </summary>
        public override Boolean WaitForString(string endSymbol = "#", int delaySeconds = 0)
        {
            // Phase one polls every 100 ms until the deadline, which is delaySeconds if positive
            // and m_expiredTimeSeconds otherwise; with delaySeconds 0 and m_expiredTimeSeconds 30
            // it returns false after about 30 s.
            ThreadHelper.Sleep(300);
            DateTime dt = DateTime.Now.AddSeconds(delaySeconds > 0 ? delaySeconds : m_expiredTimeSeconds);
            while (!m_isEndReceive)
            {
                if (DateTime.Now > dt)
                {
                    return false;
                }

                ThreadHelper.Sleep(100);
            }
            int seconds = delaySeconds > 0 ? delaySeconds : m_expiredTimeSeconds;
            // A device that never falls quiet ends the wait at this bound.
            dt = DateTime.Now.AddSeconds(m_MaxExpiredTimeSeconds);
            while (DateTime.Now <= dt)
            {
                // Quiet check: with seconds 5 and the last data at time t, the loop breaks on the
                // first 2 s poll after t+5, and each received chunk moves m_WaitForDatetime
                // forward.
                if (m_WaitForDatetime.AddSeconds(seconds) < DateTime.Now)
                {
                    break;
                }

                ThreadHelper.Sleep(2000);
            }

            return true;
        }
        #endregion

        #region 特殊时间命令发送
        /// <summary>
        /// Sends the entries in order and waits after each one. Only the last entry goes out with
        /// isSendArrayCmd true and with monitCallBack; the others pass false and no callback.
        /// </summary>
        public override void SendSpecailResponse(List<HightSwitchTime> cmds, TimeMonitorSendCMdCallBack monitCallBack = null)
        {
            for (int i = 0; i < cmds.Count; i++)
            {
                var isSendArrayCmd = i >= cmds.Count - 1;
                // seconds 60 gives ts 60 and isSpecialSymbol true; seconds of 0 or less gives ts 0
                // and isSpecialSymbol false.
                var ts = cmds[i].seconds > 0 ? cmds[i].seconds : 0;
                var isSpecialSymbol = cmds[i].seconds > 0;
                var callBack = i >= cmds.Count - 1 ? monitCallBack : null;
                SendResponse(cmds[i].cmd, "#", ts, false, isSendArrayCmd, callBack, true, isSpecialSymbol);
                WaitForString();
                if (!StringHelper.IsNullOrWhiteSpace(cmds[i].endCmd))
                {
                    //执行结束命令的时候，需要立即退出监控
                    SendResponse(cmds[i].endCmd, "#", 0, false, false, null, false, false);
                    // The end command goes out with isEnter false and no wait for a prompt, so the
                    // fixed 500 ms pause is the only gap before the next entry.
                    ThreadHelper.Sleep(500);
                }
            }
        }
        #endregion

        #region  数据回显处理
        /// <summary>
        /// 判定第一次接收字符串是否有登录字符串头信息
        /// </summary>
        protected bool IsFirstSendData(string strRecieves)
        {
            // Until a send has started and recording is on, each chunk is kept as m_startString
            // and used to learn the prompt. Returning true tells ReceiveDataOperation not to write
            // that chunk to the record.
            if (!m_isStartSend || !IsWriteRecord)
            {
                m_startString = strRecieves;
                // The prompt is re-learned only while the end string is empty or is still just the
                // base symbol, so a learned prompt such as "Core#" is kept.
                if (m_endString == null || m_endString == "" || m_endString == m_baseSymbol)
                {
                    SetEndString(GetTelnetEndSymbol(strRecieves));
                }
                return true;
            }
            return false;
        }

        protected void SetEndString(string endString)
        {
            // Candidates without '#' are ignored, whatever the base symbol is.
            if (StringHelper.IsNullOrWhiteSpace(endString) || endString.IndexOf("#") < 0)
            {
                return;
            }
            // m_endString keeps its old value if the candidate lacks the base symbol at its end or
            // is the bare symbol, and the split below then runs on that old value.
            if (endString.EndsWith(m_baseSymbol) && endString != m_baseSymbol)
            {
                m_endString = endString;
            }
            // For "Core#" this gives the pre part "Core" and the end part "#"; a one-character end
            // string leaves both parts unchanged.
            if (m_endString.Length > 1)
            {
                m_endStringPre = m_endString.Substring(0, m_endString.Length - 1);
                m_endStringEnd = m_endString.Substring(m_endString.Length - 1, 1);
            }
        }

        /// <summary>
        /// 获取telnet登录回显字符串
        /// </summary>
        protected string GetTelnetEndSymbol(string str)
        {
            // Returns the first token that contains the base symbol, or the base symbol itself
            // when there is none; for example, "Welcome\r\nCore-1#" gives "Core-1#".
            if (str == null || str.Length <= 0) { return m_baseSymbol; }
            if (str.IndexOf(m_baseSymbol) < 0) { return m_baseSymbol; }
            // Line ends split too, so the word ending the line before the prompt stays apart.
            var splitArry = str.Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (splitArry.Length <= 0) { return m_baseSymbol; }
            for (int i = 0; i < splitArry.Length; i++)
            {
                if (splitArry[i].Trim().Length > 0 && splitArry[i].IndexOf(m_baseSymbol) >= 0)
                {
                    return splitArry[i].Replace(Convert.ToChar(0x0a).ToString(), "").Replace(Convert.ToChar(0x0d).ToString(), "").Trim();
                }
            }
            return m_baseSymbol;
        }
        #endregion

        #region 接收数据是否结束
        /// <summary>
        /// 接收数据是否结束
        /// </summary>
        /// <param name="strRecieve">接收数据</param>
        /// <returns>结束标示true，其他false</returns>
        protected bool IsEndReceiveString(string strRecieve)
        {
            // The checks run in order: an extended symbol first, then during authentication the
            // enable or base symbol anywhere, then the learned prompt at the very end, then a
            // looser prompt match.
            if (IsExistExtendSymbol(strRecieve))
            {
                return true;
            }
            if (m_isAuthCheck)
            {
                // During authentication any occurrence counts, not just one at the end, so a
                // "Password:" prompt ends the step wherever it shows.
                if (m_baseSymbol != m_enableSymbol && strRecieve.IndexOf(m_enableSymbol) >= 0)
                {
                    return true;
                }
                // The second test ignores letter case, so "password:" also matches a base symbol
                // of "Password:".
                return strRecieve.IndexOf(m_baseSymbol) >= 0 || strRecieve.ToLower().IndexOf(m_baseSymbol.ToLower()) >= 0;
            }
            // CR and LF are removed everywhere and NULs and spaces are trimmed before the end
            // test, so a buffer of "...\r\nCore# " ends with "Core#".
            if (strRecieve.IndexOf(m_endString) >= 0)
            {
                if (strRecieve.TrimEnd("\0".ToCharArray()).Replace("\r", "").Replace("\n", "").Trim().EndsWith(m_endString))
                {
                    return true;
                }
            }
            // A one-character end string has no separate pre and end parts, so the looser match is
            // skipped.
            if (m_endString.Length < 2)
            {
                return false;
            }
            if (strRecieve.IndexOf(m_endStringPre) >= 0)
            {
                // Both branches of the conditional yield the base symbol's value, and a match at
                // index 0 does not count; "Core" plus a later "#" is enough.
                if (strRecieve.IndexOf(m_endStringEnd != m_baseSymbol ? m_baseSymbol : m_endStringEnd) > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        protected void ReceiveDataOperation(string recieveData)
        {
            // Trailing NULs are dropped and inner NULs become spaces in the buffered copy; the raw
            // chunk is what gets written to the record.
            var _strRecieves = recieveData.TrimEnd("\0".ToCharArray()).Replace('\0', ' ');
            if (!m_isHasRightFlag && _strRecieves.IndexOf("#") >= 0)
            {
                m_isHasRightFlag = true;
            }

            // The timestamp is refreshed before and after the record write and again at the end,
            // which keeps WaitForString's quiet-period check tied to the latest activity.
            m_WaitForDatetime = DateTime.Now;
            // A chunk is written only after login, that is when IsFirstSendData returns false, and
            // only when IsHasMoreString returns false.
            if (!IsFirstSendData(_strRecieves) && !IsHasMoreString(recieveData))
            {
                WriteToFile(recieveData);
            }
            m_WaitForDatetime = DateTime.Now;
            m_strBuilder.Append(_strRecieves);
            //是否接收命令数据结束
            if (IsEndReceiveString(m_strBuilder.ToString()))
            {
                // Inside a command array no handler runs and the buffer keeps growing, but
                // m_isEndReceive is still set so the sender can move on.
                if (!m_isSendCmdArray)
                {
                    m_WaitForDatetime = DateTime.Now;
                    //执行命令结束后的处理器
                    ExcuteEndCmdHandler(m_strBuilder);
                    //执行线程监控中的回调函数
                    ThreadExcuteMonitorHandler();
                    // The buffer is cleared only after both handlers, because
                    // ThreadExcuteMonitorHandler writes its current text to the temp file.
                    m_strBuilder.Length = 0;
                }
                m_isEndReceive = true;
            }
            m_WaitForDatetime = DateTime.Now;
        }

        #region 执行线程监控中的回调函数
        private object m_threadExcuteMonitorLock = new object();
        /// <summary>
        /// 执行线程监控中的回调函数
        /// </summary>
        protected void ThreadExcuteMonitorHandler()
        {
            // With no callback, nothing is written. Otherwise the buffer goes to a file named
            // "<IP>_<Port>.txt" under the app path, and the callback runs later on a worker
            // thread; strResult stays null because the text travels through the file.
            if (MonitCallBack == null) { return; }
            string[] result = null;
            lock (m_threadExcuteMonitorLock)
            {
                m_filetmpPath = string.Format("{0}{1}_{2}.txt", FileHelper.AppPath, conn.IP, conn.Port);              
                FileHelper.WriteFile(this.m_filetmpPath, true, m_strBuilder.ToString());
            }

            var monitParams = new MonitorCallBackParams { cmd = this.CurrentCmdString, strResult = result};
            ThreadHelper.Run(ExcuteMonitorHandler, monitParams);
        }
        private string m_filetmpPath = "";
        private object m_ExcuteMonitorHandlerLock = new object();
        protected void ExcuteMonitorHandler(object obj)
        {
            // Double-checked flag: the unlocked test drops calls quickly, and the locked test lets
            // only one caller set the flag and start the core operation. Calls that arrive while a
            // run is active are dropped, not queued.
            if (m_isExcuteMonitorHandler) { return; }
            lock (m_ExcuteMonitorHandlerLock)
            {
                if (m_isExcuteMonitorHandler) { return; }
                m_isExcuteMonitorHandler = true;
            }

            ThreadHelper.Run(ExcuteMonitorHandlerCoreOperation, obj);
        }

        protected void ExcuteMonitorHandlerCoreOperation(object obj)
        {
            MonitorCallBackParams monitParams = (MonitorCallBackParams)obj;
            // The flag is cleared on both exits, so the next completed reply can start a new run.
            if (monitParams == null || MonitCallBack == null)
            {
                m_isExcuteMonitorHandler = false;
                return;
            }
            // The 2 s pause gives later writes time to reach the temp file before it is read and
            // deleted. The flag is reset before the callback, so a new run may start while this
            // callback is still executing.
            ThreadHelper.Sleep(2000);
            var strResults = FileHelper.ReadFile(m_filetmpPath);
            ThreadHelper.Sleep(100);
            FileHelper.DeleteFile(m_filetmpPath);
            ThreadHelper.Sleep(100);
            m_isExcuteMonitorHandler = false;
            MonitCallBack(monitParams.cmd, strResults);
        }

        #endregion
    }
}
