namespace ZenveLin.NetDetect.Core
{
    public static class IPHelper
    {
        /// <summary>
        /// The province this client last uploaded from, as saved by the upload screen; "" when
        /// none was saved.
        /// </summary>
        public static string ClientProvince
        {
            get { return StorageHelper.ReadLastLine(Setting.m_uploaderProvince_ini); }
        }
    }
}
