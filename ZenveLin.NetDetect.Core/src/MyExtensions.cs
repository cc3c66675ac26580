/*
 * String and byte-array extension methods that strip whitespace, characters that are invalid in
 * file names, and line breaks, switch text between its ToDBC and ToSBC forms, and decode bytes.
 * Most of them only forward to other helper classes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenveLin.NetDetect.Core
{
    public static class MyExtensions
    {
        public static string RemoveBlanks(this string strContent)
        {
            //去除所有类型的空格
            Regex regex = new Regex(@"\s{1,}", RegexOptions.IgnoreCase);
            // \s matches spaces, tabs and line breaks anywhere in the text, so "a b\tc" becomes
            // "abc".
            return regex.Replace(strContent, "").Trim();
        }

        public static string ToDBC(this string input)
        {
            return CodeHelper.ToDBC(input);
        }

        public static string ToSBC(this string input)
        {
            return CodeHelper.ToSBC(input);
        }

        public static string RemoveSpecial(this string strFilePath)
        {
            // Null or whitespace-only input gives an empty string, not null.
            if (StringHelper.IsNullOrWhiteSpace(strFilePath)) return "";
            StringBuilder strTemp = new StringBuilder(strFilePath);
            char[] invalidChar = Path.GetInvalidFileNameChars();
            // Each invalid file-name character is removed everywhere it occurs, then all
            // whitespace goes as well, so on Windows "my file?.txt" becomes "myfile.txt".
            foreach (char item in invalidChar)
            {
                strTemp.Replace(item.ToString(), string.Empty);
            }
            return RemoveBlanks(strTemp.ToString());
        }

        public static string ReplaceLine(this string strContent)
        {
            // Characters 10 and 13 are LF and CR; they are removed throughout, not only at the
            // ends, so the lines run together with no separator.
            return strContent.Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "").Trim();
        }

        public static string ReplacePort(this string str)
        {
            // Underscores and hyphens both become colons, e.g. "host_161" gives "host:161".
            return str.Replace("_", ":").Replace("-", ":");
        }

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return StringHelper.IsNullOrWhiteSpace(str);
        }

        public static bool IsNeedFileNumInput(this string str)
        {
            return CustomTypeHepler.IsNeedFileNumInput(str);
        }

        public static string GetString(this byte[] bytes)
        {
            // The result depends on whichever encoding EncodingHelper supplies.
            return EncodingHelper.GetEncoding().GetString(bytes);
        }
    }
}
