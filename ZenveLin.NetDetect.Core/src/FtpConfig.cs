/*
 * Holds an FTP server address, user name and password as plain strings.
 */
namespace ZenveLin.NetDetect.Core
{
    //ftp配置
    public class FtpConfig
    {
        public string m_address { get; set; }
        public string m_username { get; set; }
        public string m_password { get; set; }
    }
}
