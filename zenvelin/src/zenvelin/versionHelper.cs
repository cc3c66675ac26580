using System;
using System.IO;
using System.Windows.Forms;
using Ini;
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    /// <summary>
    /// Versions and the what's-new text of UpdateConfig.ini:
    /// [RuleUpdate] Version, and [VersionInstruction] Version and Text ("\n" for a line break).
    /// </summary>
    public static class versionHelper
    {
        static string ConfigPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateConfig.ini"); }
        }

        public static string GetRuleUpdateVersion()
        {
            return IniHelper.IniReadValue("RuleUpdate", "Version", ConfigPath);
        }

        /// <summary>
        /// No version, or "0": the rule files the program came with.
        /// </summary>
        public static bool IsDefaultVersion(string version)
        {
            return StringHelper.IsNullOrWhiteSpace(version) || version.Trim() == "0";
        }

        /// <summary>
        /// Shows the what's-new text once for each version; false when there is nothing new.
        /// </summary>
        public static bool CheckUpdateVersionInstruction()
        {
            string version = IniHelper.IniReadValue(Setting.UpdateVersionInstruction, "Version", ConfigPath);
            if (IsDefaultVersion(version) || StorageHelper.ReadFirstLine(Setting.UpdateVersionInstruction) == version)
            {
                return false;
            }
            StorageHelper.WriteLine(Setting.UpdateVersionInstruction, false, version);
            MessageBox.Show(IniHelper.IniReadValue(Setting.UpdateVersionInstruction, "Text", ConfigPath).Replace("\\n", "\n"), "更新内容 " + version);
            return true;
        }
    }
}
