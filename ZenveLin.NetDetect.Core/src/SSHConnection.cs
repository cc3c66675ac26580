/*
 * Opens an SSH session through SSHHelper for any device type, returning connectError if it fails,
 * otherwise running the commands and returning success.
 */
using System; using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    public class SSHConnection:ConnectBase
    {
        public SSHConnection(ConnectObject conn):base(conn)
        {
        }
        public override NetAssessState Excute()
        {
            SSHHelper client = new SSHHelper(conn);
            if (!client.IsConnect()) return NetAssessState.connectError;
            client.ExcuteCmd();
            return NetAssessState.success;
        }

    }
}
