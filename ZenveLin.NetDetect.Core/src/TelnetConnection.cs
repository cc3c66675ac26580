/*
 * Chooses a Telnet client class by device type, connects and runs its commands, returning
 * connectError on a failed connection and success after the commands, whatever they produced.
 */
using System; using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    public class TelnetConnection : ConnectBase
    {
        public TelnetConnection(ConnectObject conn): base(conn)
        {
        }
        public override NetAssessState Excute()
        {
            TelnetClient client = null;
            switch (conn.DevType)
            {
                case "高端交换机(S76/S78/S86/S12000)":
                    client = new HightSwitch(conn);
                    break;
                case "高端交换机(S78E/S86E/N18000/N18014)":
                    client = new NewHightSwitch(conn);
                    break;
                // Unlisted device types get the plain TelnetClient rather than either
                // switch-specific client.
                default:
                    client = new TelnetClient(conn);
                    break;
            }
            if (!client.IsConnect()) return NetAssessState.connectError;
            client.ExcuteCmd();
            return NetAssessState.success;
        }
    }
}
