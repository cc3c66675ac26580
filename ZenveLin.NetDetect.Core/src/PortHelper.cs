namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// The port as the screens show it ("Telnet(23)", "SSH(22)", "MIB", "COM", "Mgmt") and as
    /// the socket needs it ("23", "22").
    /// </summary>
    public static class PortHelper
    {
        public const string Telnet = "Telnet(23)";
        public const string SSH = "SSH(22)";

        /// <summary>
        /// "Telnet(23)" gives "23"; a port without brackets is returned as it is.
        /// </summary>
        public static string GetRealPort(string port)
        {
            if (port == null)
            {
                return "";
            }
            int start = port.IndexOf('(');
            int end = port.IndexOf(')');
            if (start < 0 || end <= start)
            {
                return port.Trim();
            }
            return port.Substring(start + 1, end - start - 1).Trim();
        }

        /// <summary>
        /// A workbook cell holding "23" or "22" gives the port text of the screens.
        /// </summary>
        public static string GetValues(string value)
        {
            switch (GetRealPort(value))
            {
                case "23":
                    return Telnet;
                case "22":
                    return SSH;
                default:
                    return value.Trim();
            }
        }
    }
}
