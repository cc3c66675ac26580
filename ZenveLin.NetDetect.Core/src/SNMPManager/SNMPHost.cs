/*
 * Holds one SNMP target: its address, port, community string and an optional display name.
 */
using System.Net;

namespace SNMPManager
{
    public class SNMPHost
    {
        public IPAddress IP
        {
            get;
            set;
        }

        public ushort Port
        {
            get;
            set;
        }

        public string Community
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public ushort CTIME
        {
            get;
            set;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }
            return string.Format("{0}:{1}", IP, Port);
        }
    }
}
