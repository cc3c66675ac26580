/*
 * Telnet session over a raw TCP socket. IsConnect starts an asynchronous connect, waits up to 10 s
 * for the banner, then runs StartCheckTelnetIdentity, which sends the user name, password and
 * enable password and then a "terminal length 0" command. Received bytes reach OnReceivedData,
 * which decodes them, learns the prompt from pre-login text, writes command output to the record
 * and appends it to m_strBuilder; when IsEndReceiveString matches, it sets the am flag that
 * WaitForString polls. SendResponse sets the expected symbol, timeout and mode flags before each
 * send, so it must come before the matching WaitForString. The end-of-command monitor callback is
 * handed over through a per-IP-and-port temp file and run on worker threads.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// telnet登录
    /// </summary>
    public class TelnetClient : InfoGather
    {
        #region 变量
        private Socket CurSocket;
        private AsyncCallback callbackProc;
        /// <summary>
        /// False until the first SendResponse; IsConnect resets it so that banner text feeds prompt
        /// learning.
        /// </summary>
        private bool m_isStartSend;
        private bool m_isAuthCheck;
        private bool m_isSendCmdArray;
        private string m_startString = "";
        private string m_endString = "";
        private string m_endStringPre = "";
        private string m_endStringEnd = "";
        private string strRecieves = "";
        private System.Text.StringBuilder m_strBuilder = new System.Text.StringBuilder();
        private System.Text.StringBuilder m_strBuilderCopy = new System.Text.StringBuilder();
        public Boolean IsWriteRecord { get; set; }
        #endregion

        #region 监控回调变量
        /// <summary>
        /// Lets only one monitor callback run be active at a time; it is set under
        /// m_ExcuteMonitorHandlerLock.
        /// </summary>
        private bool m_isExcuteMonitorHandler;
        private object m_threadExcuteMonitorLock = new object();
        private string m_filetmpPath = "";
        private object m_ExcuteMonitorHandlerLock = new object();
        #endregion
        public TelnetClient(ConnectObject conn)
            : base(conn)
        { }

        #region 协议发送数据
        public override void SendResponse(string cmd, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false,
            bool isSendArrayCmd = false, TimeMonitorSendCMdCallBack monitCallBack = null, bool isEnter = true, bool isSpecialSymbol = false)
        {
            // Only sends that end with Enter replace MonitCallBack, so an end command sent with
            // isEnter false keeps the callback of the command it ends.
            if (isEnter)
            {
                MonitCallBack = monitCallBack;
            }

            // A timeout of zero or less means m_MaxExpiredTimeSeconds.
            this.m_expiredTimeSeconds = expiredTimeSeconds > 0 ? expiredTimeSeconds : m_MaxExpiredTimeSeconds;
            // am is cleared before the send, so WaitForString waits for this command's reply
            // rather than an earlier one.
            this.am = false;
            this.m_isStartSend = true;
            this.m_isAuthCheck = isAuthCheck;
            this.m_baseSymbol = baseSymbol;
            this.m_isSendCmdArray = isSendArrayCmd;
            this.CurrentCmdString = cmd;
            this.m_isSpecialSymbol = isSpecialSymbol;
            Boolean isendStr = false;
            // "reboot\r" is sent as "reboot\r", and about 1 s later "\r" follows through a second
            // SendResponse, which sends "\r\r". That second call passes no callback with isEnter
            // true, so it sets MonitCallBack to null. The cmd != "\r" test stops the recursion.
            if (cmd != "\r" && cmd.EndsWith("\r"))
            {
                isendStr = true;
                cmd = cmd.TrimEnd("\r".ToCharArray());
            }
            byte[] arrStr = EncodingHelper.GetEncoding().GetBytes(isEnter ? String.Format("{0}\r", cmd) : cmd);
            CurSocket.Send(arrStr);
            if (isendStr)
            {
                System.Threading.Thread.Sleep(1000);
                SendResponse("\r", "#", 0, false, false, null, true);
            }
        }

        /// <summary>
        /// Every command but the last is sent as part of an array with no callback, and the last
        /// one gets monitCallBack. Each send waits for its reply before the next one, and a timeout
        /// does not stop the loop.
        /// </summary>
        public override void SendResponse(string[] cmds, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false, TimeMonitorSendCMdCallBack monitCallBack = null,
            bool isEnter = true, bool isSpecialSymbol = false)
        {
            for (int i = 0; i < cmds.Length; i++)
            {
                var isSendArrayCmd = i < cmds.Length - 1;
                SendResponse(cmds[i], baseSymbol, expiredTimeSeconds, isAuthCheck, isSendArrayCmd, isSendArrayCmd ? null : monitCallBack, isEnter, isSpecialSymbol);
                WaitForString();
            }
        }
        #endregion

        #region 等待接收数据结束
        public override bool WaitForString(string endSymbol = "#", int delaySeconds = 0)
        {
            // Returns true as soon as am is set, and false once the timeout runs out; the timeout
            // is delaySeconds or else the value from the last SendResponse. Unlike
            // NetAssessBaseClass.WaitForString, it does not then wait for the line to go quiet.
            ThreadHelper.Sleep(300);
            DateTime dt = DateTime.Now.AddSeconds(delaySeconds > 0 ? delaySeconds : m_expiredTimeSeconds);
            while (!am)
            {
                if (System.DateTime.Now > dt)
                {
                    return false;
                }
                ThreadHelper.Sleep(100);
            }

            return true;
        }
        #endregion

        #region 是否telnet连接
        public override bool IsConnect()
        {
            // Both flags are reset, so everything received until login completes is treated as
            // banner and feeds prompt learning.
            m_isStartSend = false;
            IsWriteRecord = false;
            IPAddress ip;
            int port;
            // Only literal IPv4 addresses and numeric ports get through; anything else returns
            // false before a socket is made.
            if (!IPAddress.TryParse(conn.IP, out ip))
            {
                return false;
            }
            if (!int.TryParse(conn.Port, out port))
            {
                return false;
            }
            try
            {
                CurSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint iep = new IPEndPoint(ip, port);

                // The connect returns at once; ConnectCallback starts receiving, and the loop
                // below waits for the banner.
                CurSocket.Blocking = false;

                CurSocket.BeginConnect(iep, new AsyncCallback(ConnectCallback), CurSocket);
            }
            catch (Exception ex)
            {
                return false;
            }

            int seconds = 10;
            //等待设备弹出登录信息
            DateTime dt = DateTime.Now.AddSeconds(seconds);
            // Waits up to 10 s, ending early when the learned end string contains the base symbol,
            // or when it is still blank and the banner contains the login symbol.
            while (m_endString.IndexOf(m_baseSymbol) < 0)
            {
                if (StringHelper.IsNullOrWhiteSpace(m_endString) && m_startString.IndexOf(m_loadSymbol) >= 0)
                {
                    break;
                }

                if (DateTime.Now > dt)
                {
                    return false;
                }

                System.Threading.Thread.Sleep(100);
            }

            return StartCheckTelnetIdentity();
        }

        /// <summary>
        /// 检查telnet身份
        /// </summary>
        private bool StartCheckTelnetIdentity()
        {
            // When a password will follow, the user name waits for "Password:" in authentication
            // mode; otherwise it waits for '#'.
            if (!StringHelper.IsNullOrWhiteSpace(conn.UserName))
            {
                if (!StringHelper.IsNullOrWhiteSpace(conn.Password))
                {
                    SendResponse(conn.UserName, "Password:", 30, true, false, null);
                }
                else
                {
                    SendResponse(conn.UserName, "#", 30, false, false, null);
                }
                if (!WaitForString())
                {
                    return false;
                }
            }
            if (!StringHelper.IsNullOrWhiteSpace(conn.Password))
            {
                string baseSymbol = "#";
                // With an enable password, the password step expects the '>' prompt, otherwise the
                // '#' prompt.
                if (!StringHelper.IsNullOrWhiteSpace(conn.EnablePwd)) { baseSymbol = ">"; }
                SendResponse(conn.Password, baseSymbol, 30, true, false, null);
                if (!WaitForString()) { return false; }
            }

            if (!StringHelper.IsNullOrWhiteSpace(conn.EnablePwd))
            {
                SendResponse("enable", ":", 30, true, false, null);
                if (!WaitForString()) { return false; }
                SendResponse(conn.EnablePwd, "#", 30, true, false, null);
                if (!WaitForString()) { return false; }
            }
            // This "enable" is sent without a wait. IsWriteRecord turns on right after, so output
            // that arrives from here on is written to the record.
            SendResponse("enable", "#", 0);
            IsWriteRecord = true;
            SendResponse("     terminal length 0", "#", 30, true, false, null);
            // Login counts as successful only if the reply to this last command ends within 30 s.
            if (!WaitForString()) { return false; }
            return true;
        }
        #endregion

        #region 连接核心逻辑

        //连接的回调方法
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket handler = (Socket)ar.AsyncState;

                // The receive loop starts only if the socket is connected; otherwise nothing
                // happens and IsConnect times out waiting for the banner.
                if (handler.Connected)
                {
                    uc_CommsStateObject state = new uc_CommsStateObject();
                    state.Socket = handler;
                    //设置收到数据后的回调句柄
                    callbackProc = OnReceivedData;
                    handler.BeginReceive(state.Buffer, 0, state.Buffer.Length, 0, callbackProc, state);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        //收到数据后的回调方法
        private void OnReceivedData(IAsyncResult ar)
        {
            try
            {
                uc_CommsStateObject state = (uc_CommsStateObject)ar.AsyncState;

                int read = 0;
                try
                {
                    // If EndReceive throws, read stays 0, so the else branch shuts down and closes
                    // the socket; a disposed-object message closes it once before that.
                    read = state.Socket.EndReceive(ar);
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToString().Contains("无法访问已释放的对象。"))
                    {
                        state.Socket.Close();
                    }
                }
                // Each chunk is decoded on its own with the helper's encoding, trimmed of trailing
                // NULs, and used both for the record and for the buffer.
                if (read > 0)
                {
                    strRecieves = EncodingHelper.GetEncoding().GetString(state.Buffer, 0, read).TrimEnd("\0".ToCharArray());
                    if (!IsFirstSendData(strRecieves.TrimEnd("\0".ToCharArray())) && !IsHasMoreString(strRecieves))
                    {
                        WriteToFile(strRecieves);
                    }
                    m_strBuilder.Append(strRecieves);
                    //是否接收命令数据结束
                    if (IsEndReceiveString(m_strBuilder.ToString(), m_isSpecialSymbol))
                    {
                        // Inside a command array, the buffer keeps growing and no handler runs,
                        // but am is still set so the next array command can go out.
                        if (!m_isSendCmdArray)
                        {
                            //执行命令结束后的处理器
                            ExcuteEndCmdHandler(m_strBuilder);
                            //执行线程监控中的回调函数
                            ThreadExcuteMonitorHandler();
                            m_strBuilder.Length = 0;
                        }
                        // Cleared together with setting am, so the next command starts with
                        // IsCmdHasMoreString false.
                        IsCmdHasMoreString = false;
                        am = true;
                    }
                    // The next receive is queued only after this chunk has been handled, so chunks
                    // are processed one at a time and in order.
                    state.Socket.BeginReceive(state.Buffer, 0, state.Buffer.Length, 0, new AsyncCallback(OnReceivedData), state);
                }
                else
                {
                    // A zero-byte read means the peer has closed; Shutdown errors are ignored and
                    // the socket is then closed.
                    try
                    {
                        state.Socket.Shutdown(SocketShutdown.Both);
                    }
                    catch (Exception ex)
                    {
                    }
                    state.Socket.Close();
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        #region 执行线程监控中的回调函数
        /// <summary>
        /// 执行线程监控中的回调函数
        /// </summary>
        private void ThreadExcuteMonitorHandler()
        {
            if (MonitCallBack == null) { return; }
            string[] result = null;
            lock (m_threadExcuteMonitorLock)
            {
                m_filetmpPath = string.Format("{0}{1}_{2}.txt", FileHelper.AppPath, conn.IP, conn.Port);
                FileHelper.WriteFile(m_filetmpPath, true, m_strBuilder.ToString());
            }
            // The delegate is cloned into the parameters, so a later SendResponse that replaces
            // MonitCallBack does not change which callback this run invokes.
            var monitParams = new MonitorCallBackParams { cmd = this.CurrentCmdString, strResult = result, m_MonitCallBack = (TimeMonitorSendCMdCallBack)MonitCallBack.Clone() };
            ThreadHelper.Run(ExcuteMonitorHandler, monitParams);
        }

        private void ExcuteMonitorHandler(object obj)
        {
            if (m_isExcuteMonitorHandler) { return; }
            lock (m_ExcuteMonitorHandlerLock)
            {
                if (m_isExcuteMonitorHandler) { return; }
                m_isExcuteMonitorHandler = true;
            }

            ThreadHelper.Run(ExcuteMonitorHandlerCoreOperation, obj);
        }

        private void ExcuteMonitorHandlerCoreOperation(object obj)
        {
            MonitorCallBackParams monitParams = (MonitorCallBackParams)obj;
            if (monitParams == null)
            {
                m_isExcuteMonitorHandler = false;
                return;
            }
            // The 1 s pause lets later writes reach the temp file before it is read and deleted;
            // NetAssessBaseClass pauses 2 s here.
            ThreadHelper.Sleep(1000);
            var strResults = FileHelper.ReadFile(m_filetmpPath);
            ThreadHelper.Sleep(100);
            FileHelper.DeleteFile(m_filetmpPath);
            ThreadHelper.Sleep(100);
            m_isExcuteMonitorHandler = false;
            monitParams.strResult = strResults;
            // The file's lines replace the null strResult before the cloned callback runs; the
            // flag is already cleared, so a new run may start meanwhile.
            monitParams.m_MonitCallBack.Invoke(monitParams.cmd, monitParams.strResult);
        }
        #endregion

        #region 线程处理
        /// <summary>
        /// Invokes the cloned callback directly with the result already in the parameters, with no
        /// temp file and no pause.
        /// </summary>
        private void ThreadCoreOperation(object obj)
        {
            MonitorCallBackParams monitParams = (MonitorCallBackParams)obj;
            if (monitParams == null)
            {
                m_isExcuteMonitorHandler = false;
                return;
            }
            monitParams.m_MonitCallBack.Invoke(monitParams.cmd, monitParams.strResult);
        }
        #endregion 

        #region 是否开始接收命令数据
        /// <summary>
        /// 判定第一次接收字符串是否有登录字符串头信息
        /// </summary>
        private bool IsFirstSendData(string strRecieves)
        {
            if (!m_isStartSend || !IsWriteRecord)
            {
                m_startString = strRecieves;
                if (m_endString == null || m_endString == "" || m_endString == m_baseSymbol)
                {
                    SetEndString(GetTelnetEndSymbol(strRecieves));
                }
                return true;
            }
            return false;
        }

        private void SetEndString(string endString)
        {
            if (StringHelper.IsNullOrWhiteSpace(endString) || endString.IndexOf("#") < 0)
            {
                return;
            }
            // Unlike NetAssessBaseClass.SetEndString, any candidate that contains '#' is accepted,
            // even the bare base symbol.
            m_endString = endString;
            if (m_endString.Length > 1)
            {
                m_endStringPre = m_endString.Substring(0, m_endString.Length - 1);
                m_endStringEnd = m_endString.Substring(m_endString.Length - 1, 1);
            }
        }

        /// <summary>
        /// 获取telnet登录回显字符串
        /// </summary>
        private string GetTelnetEndSymbol(string str)
        {
            // Returns the first space- or line-separated token that contains the base symbol. For
            // example, "login ok\r\nSwitch# " gives "Switch#".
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
        #region 接收数据是否结束
        /// <summary>
        /// 接收数据是否结束
        /// </summary>
        /// <param name="strRecieve">接收数据</param>
        /// <returns>结束标示true，其他false</returns>
        private bool IsEndReceiveString(string strRecieve, bool isSpecialSymbol)
        {
            // In special-symbol mode only the extended symbol ends a reply; the prompt alone does
            // not.
            if (isSpecialSymbol)
            {
                if (IsExistExtendSymbol(strRecieve))
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (IsExistExtendSymbol(strRecieve))
                {
                    return true;
                }
                if (m_isAuthCheck)
                {
                    if (m_baseSymbol != m_enableSymbol && strRecieve.IndexOf(m_enableSymbol) >= 0)
                    {
                        return true;
                    }
                    // Whether the output contains the base symbol, in any letter case.
                    return strRecieve.IndexOf(m_baseSymbol) >= 0 || strRecieve.ToLower().IndexOf(m_baseSymbol.ToLower()) >= 0;
                }
                if (strRecieve.IndexOf(m_endString) >= 0)
                {
                    if (strRecieve.TrimEnd("\0".ToCharArray()).Replace("\r", "").Replace("\n", "").Trim().EndsWith(m_endString))
                    {
                        return true;
                    }
                }
                if (m_endString.Length < 2)
                {
                    return false;
                }
                if (strRecieve.IndexOf(m_endStringPre) >= 0)
                {
                    // Both branches yield the base symbol's value, and a match at index 0 does not
                    // count.
                    if (strRecieve.IndexOf(m_endStringEnd != m_baseSymbol ? m_baseSymbol : m_endStringEnd) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        #endregion
        #endregion

        private class uc_CommsStateObject
        {
            public Socket Socket;
            public byte[] Buffer;

            public uc_CommsStateObject()
            {
                // Every receive on the socket reads at most 8192 bytes into this one buffer, which
                // is reused for each read.
                Buffer = new byte[8192];
            }
        }
    }
}
