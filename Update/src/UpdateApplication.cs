/*
 * Checks an update server, refreshes the program folder, then starts the main program again. When
 * the form loads, StartUpdate is queued on the UI thread. UpdateFromServer reads the manifest and
 * server addresses from UpdateConfig.ini through IniHelper. If the configured manifest does not
 * answer, it falls back to a fixed server. It then downloads every file the manifest lists,
 * recording a status text per file name in a shared dictionary. StartUpdate prints those entries
 * in lblMsg and may ask the user; RestartMainProgram then launches the main program with the
 * argument "auto" and ends this process.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Xml;
using Ini;

namespace Update
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class UpdateApplication : Form
    {
        /// <summary>
        /// 有参构造
        /// </summary>
        /// <param name="isResultTips">是否在提示当前是新版本</param>
        /// <param name="isAutoUpdate"></param>
        public UpdateApplication(bool isResultTips,bool isAutoUpdate)
        {
            InitializeComponent();
            m_isShowNewVersion = isResultTips;
            m_isAutoUpdate = isAutoUpdate;
            IsMdiContainer = true;
            // Turns off the WinForms check that throws when a control is touched from a thread
            // other than the one that created it.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        public string NewVersion { get; set; }

        /// <summary>
        /// Null or empty leaves RestartMainProgram on its built-in program name.
        /// </summary>
        public string m_mainProgramName = "";
        /// <summary>
        /// Only read when the manifest lists no files and updating is not automatic: then true
        /// shows a latest-version box before the restart.
        /// </summary>
        public bool m_isShowNewVersion;

        /// <summary>
        /// True skips both message boxes in StartUpdate and restarts straight away.
        /// </summary>
        public bool m_isAutoUpdate = true;

        /// <summary>
        /// Returns false when neither server answers or when any download throws. On a download,
        /// dic collects one line of text per file, keyed by the manifest name; on connection
        /// failure it holds a single server entry.
        /// </summary>
        private bool UpdateFromServer(ref Dictionary<string, string> dic)
        {
            bool isAllOk = true;
            bool isOK = false;
            // Both settings come from section AutoUpdate of UpdateConfig.ini in the program
            // folder; the manifest address must be a URL that WebRequest can open.
            string xmlPath = IniHelper.IniReadValue("AutoUpdate", "AutoXmlPath", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateConfig.ini"));
            string serverRootPath = IniHelper.IniReadValue("AutoUpdate", "serverRootPath", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateConfig.ini"));
            try
            {
                HttpWebRequest httpWebRequest = WebRequest.Create(xmlPath) as HttpWebRequest;
                httpWebRequest.Timeout = 2000;
                // The probe only checks that a response arrives within 2 seconds; the body is
                // never read. Any exception, including a malformed URL from the ini file, switches
                // to the fallback server.
                using (new StreamReader(httpWebRequest.GetResponse().GetResponseStream())) { }
                
            }
            catch 
            {
                xmlPath = "http://updates.example:8080//update//AutoUpdate.xml";
                serverRootPath = "http://updates.example:8080//update";
                try
                {
                    HttpWebRequest httpWebRequest2 = WebRequest.Create(xmlPath) as HttpWebRequest;
                    httpWebRequest2.Timeout = 2000;
                    using (new StreamReader(httpWebRequest2.GetResponse().GetResponseStream())) { }
                }
                catch
                {
                    // With no server reachable, nothing is downloaded and StartUpdate shows this
                    // single entry under the failure heading.
                    dic.Add("更新服务器", "连接超时");
                    return false;
                }
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, a DTD or external entity in the manifest is not fetched. Load
            // downloads the manifest a second time, and its exceptions pass up to StartUpdate.
            doc.XmlResolver = null;
            doc.Load(xmlPath);
            // The path is relative to the document, so the root element must be Source; every File
            // child needs a name attribute.
            XmlNodeList fileNodes = doc.SelectNodes("Source/File");
            
            int fileCount = fileNodes.Count;
            // The bar counts files, not bytes: with 4 files it steps 1, 2, 3, 4 whatever each
            // outcome.
            progressBar1.Maximum = fileCount;
            progressBar1.Value = 0;
            int count = 0;

            foreach (XmlElement fileNode in fileNodes)
            {
                count++;
                try
                {
                    isOK = DownloadFromServer(fileNode.Attributes["name"].Value, serverRootPath);
                }
                catch (Exception ex)
                {
                    isAllOk = false;
                    dic.Add(fileNode.Attributes["name"].Value, ex.Message);
                }
                // A file whose download threw already holds its exception message, so only the
                // other files get a status here.
                if (!dic.ContainsKey(fileNode.Attributes["name"].Value))
                    dic.Add(fileNode.Attributes["name"].Value, isOK ? "更新成功" : "更新失败");
                progressBar1.Value = count;
            }

            return isAllOk;
        }

        /// <summary>
        /// Returns true or throws. The name is checked against the program folder before any
        /// network call. The whole file is then fetched into memory and written over any local
        /// copy, creating its directory when needed.
        /// </summary>
        private bool DownloadFromServer(string fileName, string serverRootPath)
        {
            bool isOK = false;
            try
            {
                string localPath = ResolveLocalPath(fileName);
                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    // The download address is serverRootPath and fileName joined with
                    // Path.Combine.
                    byte[] fileByte = wc.DownloadData(Path.Combine(serverRootPath, fileName));
                    if (!Directory.Exists(Path.GetDirectoryName(localPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                    }

                    using (FileStream fs = new FileStream(localPath, FileMode.Create))
                    {
                        // BinaryWriter.Write(byte[]) writes the bytes unchanged; the encoding only
                        // affects strings.
                        using (BinaryWriter bw = new BinaryWriter(fs, Encoding.Default))
                        {
                            bw.Write(fileByte);
                            bw.Close();
                            fs.Close();
                        }
                    }
                    isOK = true;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
            return isOK;
        }

        /// <summary>
        /// Maps a manifest name to a full path under the program folder and throws IOException for
        /// any name that resolves outside it.
        /// </summary>
        private static string ResolveLocalPath(string fileName)
        {
            string baseDir = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
            // The trailing separator keeps the prefix test from accepting a sibling: with base
            // C:\app\, the name ..\app2\x.dll resolves to C:\app2\x.dll, which does not start with
            // C:\app\ and is refused (case is ignored in the test).
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("文件路径超出程序目录: " + fileName);
            return fullPath;
        }

        private void RestartMainProgram()
        {
            string mainProgramName = "网络健康检查.exe";
            if (m_mainProgramName != null && m_mainProgramName.Length > 0)
            {
                mainProgramName = m_mainProgramName;
            }
            // The main program is started from the program folder with the argument "auto", and
            // Exit ends the updater at once, so nothing after a call to this method runs.
            Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,mainProgramName),"auto"));
            Environment.Exit(0);
        }

        private void UpdateApplication_Load(object sender, EventArgs e)
        {
            lblMsg.ReadOnly = true;
            // Under Mono the form may not be drawn from another thread: the update runs on the UI thread once it is shown.
            BeginInvoke(new MethodInvoker(StartUpdate));
        }

        /// <summary>
        /// 开始更新
        /// </summary>
        private void StartUpdate()
        {
            Thread.Sleep(10);
            Dictionary<string,string> dic = new Dictionary<string,string>();
            bool isOK = false;
            string ErrMsg = string.Empty;
            try
            {
                // Any exception from outside the per-file handling, such as a manifest that fails
                // to load, is kept in ErrMsg with isOK still false.
                isOK = UpdateFromServer(ref dic);
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
            }
            if (isOK)
            {
                // Count is above zero when the manifest listed files; an empty manifest is treated
                // as already up to date.
                if (dic.Count > 0)
                {
                    lblMsg.SelectionColor = Color.Red;
                    lblMsg.SelectedText = "更新成功\n";
                    progressBar1.Hide();
                    foreach (string str in dic.Keys)
                    {
                        lblMsg.AppendText(str + "\t" + dic[str] + "\n");
                    }
                    // On Cancel the form stays open showing the list, and the main program is not
                    // started.
                    if (m_isAutoUpdate || MessageBox.Show("恭喜您升级成功,启动新程序?", "信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        RestartMainProgram();
                        return;
                    }
                }
                else if(m_isAutoUpdate || (!m_isShowNewVersion || (m_isShowNewVersion && MessageBox.Show("当前已经是最新版本！", "恭喜", MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)))
                {
                    // Reached in automatic mode, with tips turned off, or once the OK-only box
                    // returns OK.
                    RestartMainProgram();
                }
            }
            else
            {
                // Failure path: lists each recorded entry and the caught exception text, waits one
                // second, then restarts the main program without asking.
                progressBar1.Hide();
                lblMsg.Text = "";
                lblMsg.SelectionColor = Color.Red;
                lblMsg.SelectedText = "更新失败\n";
                foreach (string str in dic.Keys)
                {
                    lblMsg.AppendText(str + "\t" + dic[str] + "\n");
                }
                lblMsg.AppendText(ErrMsg);
                Thread.Sleep(1000);
                RestartMainProgram();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Cycles the bar through 1 to 100, resetting when it reaches 100.
            if (this.progressBar1.Value == 100)
                this.progressBar1.Value = 0;
            this.progressBar1.Value += 1;
        }
    }
}
