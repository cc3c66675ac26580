/*
 * Picks a serial-console client by the connection's device type, connects, and runs its commands.
 * The result is connectError when the connection fails and success otherwise, whatever the
 * commands produced.
 */
namespace ZenveLin.NetDetect.Core
{
    public class COMConnection : ConnectBase
    {
        public COMConnection(ConnectObject conn) : base(conn)
        {
        }
        public override NetAssessState Excute()
        {
            ComClient client = null;
            switch (conn.DevType)
            {
                case "高端交换机(S76/S78/S86/S12000)":
                    client = new ComHightSwitch(conn);
                    break;
                case "高端交换机(S78E/S86E/N18000/N18014)":
                    client = new ComNewHightSwitch(conn);
                    break;
                // Unlisted device types fall back to the same client as the first label.
                default:
                    client = new ComHightSwitch(conn);
                    break;
            }
            if (!client.IsConnect()) return NetAssessState.connectError;
            client.ExcuteCmd();
            return NetAssessState.success;
        }
    }
}
