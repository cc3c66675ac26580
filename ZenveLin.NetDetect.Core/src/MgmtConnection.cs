/*
 * Picks a management-port Telnet client by device type, connects and runs its commands. The result
 * is connectError on a failed connection and success otherwise.
 */
using System; using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    public class MgmtConnection : ConnectBase
    {
        public MgmtConnection(ConnectObject conn) : base(conn)
        {
        }
        public override NetAssessState Excute()
        {
            TelnetClient client = null;
            switch (conn.DevType)
            {
                case "高端交换机(S76/S78/S86/S12000)":
                    client = new MgmtHightSwitch(conn);
                    break;
                case "高端交换机(S78E/S86E/N18000/N18014)":
                    client = new MgmtNewHightSwitch(conn);
                    break;
                // Unlisted device types use the same client as the second label, unlike
                // TelnetConnection and COMConnection.
                default:
                    client = new MgmtNewHightSwitch(conn);
                    break;
            }
            if (!client.IsConnect()) return NetAssessState.connectError;
            client.ExcuteCmd();
            return NetAssessState.success;
        }
    }
}
