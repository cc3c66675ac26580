/*
 * Reports the network as connected only when the OS sees an available network interface and the
 * ping check in PingHelper also succeeds.
 */
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 网络连接检测助手类
    /// </summary>
    public class InternetHelper
    {
        [DllImport("wininet", CharSet = CharSet.Ansi)]
        private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// 检测网络是否连接
        /// </summary>
        public static bool IsConnect()
        {
            // The && short-circuits, so the ping runs only when an interface is available, and
            // either check failing gives false.
            if (NetworkInterface.GetIsNetworkAvailable() && PingHelper.IsNetWorkConnection())
            {
                return true;
            }
            return false;
        }
    }
}
