using System.Text;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Devices and the files written from their output use GB2312.
    /// </summary>
    public static class EncodingHelper
    {
        public static Encoding GetEncoding()
        {
            return Encoding.GetEncoding("GB2312");
        }

        public static byte[] GetBytes(string content)
        {
            return GetEncoding().GetBytes(content);
        }
    }
}
