/*
 * Supplies the handler that decides which device types are offered and whether updating is
 * allowed; DevType.GetStrDevTypes reads Handler.ShowDevType.
 */
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Offers only the 11.x box type and disallows updates.
    /// </summary>
    public class BoxDevControl : IDevVersionControlHandler
    {
        public string[] ShowDevType
        {
            get
            {
                return new string[] { DevType.str_11x_Box };
            }
        }

        public bool IsCanUpdate
        {
            get
            {
                return false;
            }
        }
    }

    public class DefaultDevControl : IDevVersionControlHandler
    {
        public string[] ShowDevType
        {
            get
            {
                // Lists the same nine types as DevType's fallback list, and builds a new array on
                // every access.
                return new string[] { DevType.str_high, 
                                      DevType.str_low, 
                                      DevType.str_wlan, 
                                      DevType.str_ApWlanExpection, 
                                      DevType.str_gate_new, 
                                      DevType.str_router, 
                                      DevType.str_NewHigh, 
                                      DevType.str_FireWall,
                                      DevType.str_FireWallNew
                                };
            }
        }

        public bool IsCanUpdate
        {
            get
            {
                return true;
            }
        }
    }

    public static class DevVersionControl
    {

        #region 处理者

        public static IDevVersionControlHandler Handler
        {
            get
            {
                return m_handler;
            }
        }

        /// <summary>
        /// Assigned by the field initializer, so Handler is non-null from first use.
        /// </summary>
        private static IDevVersionControlHandler m_handler = new DefaultDevControl();

        #endregion
    }
}
