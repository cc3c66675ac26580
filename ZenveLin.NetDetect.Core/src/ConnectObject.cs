/*
 * Carries one device's connection settings and command list, and relays progress, collected output
 * and end-of-command results to delegates the caller sets. Clients call ShowProgressBar for each
 * command and once more with isEnd, and pass output to WriteToFileCallBack. Output goes either to
 * the save file or, when a StringBuilder was given to the constructor, into that builder instead.
 */
using System; using System.Text;

namespace ZenveLin.NetDetect.Core
{
	public class ConnectObject
	{
		public ConnectObject(string ip, string port, string devType, string username, string pwd, string enablepwd, string[] cmds, string fileName, bool isShowProgressBar, StringBuilder onlyDataReturn = null)
		{
			this.IP = ip;
			this.Port = port;
			this.DevType = devType;
			this.UserName = username;
			this.Password = pwd;
			this.EnablePwd = enablepwd;
			this.CmdArray = cmds;
			this.SaveFileName = fileName;
			this.IsShowTelnetDetails = isShowProgressBar;
			this.m_currentNum = 0;
			this.m_strTotalContent = onlyDataReturn;
		}

        internal void SetPort(string port)
        {
            this.Port = port;
        }

		/// <summary>
		/// With 3 commands, the first two calls report (3,1) and (3,2). The third call reaches 3
		/// and returns without reporting, and the isEnd call reports (3,3).
		/// </summary>
		public void ShowProgressBar(bool isEnd = false)
		{
			if (isEnd)
			{
				if (this.m_currentNum != this.CmdArray.Length)
				{
					this.m_currentNum = this.CmdArray.Length;
				}
			}
			else
			{
				this.m_currentNum++;
				if (this.m_currentNum >= this.CmdArray.Length)
				{
					return;
				}
			}
			if (this.ProgressBarCallback != null)
			{
				this.ProgressBarCallback(new object[]
				{
					this.CmdArray.Length,
					this.m_currentNum
				});
			}
		}
        public void CollectionDevCallBack(string content)
        {
            if (this.SelectCollectionDevCallBack != null)
            {
                this.SelectCollectionDevCallBack(new object[]
				{
					this.IP,this.Port,content
				});
            }
        }
		public void ExcuteEndCmdStringCallBack(InfoGather Info, string cmd, StringBuilder strResult)
		{
			if (this.ExcuteEndCmdCallBack != null)
			{
                // The result is round-tripped through a temporary text file under the application
                // path, named by IP, port and time, so the callback receives it split into lines.
                // The file is deleted afterwards.
                string dicpath = string.Format("{0}{1}_{2}_{3}.txt", FileHelper.AppPath,this.IP,Port, DateTimeHelper.GetCurrentTimeFileString());
                FileHelper.WriteFile(dicpath, false, strResult.ToString());
                ThreadHelper.Sleep(100);
                string[] arrays = FileHelper.ReadFile(dicpath);
                ThreadHelper.Sleep(100);
                FileHelper.DeleteFile(dicpath);

                this.ExcuteEndCmdCallBack( Info,  cmd,arrays);
               
			}
		}

		public void ExcuteMonitorCallBackHandler(string cmd, StringBuilder strResult)
		{
		}

		public void WriteToFileCallBack(string content)
		{
			// Nothing is written or accumulated when no save file name is set, even if a
			// StringBuilder was supplied.
			if (StringHelper.IsNullOrWhiteSpace(this.SaveFileName))
			{
				return;
			}
			if (this.m_strTotalContent == null)
			{
				// The separator line is written once per object, and only when the file does not
				// already exist.
				if (!this.m_isSaveFirstString)
				{
					this.m_isSaveFirstString = true;
					bool isFullPath = false;
					if (!FileHelper.IsExist(this.SaveFileName, ref isFullPath))
					{
						FileHelper.WriteLineFile(this.SaveFileName, true, "####################");
					}
				}
				// Collapses "\r\r\n" and then doubled "\r\n" pairs into single line breaks before
				// appending.
				FileHelper.WriteFile(this.SaveFileName, true, content.Replace("\r\r\n", "\r\n").Replace("\r\n\r\n", "\r\n"));
				return;
			}
			this.m_strTotalContent.Append(content);
		}

		public BatchdataInfo GetBatchData()
		{
			BatchdataInfo result = new BatchdataInfo
			{
				m_ipAddress = this.IP,
				m_port = this.Port,
                m_devType = this.DevType,
				m_userName = this.UserName,
				m_password = this.Password,
				m_enablePwd = this.EnablePwd,
				m_fileName = this.SaveFileName,
				IsShowTelnetDetails = this.IsShowTelnetDetails
			};
			return result;
		}

		public bool IsThreadSleep
		{
			get
			{
				return this.m_isThreadSleep;
			}
			set
			{
				this.m_isThreadSleep = value;
			}
		}

		public string IP { get; private set; }

		public string Port { get; private set; }

		public string DevType { get; private set; }

		public string UserName { get; private set; }

		public string Password { get; private set; }

		public string EnablePwd { get; private set; }

		public string[] CmdArray { get; private set; }

		public string SaveFileName { get; private set; }

		public bool IsShowTelnetDetails { get; private set; }

		public ExcuteConnectionCallBack ProgressBarCallback;

        public ExcuteConnectionCallBack SelectCollectionDevCallBack;

		public IExcuteEndCmdCallBack ExcuteEndCmdCallBack;

		private int m_currentNum;

		private bool m_isSaveFirstString;

		private StringBuilder m_strTotalContent;

		private bool m_isThreadSleep;
	}
}
