namespace SNMPManager
{
    /// <summary>
    /// One entry of an OID list: the name shown for it and the OID read under it.
    /// </summary>
    public class MibObject
    {
        public string OID { get; set; }

        public string Name { get; set; }

        public bool CanSet { get; set; }
    }
}
