using System.Collections.Generic;
using System.IO;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Recorded device output that the monitors replay instead of a live session. The file is a
    /// session log: a prompt line "name#command" followed by that command's output.
    /// </summary>
    public static class MonitorBaseContainer
    {
        private static string[] m_lines = new string[0];

        public static bool IsHasSimilaData
        {
            get;
            private set;
        }

        /// <summary>
        /// Nothing is replayed unless the file exists.
        /// </summary>
        public static void AddSimilaData(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            m_lines = File.ReadAllLines(fileName, EncodingHelper.GetEncoding());
            IsHasSimilaData = true;
        }

        /// <summary>
        /// The recorded output lines of each command, in the order asked.
        /// </summary>
        public static string[] GetCmdData(string[] cmds)
        {
            List<string> result = new List<string>();
            foreach (var cmd in cmds)
            {
                bool isInCmd = false;
                foreach (var line in m_lines)
                {
                    if (line.IndexOf("#") >= 0 && line.Trim().EndsWith("#" + cmd.Trim()))
                    {
                        isInCmd = true;
                        continue;
                    }
                    if (isInCmd && line.IndexOf("#") >= 0)
                    {
                        break;
                    }
                    if (isInCmd)
                    {
                        result.Add(line);
                    }
                }
            }
            return result.ToArray();
        }
    }
}
