/*
 * Maps a customer number and an optional explicit type to one of two labels, "H" or "非H", and
 * lists both labels for display. Only an exact, case-sensitive "H" asks for a number to be
 * entered.
 */
using ZenveLin.NetDetect.Core.Properties;

namespace ZenveLin.NetDetect.Core
{
    public class CustomTypeHepler
    {
        const string m_StrCustomType_H = "H";
        const string m_StrCustomType_NH = "非H";

        public static bool IsNeedFileNumInput(string str)
        {
            switch (str)
            {
                case m_StrCustomType_H:
                    return true;

                default:
                    return false;
            }
        }

        public static string[] GetShowType()
        {
            return new[] { CustomTypeHepler.m_StrCustomType_NH, CustomTypeHepler.m_StrCustomType_H };
        }

        public static string GetCustomerType(string customNum)
        {
            // A non-blank number gives "H"; a blank or null number gives "非H".
            return !StringHelper.IsNullOrWhiteSpace(customNum) ? CustomTypeHepler.m_StrCustomType_H : CustomTypeHepler.m_StrCustomType_NH;
        }

        public static string GetCustomerType(string customNum, string customType)
        {
            // A non-blank explicit type is returned as is and the number is only consulted when
            // the type is blank.
            return !StringHelper.IsNullOrWhiteSpace(customType) ? customType : GetCustomerType(customNum);
        }
    }
}
