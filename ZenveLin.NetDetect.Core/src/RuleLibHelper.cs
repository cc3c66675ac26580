using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// The rule files beside the program hold one device command a line.
    /// </summary>
    public static class RuleLibHelper
    {
        /// <summary>
        /// The non-blank lines of the rule file; a missing file gives no commands.
        /// </summary>
        public static string[] GetRuleInfoArray(string iniName)
        {
            List<string> cmds = new List<string>();
            foreach (var line in FileHelper.ReadFile(iniName))
            {
                if (line.Trim().Length > 0)
                {
                    cmds.Add(line.Trim());
                }
            }
            return cmds.ToArray();
        }
    }
}
