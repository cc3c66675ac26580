/*
 * Downloads rule files in the background when the server's rule version differs from the one last
 * stored locally. Start runs RuleUpdate.AutoUpdate on a thread from ThreadHelper. AutoUpdate
 * compares versions and calls UpdateFromServer, which probes a configured server root and falls
 * back to a built-in root if that fails. It then reads the file list from RuleUpdate.xml and
 * downloads each file under the application directory.
 */
using System;
using System.Net;
using System.Threading;
using System.Xml;
using ZenveLin.NetDetect.Core;
using System.IO;

namespace zenvelin
{
    public static class RuleAutoUpdate
    {
        public static void Start()
        {
            ThreadHelper.Run(new ThreadStart(new RuleUpdate().AutoUpdate));
        }
    }

    public class RuleUpdate
    {
        public void AutoUpdate()
        {
            string prevVersion = StorageHelper.ReadFirstLine(strRuleUpdateVersion);
            string curVersion = versionHelper.GetRuleUpdateVersion();
            // Equal version strings skip the update entirely. A current version that versionHelper
            // reports as default is also skipped, and nothing is written.
            if (prevVersion != curVersion)
            {
                // The version is recorded only once its files are all fetched, so a failed update
                // is tried again at the next check.
                if (!versionHelper.IsDefaultVersion(curVersion) && UpdateFromServer())
                {
                    WriteVersion(curVersion);
                }
            }
        }

        public const string strRuleUpdateVersion = "RuleUpdateVersion.txt";
        /// <summary>
        /// The line written here is what ReadFirstLine returns at the next check.
        /// </summary>
        private void WriteVersion(string version)
        {
            StorageHelper.WriteLine(strRuleUpdateVersion, false, version);
        }

        /// <summary>
        /// Returns false when neither server answers. Otherwise it returns true, unless any single
        /// file download threw; the remaining files are still attempted in that case.
        /// </summary>
        private bool UpdateFromServer()
        {
            bool retFlag = true;
            // The root comes from the AutoUpdate section, serverRootPath key, of UpdateConfig.ini
            // in the base directory.
            string serverrootPath = Ini.IniHelper.IniReadValue("AutoUpdate", "serverRootPath",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateConfig.ini"));
            string ruleUpdateXmlPath = string.Format("{0}//{1}", serverrootPath, "RuleUpdate.xml");
            HttpWebRequest req;
            // The probe only opens the response stream to confirm the XML is reachable within 2000
            // ms. XmlDocument fetches the content again below.
            try
            {
                req = WebRequest.Create(ruleUpdateXmlPath) as HttpWebRequest;
                req.Timeout = 2000;
                using (new StreamReader(req.GetResponse().GetResponseStream())) { }
            }
            catch (Exception)
            {
                // On any failure of the configured root, both the XML location and the root switch
                // together, so files come from the same server as the list.
                ruleUpdateXmlPath = "http://updates.example:8080//update//RuleUpdate.xml";
                serverrootPath = "http://updates.example:8080//update";
                try
                {
                    req = WebRequest.Create(ruleUpdateXmlPath) as HttpWebRequest;
                    req.Timeout = 2000;
                    using (new StreamReader(req.GetResponse().GetResponseStream())) { }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            var doc = new XmlDocument();
            doc.Load(ruleUpdateXmlPath);
            // Each Source/File element's name attribute is a path relative to the server root, and
            // it is reused as the local relative path.
            XmlNodeList sourceNodeList = doc.SelectNodes("Source/File");
            foreach (XmlElement item in sourceNodeList)
            {
                try
                {
                    // An exception for one file clears retFlag without stopping the loop. This
                    // includes a path rejected by GetLocalPath.
                    DownloadFromServer(item.Attributes["name"].Value, serverrootPath);
                }
                catch (Exception)
                {
                    retFlag = false;
                }
            }
            return retFlag;
        }

        /// <summary>
        /// Either returns true or throws, so a failure reaches UpdateFromServer as an exception.
        /// </summary>
        private bool DownloadFromServer(string fileName, string serverRootPath)
        {
            bool retFlag = false;
            try
            {
                string localPath = GetLocalPath(fileName);
                var MyWebClient = new WebClient();
                // The whole file is held in memory before writing. FileMode.Create overwrites any
                // existing local copy.
                byte[] pageData = MyWebClient.DownloadData(Path.Combine(serverRootPath, fileName));
                // Missing subfolders from the rule's relative path are created first.
                if (!Directory.Exists(Path.GetDirectoryName(localPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                }
                using (FileStream fs = new FileStream(localPath, FileMode.Create))
                {
                    using (var write = new BinaryWriter(fs, System.Text.Encoding.Default))
                    {
                        write.Write(pageData);
                        write.Close();
                        fs.Close();
                    }
                }
                retFlag = true;
            }
            catch (Exception e)
            {
                throw (e);
            }
            return retFlag;
        }

        /// <summary>
        /// Resolves fileName against the base directory and throws if the result falls outside it.
        /// Example: base C:\App\ with rules\a.xml gives C:\App\rules\a.xml; ..\a.xml gives
        /// C:\a.xml, which lacks the prefix and throws.
        /// </summary>
        private static string GetLocalPath(string fileName)
        {
            string basePath = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
            // The trailing separator stops a sibling folder such as C:\AppOld from passing the
            // prefix test against C:\App.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Rule file path is outside the application directory: " + fileName);
            }
            return fullPath;
        }
    }
}
