/*
 * Returns true for null, empty or a single space; other whitespace, such as two spaces or a tab,
 * gives false.
 */
namespace ZenveLin.NetDetect.Core
{
    public class StringHelper
    {
        public static bool IsNullOrWhiteSpace(string _input)
        {
            if (_input == null || _input.Length <= 0 || _input == " ")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
