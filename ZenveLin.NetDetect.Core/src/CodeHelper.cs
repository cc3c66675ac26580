/*
 * Converts between the full-width and half-width forms of printable ASCII and of the space.
 */
using System.Text;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Full-width (SBC) and half-width (DBC) characters.
    /// </summary>
    public static class CodeHelper
    {
        public static string ToDBC(string input)
        {
            StringBuilder result = new StringBuilder(input);
            for (int i = 0; i < result.Length; i++)
            {
                // The ideographic space becomes a space, and U+FF01 to U+FF5E move down by 0xFEE0:
                // 'Ａ' (U+FF21) becomes 'A' (U+0041).
                if (result[i] == '\u3000') result[i] = ' ';
                else if (result[i] > '\uFF00' && result[i] < '\uFF5F') result[i] = (char)(result[i] - 0xFEE0);
            }
            return result.ToString();
        }

        public static string ToSBC(string input)
        {
            StringBuilder result = new StringBuilder(input);
            for (int i = 0; i < result.Length; i++)
            {
                // The reverse for '!' to '~'; a null input gives an empty string.
                if (result[i] == ' ') result[i] = '\u3000';
                else if (result[i] > ' ' && result[i] < '\x7F') result[i] = (char)(result[i] + 0xFEE0);
            }
            return result.ToString();
        }
    }
}
