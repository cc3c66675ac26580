/*
 * Base for sending device commands over a connection and handling their output. Subclasses supply
 * the transport through SendResponse, WaitForString and IsConnect. ExcuteCmd runs the connection's
 * command list one entry at a time, sending each one and waiting for its output, with @sleep lines
 * acting as pauses; it then polls IsEndCollection and closes. Output reaches the connection's
 * callbacks through WriteToFile and ExcuteEndCmdHandler, tagged with CurrentCmdString, which
 * ExcuteCmd keeps up to date. Helpers handle paged output marked --more--, timed command sequences
 * and extra prompt endings.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZenveLin.NetDetect.Core
{
    public abstract class InfoGather : IInfoGather
    {
        protected int m_MaxExpiredTimeSeconds = 1200;
        protected string m_baseSymbol = "#";
        protected string m_loadSymbol = ":";
        protected string m_enableSymbol = ">";
        protected string m_cmdSleepKeyWord = "@sleep";
        /// <summary>
        /// Prompt endings recognised besides the base symbol, checked by IsExistExtendSymbol.
        /// </summary>
        protected List<string> m_extendSymbolArray = new List<string>() 
        { 
            "~ #", "ngsa-cli>", "sdk.0>", "sdk.1>", "sdk.2>", "sdk.3>", "[~] #",
            "/sbin #",
            "CANDIDATE#",
        };
        protected bool m_isSaveFirstString = false;
        protected bool isHasMoreString = false;
        protected string m_SpecialSymbol = "ngsa-cli>";
        protected bool m_isSpecialSymbol = false;
        protected int m_expiredTimeSeconds;
        public const string m_Symbols = "#";

        protected bool am = false;
        protected ConnectObject conn;

        protected IExcuteCmdCallback ExcuteCmdCallback;

        protected TimeMonitorSendCMdCallBack MonitCallBack;


        protected string CurrentCmdString
        {
            get;
            set;
        }

        public InfoGather(ConnectObject _conn)
        {
            conn = _conn;
        }

        public virtual void WriteToFile(string content)
        {
            // NUL characters are stripped only for the file callback. The collection callback gets
            // the content as received.
            conn.WriteToFileCallBack(content.Replace("\0", ""));
            conn.CollectionDevCallBack(content);

        }

        public virtual void ExcuteEndCmdHandler(StringBuilder strResult)
        {
            // Nothing is reported before a command has been set, or after ExcuteCmd resets it to
            // empty.
            if (StringHelper.IsNullOrWhiteSpace(this.CurrentCmdString))
            {
                return;
            }
            this.conn.ExcuteEndCmdStringCallBack(this, this.CurrentCmdString, strResult);

        }

        public virtual void SetCmdHasMoreString(string strRecieves)
        {
            if (strRecieves.ToLower().IndexOf("--more--") >= 0)
            {
                // This is only ever set to true here, so it stays true for later commands unless a
                // subclass clears it.
                this.IsCmdHasMoreString = true;
            }
        }

        protected bool IsCmdHasMoreString;


        public virtual bool IsHasMoreString(string strRecieves)
        {
            SetCmdHasMoreString(strRecieves);

            // Paged output: a carriage return is sent to fetch the next page and true is returned.
            // The next call without the marker also returns true once and clears the flag, so the
            // chunk after the last page still counts as paged output.
            if (strRecieves.ToLower().IndexOf("--more--") >= 0)
            {
                isHasMoreString = true;
                this.SendResponse("\r", "#");
                return true;
            }

            if (isHasMoreString)
            {
                isHasMoreString = false;
                return true;
            }
            return false;
        }

        protected void SetNoEndReceive()
        {
            this.am = false;
        }

        public virtual void ExcuteCmd()
        {
            // Cleared first so end-of-command reports are skipped when the command list is empty.
            this.CurrentCmdString = "";
            if (this.conn.CmdArray == null || this.conn.CmdArray.Length <= 0)
            {
                this.WriteToFile("没有找到设备对应的指令集");
                return;
            }

            foreach (var cmdItem in this.conn.CmdArray)
            {
                if (StringHelper.IsNullOrWhiteSpace(cmdItem.Trim()))
                {
                    continue;
                }
                // Set before the @sleep check, so a sleep line also becomes the current command.
                this.CurrentCmdString = cmdItem;

                if (CmdSleep(cmdItem))
                {
                    continue;
                }

                // Each command is sent and its output awaited before the next one, which keeps
                // commands strictly in order.
                this.SendResponse(cmdItem);

                this.WaitForString();

                this.conn.ShowProgressBar(false);

                if (conn.IsThreadSleep)
                {
                    // With IsThreadSleep on, each command gets 1 s extra, and exactly "show
                    // skbuff" gets 2 s.
                    IsSleepExtend(cmdItem);
                    ThreadHelper.Sleep(1000);
                }

                try
                {

                    // Callback failures are swallowed so one failing callback cannot stop the
                    // remaining commands.
                    if (this.ExcuteCmdCallback != null)
                    {
                        this.ExcuteCmdCallback(cmdItem);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Polls every 5 s. The base IsEndCollection returns true, so the loop only waits when
            // a subclass overrides it.
            while (!this.IsEndCollection())
            {
                ThreadHelper.Sleep(5000);
            }

            this.conn.ShowProgressBar(true);

            this.Close();
        }

        public virtual bool IsEndCollection()
        {
            return true;
        }

        public virtual void SendSpecailResponse(List<HightSwitchTime> cmds, TimeMonitorSendCMdCallBack monitCallBack = null)
        {
            int cmdsCount = 0;
            bool isSendArrayCmd;
            foreach (var hightTimeCmd in cmds)
            {
                cmdsCount++;
                isSendArrayCmd = cmdsCount < cmds.Count;
                // Every command but the last is flagged as part of an array, and only the last
                // receives monitCallBack; with three commands the callback goes with the third. A
                // positive seconds value becomes the expiry and turns isSpecialSymbol on.
                this.SendResponse(hightTimeCmd.cmd, "#", hightTimeCmd.seconds > 0 ? hightTimeCmd.seconds : 0, false, isSendArrayCmd, cmdsCount == cmds.Count ? monitCallBack : null, true, hightTimeCmd.seconds > 0);
                this.WaitForString();
                if (hightTimeCmd.seconds > 0)
                {
                    // For timed entries, SetNoEndReceive runs before a second wait of that many
                    // seconds. A non-blank endCmd is then sent without Enter, followed by a 500 ms
                    // pause.
                    this.SetNoEndReceive();

                    this.WaitForString(delaySeconds: hightTimeCmd.seconds);
                    if (!StringHelper.IsNullOrWhiteSpace(hightTimeCmd.endCmd))
                    {

                        this.SendResponse(hightTimeCmd.endCmd, "#", 0, false, false, null, false);
                        ThreadHelper.Sleep(500);
                    }
                }

            }
        }

        /// <summary>
        /// 发送 ctrl+] 退出telnet
        /// </summary>
        protected void SendControlCombinationKey()
        {
            // Both keys are sent without Enter, with a 1 s gap between them, and the call then
            // waits for #.
            this.SendResponse("\x1D", "#", 0, false, false, null, false);
            ThreadHelper.Sleep(1000);
            this.SendResponse("e", "#", 0, false, false, null, false);
            this.WaitForString("#", 0);
        }

        protected bool CmdSleep(string cmd)
        {
            if (!cmd.ToLower().Trim().StartsWith(m_cmdSleepKeyWord))
            {
                return false;
            }
            // A bare @sleep, or one whose second word is not a number, pauses for nothing but
            // still counts as handled; @sleep 5 waits 5000 ms. The match is a case-insensitive
            // prefix, so any line starting with @sleep is taken.
            var strArray = cmd.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (strArray.Length < 2)
            {
                return true;
            }
            else
            {
                int seconds;
                if (int.TryParse(strArray[1], out seconds))
                {
                    ThreadHelper.Sleep(seconds * 1000);
                }
            }
            return true;
        }

        protected void IsSleepExtend(string cmd)
        {
            if (cmd.Equals("show skbuff"))
            {
                ThreadHelper.Sleep(1000);
            }
        }

        #region 抽象方法

        public abstract void SendResponse(string cmd, string baseSymbol = "#", int expiredTimeSeconds = 0,
            bool isAuthCheck = false, bool isSendArrayCmd = false, TimeMonitorSendCMdCallBack monitCallBack = null, bool isEnter = true, bool isSpecialSymbol = false);

        public abstract void SendResponse(string[] cmds, string baseSymbol = "#", int expiredTimeSeconds = 0, bool isAuthCheck = false,
            TimeMonitorSendCMdCallBack monitCallBack = null, bool isEnter = true, bool isSpecialSymbol = false);

        public abstract bool WaitForString(string endSymbol = "#", int delaySeconds = 0);

        public abstract bool IsConnect();

        #endregion 抽象方法

        public bool IsExistExtendSymbol(string data)
        {
            foreach (var symbol in this.m_extendSymbolArray)
            {
                // Any listed prompt counts, except that when ngsa-cli> appears anywhere the data
                // must end with it. For example, "x\r\nngsa-cli>" gives true, while "ngsa-cli>
                // show ver\r\n" gives false.
                if (data.IndexOf(symbol) >= 0)
                {
                    if (data.IndexOf(this.m_SpecialSymbol) >= 0)
                    {
                        return data.EndsWith(this.m_SpecialSymbol);
                    }
                    return true;
                }
            }
            return false;
        }

        public virtual void Close()
        {
        }
    }
}
