/*
 * Drives a device console over a serial port. IsConnect tries every port name at 9600 and then
 * 115200 baud, opens a SerialPort and runs a login sequence that sends carriage returns, the user
 * name, the password and the enable password through SendResponse. SendResponse stores the
 * expected prompt symbol, the timeout and the mode flags in base-class fields before it writes, so
 * the DataReceived handler, which passes each received chunk to ReceiveDataOperation, works
 * against the command in flight. Close detaches both handlers and closes the port, and IsConnect
 * also uses it to undo a failed probe before the next attempt.
 */
using System.IO.Ports;
using System;
namespace ZenveLin.NetDetect.Core
{
    public class ComClient : NetAssessBaseClass
    {
        SerialPort m_SerialPort;
        /// <summary>
        /// The order matters: 9600 is tried before 115200. A login at 9600 sets the console to
        /// 115200 and then reports failure, so the next pass on the same port connects at the new
        /// speed.
        /// </summary>
        int[] m_BaudRateArray = new int[] { 9600, 115200 };
        public ComClient(ConnectObject conn)
            : base(conn)
        {
        }
        override public void SendResponse(string cmd, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false, bool isSendArrayCmd = false, TimeMonitorSendCMdCallBack monitCallBack = null,bool isEnter = true, bool isSpecialSymbol = false)
        {
            this.MonitCallBack = monitCallBack;
            // A timeout of zero or less falls back to m_maxDelaySeconds: 0 gives
            // m_maxDelaySeconds, while 10 gives 10.
            this.m_expiredTimeSeconds = expiredTimeSeconds > 0 ? expiredTimeSeconds : this.m_maxDelaySeconds;
            this.m_isEndReceive = false;
            this.m_isStartSend = true;
            this.m_isAuthCheck = isAuthCheck;
            this.m_baseSymbol = baseSymbol;
            m_isSpecialSymbol = isSpecialSymbol;
            this.m_isSendCmdArray = isSendArrayCmd;
            if (m_SerialPort != null && m_SerialPort.IsOpen)
            {
                // WriteLine appends the port's NewLine after the optional carriage return. With
                // isEnter true, "enable" goes out as "enable\r" followed by NewLine.
                m_SerialPort.WriteLine(string.Format("{0}{1}", cmd, isEnter ? "\r" : ""));
            }
        }
        /// <summary>
        /// Sends the commands one at a time and waits for "#" after each. Only the last one is sent
        /// with isSendArrayCmd false and with the monitor callback. For three commands the flags
        /// are true, true, false, and only the third gets the callback.
        /// </summary>
        override public void SendResponse(string[] cmds, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false, TimeMonitorSendCMdCallBack monitCallBack = null,bool isEnter = true, bool isSpecialSymbol = false)
        {
            for (int iIndex = 0; iIndex < cmds.Length; iIndex++)
            {
                var isSendArrayCmd = iIndex < cmds.Length - 1;
                this.SendResponse(cmds[iIndex], baseSymbol, expiredTimeSeconds, isAuthCheck, isSendArrayCmd, isSendArrayCmd ? null : monitCallBack,isEnter, isSpecialSymbol);
                this.WaitForString("#", 0);
            }
        }
        override public bool IsConnect()
        {
            String[] allPortStrings = SerialPort.GetPortNames();
            if (allPortStrings == null || allPortStrings.Length <= 0)
                return false;
            foreach (var portString in allPortStrings)
            {
                foreach (int teleNetBaudrate in m_BaudRateArray)
                {
                    try
                    {
                        m_SerialPort = new SerialPort(portString, teleNetBaudrate);
                        if (m_SerialPort.IsOpen)
                        {
                            return true;
                        }
                        try
                        {
                            // Recording stays off during the probe and is switched back on only
                            // after a login at 115200 reaches the privilege flag.
                            m_isStartSend = false;

                            IsWriteRecord = false;
                            m_SerialPort.DataReceived += new SerialDataReceivedEventHandler(m_SerialPort_DataReceived);
                            m_SerialPort.ErrorReceived += new SerialErrorReceivedEventHandler(m_SerialPort_ErrorReceived);
                            m_SerialPort.DtrEnable = true;
                            m_SerialPort.RtsEnable = true;
                            m_SerialPort.ReceivedBytesThreshold = 1;
                            m_SerialPort.DataBits = 8;
                            m_SerialPort.Parity = Parity.None;
                            m_SerialPort.StopBits = StopBits.One;

                            m_SerialPort.Open();
                            if (!StartCheckTelnetIdentity())
                            {
                                // A failed login closes this port, and continue moves on to the
                                // next baud rate, or to the next port after 115200.
                                this.Close();
                                continue;
                            }
                            return true;
                        }
                        catch (System.Exception)
                        {
                            // If Open or the handler setup throws, for example because another
                            // process holds the port, the port is closed and the loop goes on. The
                            // outer catch swallows errors from the SerialPort constructor.
                            this.Close();
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true only when three things happen: the privilege flag appears within about five
        /// seconds, the port runs at 115200, and the terminal-length command is answered with "#".
        /// </summary>
        bool StartCheckTelnetIdentity()
        {
            this.SendResponse("\r", "#", 0, false, false, null, true);
            ThreadHelper.Sleep(1000);
            this.SendResponse("\r", "#", 0, false, false, null, true);
            ThreadHelper.Sleep(1000);
            this.SendResponse("\r", "#", 0, false, false, null, true);
            ThreadHelper.Sleep(1000);
            //判断是否存在登陆用户名
            if (!this.conn.UserName.IsNullOrWhiteSpace())
            {
                if (!this.conn.Password.IsNullOrWhiteSpace())
                {
                    // If a password follows, the user name is sent with auth checking and ":" as
                    // the awaited symbol, which is the password prompt. Without a password, "#" is
                    // awaited directly.
                    this.SendResponse(this.conn.UserName, ":", 10, true, false, null, true);
                }
                else
                {
                    this.SendResponse(this.conn.UserName, "#", 10, false, false, null, true);
                }
                this.WaitForString("#", 0);
            }
            //先发送用户名，再是登陆密码
            if (!this.conn.Password.IsNullOrWhiteSpace())
            {
                string symbol = "#";
                if (!this.conn.EnablePwd.IsNullOrWhiteSpace())
                {
                    symbol = ">";
                }
                this.SendResponse(this.conn.Password, symbol, 10, true, false, null, true);
                this.WaitForString("#", 0);
            }
            //判断是否存在特权密码
            if (!this.conn.EnablePwd.IsNullOrWhiteSpace())
            {
                this.SendResponse("\r", "#", 0, false, false, null, true);
                ThreadHelper.Sleep(1000);
                this.SendResponse("enable", ":", 10, true, false, null, true);
                this.WaitForString("#", 0);
                this.SendResponse(this.conn.EnablePwd, "#", 10, true, false, null, true);
                this.WaitForString("#", 0);
            }
            // m_isHasRightFlag is not set in this file. The loop polls it once a second for up to
            // five seconds and stops early once it turns true.
            this.SendResponse("enable", "#", 0, false, false, null, true);
            for (int iIndex = 0; iIndex < 5; iIndex++)
            {
                if (this.m_isHasRightFlag)
                    break;
                ThreadHelper.Sleep(1000);
            }
            if (!this.m_isHasRightFlag)
                return false;

            //9600波特率需要修改
            if (m_SerialPort.BaudRate == 9600)
            {
                // At 9600 the console line speed is raised to 115200 and false is returned.
                // IsConnect then closes the port, and the 115200 pass logs in again at the new
                // speed.
                this.SendResponse("conf t", "#", 0, false, false, null, true);
                ThreadHelper.Sleep(300);
                this.SendResponse("line console 0", "#", 0, false, false, null, true);
                ThreadHelper.Sleep(300);
                this.SendResponse("speed 115200", "#", 0, false, false, null, true);
                ThreadHelper.Sleep(1000);
                return false;
            }
            else
            {
                IsWriteRecord = true;
            }

            this.SendResponse("     terminal length 0", "#", 3, true, false, null, true);
            if (!WaitForString("#", 0))
                return false;
            return true;
        }

        public void m_SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }
        /// <summary>
        /// Drains the input for as long as bytes remain and passes each read to
        /// ReceiveDataOperation. Any exception is swallowed, so the handler never throws back into
        /// the port's event thread.
        /// </summary>
        public void m_SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (m_SerialPort == null)
                return;
            if (!m_SerialPort.IsOpen)
                return;

            try
            {
                while (m_SerialPort.BytesToRead > 0)
                {
                    m_WaitForDatetime = DateTime.Now; //主要用来判断接受文件是否是自动退出

                    var mybyte = new byte[m_SerialPort.ReadBufferSize];
                    int readlength = m_SerialPort.Read(mybyte, 0, m_SerialPort.ReadBufferSize);
                    if (readlength > 0)
                        ReceiveDataOperation(mybyte.GetString());
                }

            }
            catch (Exception)
            {
            }
        }
        override public void Close()
        {
            // Only an open port is detached and closed. A null or already closed port is left
            // alone, so calling Close again does nothing.
            if (m_SerialPort != null)
            {
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.DataReceived -= new SerialDataReceivedEventHandler(m_SerialPort_DataReceived);
                    m_SerialPort.ErrorReceived -= new SerialErrorReceivedEventHandler(m_SerialPort_ErrorReceived);
                    m_SerialPort.Close();
                }
            }
        }
    }
}
