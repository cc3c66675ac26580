using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 高端交换机设备(S76/S78/S86/S12000) on the management port: console logging off, the HG
    /// counters after "show logging", and the reload after "terminal no length" that ends the
    /// collection.
    /// </summary>
    public class MgmtHightSwitch : MgmtNewHightSwitch
    {
        public MgmtHightSwitch(ConnectObject conn) : base(conn)
        {
            ExcuteCmdCallback = MgmtHightSwitchCallbackHandler;
        }

        public void MgmtHightSwitchCallbackHandler(string cmd)
        {
            if (conn.DevType != DevType.str_high)
            {
                return;
            }
            if (cmd == "terminal length 0")
            {
                sendCmd(new List<string> { "config terminal", "no logging console", "end" });
            }
            if (cmd == "show logging")
            {
                SendSpecailResponse(HightSwitch.GetHgCmds(GetResult("show version slot")));
            }
            if (cmd == "terminal no length")
            {
                SendResponse("reload", "#", 0);
                SendResponse("Y", "#", 0);
            }
        }
    }
}
