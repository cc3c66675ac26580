/*
 * Lazily builds one shared FTP configuration the first time FtpConfig is read. The address, user
 * name and password come from the first three lines of zenvelin.ini, resolved against the
 * application directory. Any missing line takes a fixed default, and all three take defaults when
 * the file is absent.
 */
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    public class ConfigHelper
    {
        #region 配置Ftp相关
        static FtpConfig m_ftpConfig = null;
        private static void SetFtpConfig()
        {
            string fileName = FileHelper.GetPath("zenvelin.ini");
            bool isFullPath = false;
            if (FileHelper.IsExist("zenvelin.ini", ref isFullPath))
            {
                string[] content = FileHelper.ReadFile(fileName);
                if (content.Length > 0)
                {
                    m_ftpConfig.m_address = content[0];
                }
                else
                {
                    m_ftpConfig.m_address = "ncp.example";
                }
                if (content.Length > 1)
                {
                    m_ftpConfig.m_username = content[1];
                }
                else
                {
                    m_ftpConfig.m_username = "<FTP_USERNAME>"; 
                }
                if (content.Length > 2)
                {
                    m_ftpConfig.m_password = content[2];
                }
                else
                {
                    m_ftpConfig.m_password = "<FTP_PASSWORD>";
                }
            }
            else
            {
                m_ftpConfig.m_address = "ncp.example";
                m_ftpConfig.m_username = "<FTP_USERNAME>";
                m_ftpConfig.m_password = "<FTP_PASSWORD>";
            }
        }

        public static FtpConfig FtpConfig
        {
            get
            {
                if (m_ftpConfig == null)
                {
                    m_ftpConfig = new FtpConfig();
                    // SetFtpConfig writes straight into m_ftpConfig's fields, so the object must
                    // exist before the call; later reads return the same instance without reading
                    // the file again.
                    SetFtpConfig();
                }
                return m_ftpConfig;
            }
        }
        #endregion
    }
}
