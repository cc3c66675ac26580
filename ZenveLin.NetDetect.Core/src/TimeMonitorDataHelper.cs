using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// What one monitor found in one round.
    /// </summary>
    public class TimeMonitorDataHelper
    {
        public string Monitor_Name;
        public string Monitor_Time;
        /// <summary>
        /// A monitor only sets it false when a value passes its alarm line.
        /// </summary>
        public bool Monitor_Result = true;
        public string Monitor_WarningMessage;
        public string Monitor_SuggestMessage;
        public List<string> Monitor_Position = new List<string>();
        public List<string> Monitor_CollectCmd = new List<string>();
    }
}
