/*
 * Reads and writes UTF-8 text files in the machine-scoped isolated store of the calling assembly,
 * so every method reaches the same store by file name alone. Every public method catches all
 * exceptions and reports failure through its return value: false, an empty list or an empty
 * string. ReadFirstLine and ReadLastLine build on ReadLines, and DeleteFile checks IsExist before
 * deleting. The readers open with OpenOrCreate, so reading a name that does not exist leaves an
 * empty file behind, and IsExist then reports true.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 独立存储帮助方法
    /// </summary>
    public class StorageHelper
    {
        /// <summary>
        /// 写入一行内容到文件的末尾
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="isAppend">如果文件存在是否追加</param>
        /// <param name="content">写入的内容</param>
        /// <returns>是否写入成功</returns>
        public static bool WriteLine(string fileName, bool isAppend, string content)
        {
            try
            {
                // Append keeps existing content and adds the line at the end. Create truncates an
                // existing file first, so isAppend false replaces the whole file with this one
                // line.
                using (IsolatedStorageFileStream fStream = new IsolatedStorageFileStream(fileName, isAppend ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Write, IsolatedStorageFile.GetMachineStoreForAssembly()))
                {
                    // Disposing the writer flushes the line. Each call writes content plus a line
                    // terminator as UTF-8.
                    using (StreamWriter sWriter = new StreamWriter(fStream, System.Text.Encoding.UTF8))
                    {
                        sWriter.WriteLine(content);
                    }
                }
            }
            catch
            {
                // Any failure, such as an invalid name or the file being held by another stream,
                // is reported as false rather than thrown.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="fileName">读取的文件名称</param>
        /// <returns>文件内容</returns>
        public static List<string> ReadLines(string fileName)
        {
            List<string> lstFilesString = new List<string>();
            try
            {
                // OpenOrCreate creates a missing file empty instead of raising, so the loop sees
                // no lines and the result is an empty list.
                using (IsolatedStorageFileStream fStream = new IsolatedStorageFileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read, IsolatedStorageFile.GetMachineStoreForAssembly()))
                {
                    using (StreamReader sReader = new StreamReader(fStream, System.Text.Encoding.UTF8))
                    {
                        string sourceLine = sReader.ReadLine();
                        // ReadLine returns null only at end of stream. Lines are stored without
                        // their terminators, and a blank line is kept as an empty string.
                        while (sourceLine != null)
                        {
                            lstFilesString.Add(sourceLine);
                            sourceLine = sReader.ReadLine();
                        }
                    }
                }
            }
            catch
            { }
            // On an exception the lines read before the failure are still returned, so a partial
            // list looks the same as a short file.
            return lstFilesString;
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="fileName">读取的文件名称</param>
        /// <returns>文件内容</returns>
        public static string ReadFiles(string fileName)
        {
            string fileString = "";
            try
            {
                using (IsolatedStorageFileStream fStream = new IsolatedStorageFileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read, IsolatedStorageFile.GetMachineStoreForAssembly()))
                {
                    using (StreamReader sReader = new StreamReader(fStream, System.Text.Encoding.UTF8))
                    {
                        // ReadToEnd keeps the line terminators, unlike ReadLines. On any exception
                        // the result stays the empty string.
                        fileString = sReader.ReadToEnd();
                    }
                }
            }
            catch
            { }
            return fileString;
        }

        /// <summary>
        /// 读取文件第一行
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <returns>第一行内容</returns>
        public static string ReadFirstLine(string fileName)
        {
            // The whole file is read even though only one line is needed. An empty or unreadable
            // file yields an empty string.
            List<string> lstFilsString = ReadLines(fileName);
            return lstFilsString.Count > 0 ? lstFilsString[0] : "";
        }

        /// <summary>
        /// 读取文件最后一行
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <returns>最后一行</returns>
        public static string ReadLastLine(string fileName)
        {
            // For a file holding a, b and c, each followed by a terminator, the result is c.
            // ReadLine stops at the final terminator, so it adds no empty last line.
            List<string> lstFilsString = ReadLines(fileName);
            return lstFilsString.Count > 0 ? lstFilsString[lstFilsString.Count - 1] : "";
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsExist(string fileName)
        {
            try
            {
                // GetFileNames treats the argument as a search pattern, so a name containing * or
                // ? counts as existing when any file matches it.
                return IsolatedStorageFile.GetMachineStoreForAssembly().GetFileNames(fileName).Length > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool DeleteFile(string fileName)
        {
            // A missing file returns false without trying a delete, so false means either not
            // found or the delete threw.
            if (IsExist(fileName))
            {
                try
                {
                    IsolatedStorageFile.GetMachineStoreForAssembly().DeleteFile(fileName);
                }
                catch
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
