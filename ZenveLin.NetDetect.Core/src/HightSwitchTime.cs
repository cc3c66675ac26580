namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// A command that is waited on for seconds (0: until the prompt), then closed with endCmd.
    /// </summary>
    public class HightSwitchTime
    {
        public string cmd;
        public int seconds;
        public string endCmd;

        public HightSwitchTime(string cmd, int seconds, string endCmd = "")
        {
            this.cmd = cmd;
            this.seconds = seconds;
            this.endCmd = endCmd;
        }
    }
}
