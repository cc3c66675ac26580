/*
 * Connects through WlanExceptionHelper for every device type and runs its commands, returning
 * connectError if the connection fails and success once the commands have run.
 */
using System; using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    public class MIBConnection : ConnectBase
    {
        public MIBConnection(ConnectObject conn) : base(conn)
        {
        }
        public override NetAssessState Excute()
        {
            WlanExceptionHelper client =new WlanExceptionHelper(conn);
            if (!client.IsConnect()) return NetAssessState.connectError;
            client.ExcuteCmd();
            return NetAssessState.success;
        }
    }
}
