/*
 * Scans an INI file line by line for one key's value, tracking whether each line lies in the
 * requested section; names are trimmed and matched ignoring case.
 */
using System.IO;

namespace Ini
{
    /// <summary>
    /// Reads "key=value" lines of a "[section]" in an INI file.
    /// </summary>
    public static class IniHelper
    {
        /// <summary>
        /// A missing file, section or key gives "".
        /// </summary>
        public static string IniReadValue(string section, string key, string path)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            bool isInSection = false;
            foreach (var line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (text.StartsWith("["))
                {
                    // Each header resets the flag, so a later section ends matching and a repeated
                    // one reopens it.
                    isInSection = string.Equals(text.Trim('[', ']').Trim(), section, System.StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int index = text.IndexOf('=');
                // The first match wins, and lines without '=' or with an empty key are skipped.
                // For example, "Port = 23" under key "port" gives "23".
                if (isInSection && index > 0 && string.Equals(text.Substring(0, index).Trim(), key, System.StringComparison.OrdinalIgnoreCase))
                {
                    return text.Substring(index + 1).Trim();
                }
            }
            return "";
        }
    }
}
