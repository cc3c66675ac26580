namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// The session of the MIB port: Telnet to the wireless controller, which the MIB screen sends
    /// its SNMP community commands.
    /// </summary>
    public class WlanExceptionHelper : TelnetClient
    {
        public WlanExceptionHelper(ConnectObject conn) : base(conn)
        {
        }
    }
}
