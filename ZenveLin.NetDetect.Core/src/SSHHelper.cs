/*
 * Runs device commands over an SSH.NET interactive shell. SendResponse clears the receive buffer
 * and the completion flag am, then writes the command. OnReceivedData, raised by SSH.NET as output
 * arrives, appends to the buffer and sets am once the output ends with a prompt. WaitForString
 * polls am until a deadline. So each command needs SendResponse before WaitForString, and
 * IsConnect must succeed first, since it creates the shell.
 */
using System;
using System.Text;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// The device session over SSH: the same command loop as Telnet, in an interactive shell.
    /// </summary>
    public class SSHHelper : InfoGather
    {
        private SshClient m_client;
        private ShellStream m_shell;
        private StringBuilder m_strBuilder = new StringBuilder();
        /// <summary>
        /// False during login and enable; set just before "terminal length 0". From then on output
        /// is written to file and each completed command goes to ExcuteEndCmdHandler.
        /// </summary>
        private bool m_isWriteRecord;

        public SSHHelper(ConnectObject conn) : base(conn)
        {
        }

        /// <summary>
        /// Logs in, waits for the prompt, enters enable mode (with the enable password if one is
        /// given) and turns paging off. False on a bad port, a refused login or a missing prompt.
        /// </summary>
        public override bool IsConnect()
        {
            int port;
            // A port that is not a number fails before any connection is tried.
            if (!int.TryParse(conn.Port, out port))
            {
                return false;
            }
            try
            {
                m_client = new SshClient(conn.IP, port, conn.UserName, conn.Password);
                m_client.ConnectionInfo.Timeout = TimeSpan.FromSeconds(10);
                m_client.Connect();
                // The login prompt is awaited on ">" for 30 seconds.
                m_baseSymbol = ">";
                m_expiredTimeSeconds = 30;
                // A vt100 terminal of 200 columns and 48 rows with an 8192-byte buffer.
                m_shell = m_client.CreateShellStream("vt100", 200, 48, 0, 0, 8192);
                m_shell.DataReceived += OnReceivedData;
            }
            catch (Exception)
            {
                return false;
            }
            if (!WaitForString())
            {
                return false;
            }
            if (!StringHelper.IsNullOrWhiteSpace(conn.EnablePwd))
            {
                // The enable password prompt is awaited on its colon.
                SendResponse("enable", ":", 30);
                if (!WaitForString()) { return false; }
                SendResponse(conn.EnablePwd, "#", 30);
            }
            else
            {
                SendResponse("enable", "#", 30);
            }
            if (!WaitForString()) { return false; }
            m_isWriteRecord = true;
            SendResponse("terminal length 0", "#", 30);
            return WaitForString();
        }

        public override void SendResponse(string cmd, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false,
            bool isSendArrayCmd = false, TimeMonitorSendCMdCallBack monitCallBack = null, bool isEnter = true, bool isSpecialSymbol = false)
        {
            // The data handler takes the same lock, so clearing and appending never interleave.
            lock (m_strBuilder)
            {
                m_strBuilder.Length = 0;
                this.am = false;
            }
            this.m_baseSymbol = baseSymbol;
            // Zero or less falls back to m_MaxExpiredTimeSeconds.
            this.m_expiredTimeSeconds = expiredTimeSeconds > 0 ? expiredTimeSeconds : m_MaxExpiredTimeSeconds;
            this.CurrentCmdString = cmd;
            m_shell.Write(isEnter ? cmd + "\r" : cmd);
            m_shell.Flush();
        }

        public override void SendResponse(string[] cmds, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false,
            TimeMonitorSendCMdCallBack monitCallBack = null, bool isEnter = true, bool isSpecialSymbol = false)
        {
            // Each command is awaited before the next is sent; a timeout is not reported, and the
            // next command still goes out. Monitor callbacks are not passed on.
            foreach (var cmd in cmds)
            {
                SendResponse(cmd, baseSymbol, expiredTimeSeconds, isAuthCheck, false, null, isEnter, isSpecialSymbol);
                WaitForString();
            }
        }

        public override bool WaitForString(string endSymbol = "#", int delaySeconds = 0)
        {
            // Example: after SendResponse with 30 seconds, a call with delaySeconds 0 polls every
            // 100 ms for up to 30 seconds.
            DateTime dt = DateTime.Now.AddSeconds(delaySeconds > 0 ? delaySeconds : m_expiredTimeSeconds);
            while (!am)
            {
                if (DateTime.Now > dt)
                {
                    return false;
                }
                ThreadHelper.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// A command is done when its output ends with the prompt symbol it waits for.
        /// </summary>
        private void OnReceivedData(object sender, ShellDataEventArgs e)
        {
            string text = EncodingHelper.GetEncoding().GetString(e.Data);
            if (m_isWriteRecord)
            {
                WriteToFile(text);
            }
            lock (m_strBuilder)
            {
                m_strBuilder.Append(text);
                string received = m_strBuilder.ToString().TrimEnd();
                // Trailing whitespace is ignored. A trailing "#" always completes a command, even
                // while another symbol is awaited, and so do the extended symbols.
                if (received.EndsWith(m_baseSymbol) || received.EndsWith("#") || IsExistExtendSymbol(received))
                {
                    if (m_isWriteRecord)
                    {
                        // The handler receives the whole buffered output of the command.
                        ExcuteEndCmdHandler(m_strBuilder);
                    }
                    am = true;
                }
            }
        }

        public override void Close()
        {
            if (m_client != null && m_client.IsConnected)
            {
                m_client.Disconnect();
            }
        }
    }
}
