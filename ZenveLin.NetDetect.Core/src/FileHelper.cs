/*
 * Wraps file and folder work for the application. GetPath resolves relative names against the
 * application base directory, and IsExist reports whether a name was found as given or only after
 * that resolution, so callers hand that flag back to GetPath. A process-wide list of finished file
 * names, with an expected total, lets SystemClass tell when a batch is done. Other methods parse
 * fixed text layouts (blocks opened by a 风险ID line and closed by "----", score lines, "total:"
 * counts, hostname lines) and build derived names for uploads and temp job folders. Writers open
 * the file with the same sharing as ReadFileString, so reading and appending can overlap.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 文件帮助类 
    /// </summary>
    public class FileHelper
    {
        #region Windows API文件打开常量和方法
        /// <summary>
        /// IsCanVisitFile calls this with OF_READWRITE | OF_SHARE_DENY_NONE to probe whether a file
        /// can be opened, then compares the returned handle with HFILE_ERROR.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern nint _lopen(string lpPathName, int iReadWrite);//返回值代表打开的文件句柄，当打开文件失败时返回HFILE_ERROR
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(nint hObject);
        public readonly static nint HFILE_ERROR = -1;
        /// <summary>
        /// Combined with OF_SHARE_DENY_NONE in IsCanVisitFile, giving 0x42.
        /// </summary>
        public const int OF_READWRITE = 2;//读写方式打开
        public const int OF_SHARE_DENY_NONE = 0x40;//共享方式打开，其他程序可写、读  
        #endregion

        #region 字段和属性

        public static string AppPath//执行应用程序目录
        {
            get
            {                
                // GetPath resolves every relative name against this directory, not against the
                // process's current working directory.
                return AppDomain.CurrentDomain.BaseDirectory;//实际执行的运行目录，也就是debug目录
            }
        }
        #endregion

        # region 封装的系统方法
       
        /// <summary>
        /// 已操作完成的文件
        /// </summary>
        private static List<string> m_lstOperationFils = new List<string>();
        /// <summary>
        /// Guards only the add and remove paths on m_lstOperationFils; clearing, counting and
        /// GetOperationFiles reach the list without taking it.
        /// </summary>
        private static object m_operationObj = new object();

        /// <summary>
        ///  添加已经完全操作完成文件（保证锁住）
        /// 每次操作完一个文件，本地数据存储，记录存储起来文件
        /// </summary>
        /// <param name="file"></param>
        public static void AddOperationFiles(string file)
        {
            lock (m_operationObj)
            {
                // Duplicates are ignored, so each file name counts at most once toward IsComplete.
                if (m_lstOperationFils.Contains(file))
                {
                    return;
                }

                m_lstOperationFils.Add(file);
            }
        }

        /// <summary>
        /// 操作文件清掉数据
        /// </summary>
        public static void OperationFilesClear()
        {
            // Empties the list but keeps TotalCount, unlike InitOperationFiles.
            m_lstOperationFils.Clear();
        }
        /// <summary>
        /// 获取所有已经完成的文件
        /// </summary>
        /// <returns></returns>
        public static List<string> GetOperationFiles()
        {
            // Hands out the live list itself, so callers see later additions, and any change they
            // make alters what IsComplete counts.
            return m_lstOperationFils;
        }

        /// <summary>
        /// 根据操作完成的文件（保证锁住）
        /// </summary>
        /// <param name="fileName"></param>
        public static void RemoveOperationFiles(string fileName)
        {
            lock (m_operationObj)
            {
                // Reduced to the bare file name first, so a full path matches an entry recorded by
                // name, which is how SystemClass records entries.
                string file = GetFileName(fileName);
                if (!m_lstOperationFils.Contains(file))
                    return;
                m_lstOperationFils.Remove(file);
            }

        }
        //获取批处理文件的数量
        public static void InitOperationFiles(int totalCount)
        {
            // Starts a new batch by dropping earlier finished names and recording how many files
            // are expected.
            m_lstOperationFils.Clear();
            TotalCount = totalCount;
        }

        public static int OperationFilesCount()
        {
            return m_lstOperationFils.Count;
        }

        /// <summary>
        /// 批处理文件的总数量
        /// </summary>
        public static int TotalCount
        {
            // Set only through InitOperationFiles; it stays 0 until a batch is initialised.
            get;
            private set;
        }

        public static bool IsComplete()
        {
            // For example, with TotalCount 3 this turns true when the third distinct name is
            // added; with TotalCount 0 and an empty list it is already true.
            return TotalCount == m_lstOperationFils.Count;
        }

        // 批处理任务标识
        public static bool IsMultiOperation()
        {
            // A batch means more than one expected file; 0 or 1 does not count as a batch.
            return TotalCount > 1;
        }

        /// <summary>
        /// 获取文件的加载路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetPath(string fileName, bool isFullPath = false)
        {
            // True when IsExist found the name as given, so it is returned unchanged.
            if (isFullPath)
            {
                return fileName;
            }

            // 是否全路径
            if (fileName.IndexOf(":") > 0 || fileName.StartsWith("/"))
            {
                return fileName.Replace('\\', Path.DirectorySeparatorChar);
            }
            fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
            // 是否为上层目录
            if (fileName.IndexOf(Path.DirectorySeparatorChar) == 0)//上层目录，
            {
                return string.Format("{0}{1}", AppPath, fileName);
            }
            // Other relative names such as "temp\a.txt" land under AppPath after backslashes
            // become the platform separator.
            return Path.Combine(AppPath, fileName);
        }

        /// <summary>
        /// 获取文件名称
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <returns></returns>
        public static string GetFileNameNoExt(string fileName)
        {
            // Backslashes are converted before Path parses the name, so "a\b\c.txt" gives "c" even
            // where the separator is '/'; the helpers below do the same.
            return Path.GetFileNameWithoutExtension(fileName.Replace('\\', Path.DirectorySeparatorChar));
        }
        /// <summary>
        /// 获取文件后缀
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <returns></returns>
        public static string GetExtension(string fileName)
        {
            return Path.GetExtension(fileName.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetFileName(string filename)
        {
            return Path.GetFileName(filename.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 获取不带文件名称的路径
        /// </summary>
        /// <param name="filenamePath"></param>
        /// <returns></returns>
        public static string GetFilePathNotFileName(string filenamePath)
        {
            return Path.GetDirectoryName(filenamePath.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 读取文件为重命名文件
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool MoveFileToReName(string filename, string rename)
        {
            bool isFullPath = false;
            // Records whether the source resolved as given, so the move resolves it in the same
            // way.
            if (!IsExist(filename, ref isFullPath))
            {
                return false;
            }
            // 判断有没有重名文件
            if (IsSameFile(filename, rename))//支持不区分大小写情况下
            {
                return false;
            }
            try
            {
                // Any exception, for example when the target already exists, becomes false; the
                // target always goes through GetPath's own absolute-or-relative test.
                File.Move(GetPath(filename,isFullPath), GetPath(rename));
                ThreadHelper.Sleep(100);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断文件是否上传成功
        /// 文件不存在（产生logcheck.txt文件）
        /// 存在判断文件前面三个字符
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsFileSuccessUpload(string fileName)
        {
            string leftflieName = GetFileNameNoExt(fileName);
            // Empty names and names shorter than two characters count as uploaded.
            if (leftflieName.Length <= 0 || leftflieName.Length < "_1".Length)
            {
                return true;
            }

            // The name already has no extension, so this takes its last two characters, e.g.
            // "report_0" gives "_0", a dot in the stem ("127.0.0.1_0") included.
            string suffix = leftflieName.Substring(leftflieName.Length - "_1".Length, "_1".Length);
            // Only a stem ending in "_0" counts as a failed upload, e.g. "log_0.txt" gives false,
            // while "log_1.txt" and "log.txt" give true.
            if (suffix == "_1")
            {
                return true;
            }

            if (suffix != "_0")
            {
                return true;//处理兼容意外情况
            }
            return false;// 假如_0结尾，认为上传失败
        }

        /// <summary>
        /// 复制文件重命名
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="rename"></param>
        /// <returns></returns>
        public static bool CopyFileToReName(string filename, string rename)
        {
            bool isFullPath = false;
            if (!IsExist(filename, ref isFullPath))
            {
                return false;
            }
            // 判断有没有重名文件
            if (IsSameFile(filename, rename))//支持不区分大小写情况下
            {
                return false;
            }
            try
            {
                // FileCopyCoreOperation copies with overwrite on, so an existing target is
                // replaced; any exception gives false.
                FileCopyCoreOperation(GetPath(filename, isFullPath), rename);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        public static void DeleteFile(string fileName)
        {
            bool isFullPath = false;
            // A missing file is ignored; an exception from File.Delete, such as a file in use,
            // goes to the caller.
            if (IsExist(fileName,ref isFullPath))
            {
                File.Delete(GetPath(fileName,isFullPath));
                ThreadHelper.Sleep(100);
            }
        }
        #endregion

        #region 判断文件是否存在
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsExist(string fileName, ref bool isFullPath)
        {
            // 全路径直接判定
            if (File.Exists(fileName))
            {
                // The name is tried first as given (absolute, or relative to the current working
                // directory); true tells GetPath to use it unchanged.
                isFullPath = true;
                return true;
            }
            string filename = GetPath(fileName);
            // Otherwise the name is resolved against AppPath; the flag stays false even when that
            // lookup also fails.
            isFullPath = false;
            return File.Exists(filename);
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool Exist(string fileName)
        {
            bool isFullPath = false;
            return IsExist(fileName, ref isFullPath);
        }
        #endregion

        #region 读取文件相关内容
        /// <summary>
        /// 读取文件以行保存
        /// </summary> 
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string[] ReadFile(string fileName)
        {
            bool isFullPath = false;
            if (!IsExist(fileName, ref isFullPath))
            {
                // A missing file yields an empty array, which callers test by Length; existing
                // files are decoded with EncodingHelper.GetEncoding, the same encoding the writers
                // use.
                return new string[0];
            }
            // 保证写的文件格式统一和读取格式统一
            return File.ReadAllLines(GetPath(fileName,isFullPath), EncodingHelper.GetEncoding());
        }
        

        /// <summary>
        /// 读取文件夹目录保存的文件数据
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string[] ReadFolderFile(
            string folderName, string searchPattern = "*.*", bool isSearchCurrentFoder = true)
        {
            // A true flag searches only the top level and false searches all subfolders; a missing
            // folder makes Directory.GetFiles throw.
            return Directory.GetFiles(GetPath(folderName, false), searchPattern,
                isSearchCurrentFoder ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories);
        }

        /// <summary>
        /// 读取文件为字符(全文读取)
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string ReadFileString(string fileName)
        {
            bool isFullPath = false;
            if (!IsExist(fileName, ref isFullPath))
            {
                // A missing file gives an empty string rather than an exception.
                return "";
            }
            //保证写的文件格式统一和读取格式统一
            // Reading shares writing: a session appends its chunks (WriteFile) to the log that is
            // read here, and a write that meets a reader not sharing it fails and is dropped.
            using (StreamReader reader = new StreamReader(new FileStream(GetPath(fileName, isFullPath), FileMode.Open, FileAccess.Read, FileShare.ReadWrite), EncodingHelper.GetEncoding()))
            {
                return reader.ReadToEnd();
            }
        }
        #endregion

        #region 文件夹系统操作封装
        /// <summary>
        ///  删除文件夹操作（删除后重新创建空文件夹）
        /// </summary>
        /// <param name="folderName"></param>
        public static void DeleteFolderFile(string folderName)
        {
            // The net effect is an emptied folder; a folder that does not exist is left uncreated.
            string folderPath = GetPath(folderName, false);
            if (!Directory.Exists(folderPath))
            {
                return;
            }
            DirectoryInfo directoryInfor = new DirectoryInfo(folderPath);
            // Recursive delete; if any entry is in use it throws, and the folder is then not
            // recreated.
            directoryInfor.Delete(true);
            ThreadHelper.Sleep(100);

            // 再创建一个文件件
            CreateFolder(folderName);
            ThreadHelper.Sleep(100);
        }

        /// <summary>
        /// 反字段文件夹下面的文件名称
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="isNeedExt"></param>
        /// <returns></returns>
        public static List<string> GetFolderName(string folder, bool isNeedExt = true)//可能会存在性能问题
        {
            List<string> lstResult = new List<string>();
            string folderPath = GetPath(folder, false);
            if (!Directory.Exists(folderPath))
            {
                return lstResult;
            }
            DirectoryInfo directoryInfor = new DirectoryInfo(folderPath);
            // Lists only top-level files; with isNeedExt false "a.txt" and "a.log" both give "a",
            // and both entries are kept.
            foreach (FileInfo fileInfo in directoryInfor.GetFiles())
            {
                if (isNeedExt)
                {
                    lstResult.Add(fileInfo.Name);
                }
                else
                {
                    lstResult.Add(GetFileNameNoExt(fileInfo.Name));
                }
            }
            return lstResult;
        }

        /// <summary>
        /// 创建文件夹 
        /// </summary>
        /// <param name="folder"></param>
        public static void CreateFolder(string folder)
        {
            string folderName = GetPath(folder, false);
            if (!Directory.Exists(folderName))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(folderName);
                ThreadHelper.Sleep(100);
            }
        }
        #endregion

        #region 判断是否为相同文件
        /// <summary>
        /// 判断是否为相同的文件
        /// </summary>
        /// <param name="fileName1"></param>
        /// <param name="fileName2"></param>
        /// <returns></returns>
        private static bool IsSameFile(string fileName1, string fileName2)
        {
            try
            {
                // FileInfo resolves relative names against the current working directory, not
                // AppPath, and the two full paths are compared by exact string equality.
                FileInfo file1 = new FileInfo(fileName1);
                FileInfo file2 = new FileInfo(fileName2);
                return file1.FullName == file2.FullName;
            }
            catch
            {
            }
            // Also reached when a name is invalid and the FileInfo constructor throws; such pairs
            // count as different.
            return false;
        }
        #endregion

        #region 文件拷贝
        /// <summary>
        /// 文件拷贝
        /// </summary>
        /// <param name="fromFile"></param>
        /// <param name="toFile"></param>
        public static void FileCopy(string fromFile, string toFile)
        {
            // 判断是否同个文件
            if (IsSameFile(fromFile, toFile))
            {
                // Skips a copy of a file onto its own path.
                return;
            }
            FileCopyCoreOperation(fromFile, toFile);            
        }

        /// <summary>
        /// 文件拷贝核心操作
        /// </summary>
        /// <param name="fromFile"></param>
        /// <param name="toFile"></param>
        public static void FileCopyCoreOperation(string fromFile, string toFile)
        {
            // Only the target is resolved through GetPath; the source is used exactly as the
            // caller passed it.
            string toFileName = GetPath(toFile, false);
            File.Copy(fromFile, toFileName, true);
            ThreadHelper.Sleep(100);// 系统繁忙，会出异常
        }
        #endregion

        #region 清除空字符串
        /// <summary>
        /// 空白字符串返回空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ClearString(string str)
        {
            if (StringHelper.IsNullOrWhiteSpace(str))
            {
                // Null, empty and whitespace-only strings all become "".
                return "";
            }
            return str;
        }

        public static string ClearString(int str)
        {
            return ClearString(str.ToString());
        }

        public static string ClearString(double str)
        {
            return ClearString(str.ToString());
        }

        /// <summary>
        /// Only null becomes ""; a whitespace string typed as object is returned unchanged, because
        /// the string overload is chosen at compile time.
        /// </summary>
        public static string ClearString(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return obj.ToString();
        }
        #endregion

        #region 临时目录相关操作
        /// <summary>
        /// 获取JOBID文件临时文件名称
        /// </summary>
        /// <param name="workspaceFileName"></param>
        /// <param name="tempfileName"></param>
        /// <returns></returns>
        public static string GetTempJOBIDFileName(string workspaceFileName, string tempfileName)
        {
            string workspaceTempFolder = GetTempJOBIDFolder(workspaceFileName);
            if (StringHelper.IsNullOrWhiteSpace(workspaceTempFolder))
            {
                return "";
            }

            return string.Format(@"{0}\{1}", workspaceTempFolder, tempfileName);
        }


        public static string GetTempJOBIDFolder(string workspaceFileName)
        {
            string fileName = GetFileName(workspaceFileName);//注意存在无后缀情况
            // The workspace name is passed with its extension, if it has one; a blank result means
            // there is no job folder.
            string tempFolder = AssessHelper.GetTempFolderName(fileName);
            if (StringHelper.IsNullOrWhiteSpace(tempFolder))
            {
                return "";
            }
            return string.Format(@"{0}\{1}", "temp", tempFolder);
        }

        //判断临时文件是否存在
        public static bool IsExistJOBIDFolder(string workspaceFileName)
        {
            // Checks only that a folder name can be derived, not that the folder exists on disk.
            return !StringHelper.IsNullOrWhiteSpace(GetTempJOBIDFolder(workspaceFileName));
        }

        /// <summary>
        /// 分文件结果处理文件或者文件夹
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="folerName"></param>
        /// <returns></returns>
        public static string GetTempFileName(string fileName, string folerName="")
        {
            if (folerName == "")
            {
                // An exactly empty folerName gives "temp\name"; otherwise "temp\folder\name", in
                // both cases under AppPath.
                return GetPath(string.Format(@"{0}\{1}", "temp", fileName), false);
            }
            return GetPath(string.Format(@"{0}\{1}\{2}", "temp", folerName, fileName), false);
        }
        /// <summary>
        /// 获取临时文件数据包含关键字
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="fileNameKeyWord"></param>
        /// <returns></returns>
        public static List<string> GetFileInfo(string folderName, string fileNameKeyWord, string fileSuffix = ".txt")
        {
            DirectoryInfo folder = new DirectoryInfo(GetPath(folderName, false));
            List<string> arrFileName = new List<string>();
            string tmpName;
            // Matches "*keyword*suffix", e.g. "*R1*.txt"; a missing folder makes GetFiles throw.
            foreach (FileInfo fileName in folder.GetFiles(string.Format("*{0}*{1}", fileNameKeyWord, fileSuffix)))
            {
                // Strips the suffix, e.g. the default ".txt".
                tmpName = fileName.Name.Substring(0, fileName.Name.Length - fileSuffix.Length);//处理掉.txt
                arrFileName.Add(tmpName);
            }
            return arrFileName;
        }        
       
        public static bool IsAutoUpdate()//默认当天只有check一次
        {
            // The in-memory time short-circuits repeat calls within the same process on the same
            // day.
            if (DateTimeHelper.IsToday(m_UpdateDatetime))
            {
                return false;
            }
            
            string strFileName = "autoUpdateInfo.txt";//默认临时文件
            string time = StorageHelper.ReadFirstLine(strFileName);
            DateTime tmpTime;
            // autoUpdateInfo.txt holds the last check time across runs; a parseable time from
            // today is cached and the check is skipped.
            if (!StringHelper.IsNullOrWhiteSpace(time) && DateTime.TryParse(time, out tmpTime))
            {
                if (DateTimeHelper.IsToday(tmpTime))
                {
                    m_UpdateDatetime = tmpTime;
                    return false;
                }
            }
            m_UpdateDatetime = DateTime.Now;
            // Overwrites the file with the current time, so the next call today returns false;
            // DateTime.ToString and TryParse both use the current culture.
            StorageHelper.WriteLine(strFileName, false, m_UpdateDatetime.ToString());
            return true;
        }

        /// <summary>
        /// Last update-check time in memory; it holds DateTimeHelper.DefaultTime until the first
        /// check stores a time.
        /// </summary>
        static DateTime m_UpdateDatetime = DateTimeHelper.DefaultTime;

        #endregion

        #region 检测设备信息相关操作
        /// <summary>
        /// 获取配置文件中的主机名称
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetHostName(string fileName)
        {
            bool isFullPath = false;
            if (!IsExist( fileName,ref isFullPath))
            {
                return "Zenvelin";
            }
            string[] data = ReadFile(GetPath(fileName,isFullPath));//考虑合并开销
            string[] fileDatas;
            foreach (string line in data)
            {                
                // Only the first line containing "hostname" is examined, because the loop breaks
                // after it.
                if (line.IndexOf("hostname") >=0 )
                {
                    fileDatas = line.Split(new char[]{' '},StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < fileDatas.Length; i++)
                    {
                        if (fileDatas[i].IndexOf("hostname") >= 0 && i+1< fileDatas.Length)
                        {
                            // Returns the token after the first token containing "hostname", e.g.
                            // "hostname core-sw1" gives "core-sw1"; with no following token the
                            // default is returned.
                            return fileDatas[i + 1];
                        }
                    }
                    break;
                }
            }
            return "Zenvelin";
        }

        /// <summary>
        /// 添加hostname到配置文件
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="renamefileName"></param>
        /// <returns></returns>
        public static string AddHostNameToReNameFileName(string realFileName,string renamefileName)
        {
            bool isFullPath = false;
            if (!IsExist(realFileName, ref isFullPath))
            {
                // If the source file is missing, the name is returned without a host tag.
                return renamefileName;
            }
            string extension = Path.GetExtension(renamefileName);
            // Only the extension itself is cut off, so "stat.txt" gives "stat".
            string tmpName = renamefileName.Substring(0, renamefileName.Length - extension.Length);
            // E.g. "stat.txt" with host sw1 becomes "stat_hostname(sw1).txt"; if no host is found,
            // "Zenvelin" is inserted.
            return string.Format(@"{0}_{1}({2}){3}", tmpName,
                "hostname", GetHostName(realFileName), extension);          
        }

        /// <summary>
        /// 添加客户名称到文件名称上
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="renamefileName"></param>
        /// <param name="finnalyUser"></param>
        /// <returns></returns>
        public static string AddFinnalyUserNameToReNamefileName(string realFileName, string renamefileName,string finnalyUser)
        {            
            string extension = Path.GetExtension(renamefileName);
            string tmpName = renamefileName.Substring(0, renamefileName.Length - extension.Length);
            // Same layout with the 客户名称 label and no existence check, e.g. "a.txt" with user X
            // gives "a_客户名称(X).txt".
            return string.Format(@"{0}_{1}({2}){3}", tmpName, "客户名称", finnalyUser, extension);
        }

        /// <summary>
        /// 通过删除文件名称添加其他结尾
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="addName"></param>
        /// <param name="strDelimiter"></param>
        /// <returns></returns>
        public static string GetNewNameByAddEndString(string fileName, string addName, string strDelimiter)
        {
            // 添加结束语
            string extension = GetExtension(fileName);
            // Backslash conversion keeps the length, so the cut is exact: "a.txt", "bak", "_"
            // gives "a_bak.txt", and a name with no extension simply gets the ending appended.
            string tmpName = fileName.Substring(0, fileName.Length - extension.Length);
            return string.Format(@"{0}{1}{2}{3}", tmpName, strDelimiter, addName, extension);
        }


        /// <summary>
        /// 判断文件是否可以被访问
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsCanVisitFile(string fileName)
        {
            bool isFullPath = false;
            if (!IsExist(fileName, ref isFullPath))
            {
                return false;
            }
            string path = GetPath(fileName, isFullPath);
            // Fails when the file cannot be opened for both reading and writing, e.g. while
            // another process holds it without sharing.
            nint vHandle=_lopen(path, OF_READWRITE | OF_SHARE_DENY_NONE); 
            if (vHandle == HFILE_ERROR)
            {
                return false;
            }
            // Releases the probe handle at once, so the check leaves the file unopened.
            CloseHandle(vHandle);
            return true;
        }
        #endregion

        /// <summary>
        /// 获取数据文件的内容
        /// </summary>
        /// <param name="workspaceFileName"></param>
        /// <param name="tempFileName"></param>
        /// <param name="strFirstContainsID"></param>
        /// <returns></returns>
        public static string GetFileLineContent(string workspaceFileName, string tempFileName,string strFirstContainsID)
        {
            // The ID needs a '-', e.g. "12-port" gives "风险ID：12" and "012-x" also gives "风险ID：12";
            // a non-numeric head such as "A-1" is used as the key "A".
            string[] strIDs = strFirstContainsID.Split(new char[]{'-'});
            if (strIDs.Length <= 1)
            {
                return "";
            }
            string strId = strIDs[0];
            int tmpNum;
            if (int.TryParse(strId,out tmpNum))
            {
                strId = string.Format("风险ID：{0}", tmpNum);
            }
            string strfileName = GetTempJOBIDFileName(workspaceFileName, tempFileName);
            if (StringHelper.IsNullOrWhiteSpace(strfileName))
            {
                return "";
            }
            string[] lines = ReadFile(strfileName);
            if (lines.Length <= 0)
            {
                return "";
            }
            StringBuilder tmpContent=new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {                
                if (StringHelper.IsNullOrWhiteSpace(lines[i]))
                {
                    continue;
                }
                // The first line whose trimmed text equals the key opens the block.
                if (lines[i].Trim() != strId)
                {
                    continue;
                }
                tmpContent.Append("\r\n\r\n");
                // Appends the key line and each following line, each with a blank line after it,
                // until a line containing "----"; with no terminator it runs to the end and the
                // outer loop then stops.
                while (i < lines.Length)
                {
                    if (lines[i].IndexOf("----") >=0)//内容的结束标记
                    {
                        return tmpContent.ToString();
                    }
                    tmpContent.AppendFormat("{0}\r\n\r\n", lines[i]);
                    ++i;
                }
            }
            // With no matching key this is empty, because the block prefix is added only on a
            // match.
            return tmpContent.ToString();
        }
       
        public static string GetFileLineContentContainsKeys(string fileName, string titleId,string ignoreKeys = "")
        {
            int tmpNum;
            // Unlike GetFileLineContent, the ID must itself parse as an integer, and the file name
            // is read directly rather than through the job folder.
            if (!int.TryParse(titleId,out tmpNum))
            {
                return "";
            }
 
            string[] lines = ReadFile(fileName);
            if (lines.Length <= 0)
            {
                return "";
            }
            string strId = string.Format("风险ID：{0}",tmpNum);
            StringBuilder tmpContent = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (StringHelper.IsNullOrWhiteSpace(lines[i]))
                {
                    continue;
                }
                if (lines[i].Trim() != strId)
                {
                    continue;
                }
                tmpContent.Append("\r\n\r\n");
                while (i < lines.Length)
                {
                    if (lines[i].IndexOf("----") >= 0)//内容的结束标记
                    {
                        return tmpContent.ToString();
                    }
                    // Lines containing ignoreKeys are dropped from the block, and that can include
                    // the key line itself; a blank ignoreKeys keeps every line.
                    if (StringHelper.IsNullOrWhiteSpace(ignoreKeys) || lines[i].IndexOf(ignoreKeys)<0)
                    {
                        tmpContent.AppendFormat("{0}\r\n\r\n", lines[i]);
                    }
                    ++i;
                }
            }
            return tmpContent.ToString();
        }

        /// <summary>
        /// 获取结束符号
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetTelnetEndSymbol(string str)
        {
            if (StringHelper.IsNullOrWhiteSpace(str))
            {
                return "#";
            }
            // Splits only on spaces, so line breaks stay inside tokens.
            string[] lines = str.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length <= 0)
            {
                return "#";
            }

            for (int i = 0; i < lines.Length; i++)
            {
                if (StringHelper.IsNullOrWhiteSpace(lines[i].Trim()))
                {
                    continue;
                }
                if (lines[i].IndexOf("#")>=0)
                {
                    // Returns the first token containing '#' with CR and LF removed, e.g.
                    // "\r\nSwitch#" gives "Switch#"; "show\r\nR1#" gives "showR1#".
                    return lines[i].Replace("\r", "").Replace("\n","").Trim();
                }
            }
            return "#";
        }

        /// <summary>
        /// 文件是否发生改变
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsFileSizeChange(string filename)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filename);
                long size0 = fileInfo.Length;
                // Blocks the caller for 2 s between the two size readings.
                ThreadHelper.Sleep(2000);
                fileInfo = new FileInfo(filename);
                long size1 = fileInfo.Length;
                return size0 != size1;
            }
            catch 
            {
                // Any failure, such as a missing file, counts as changed.
                return true;
            }
        }

        /// <summary>
        /// 等待文件没有改变
        /// </summary>
        /// <param name="fileName"></param>
        public static void WaittingFileNoChange(string fileName)
        {
            // Caps the wait at 120 s from now.
            DateTime dateTime = DateTime.Now.AddSeconds(120);//至多2分钟
            while (true)
            {
                if (dateTime < DateTime.Now)
                {
                    break;
                }
                // Each round takes about 4 s: 2 s inside the probe plus the sleep below; a missing
                // file counts as changed, so the wait runs to the cap.
                if (!IsFileSizeChange(GetPath(fileName,false)))
                {
                    break;
                }
                ThreadHelper.Sleep(2000);
            }
        }

       private static object m_writeFileObjLock =new object();

        #region 封装写文件传
        /// <summary>
        /// 写文件多现场操作异常
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="isAppend"></param>
        /// <param name="content"></param>
        public static void WriteFile(string filename, bool isAppend, string content)
        {
            try
            {
                // The name is not passed through GetPath, so relative names resolve against the
                // current working directory; append false truncates the file.
                using (StreamWriter writer = OpenSharedWriter(filename, isAppend))
                {                    
                    // Every exception is swallowed, so a failed write is silent to the caller.
                    writer.Write(content);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Opens filename for writing, sharing reading and writing as ReadFileString does, so that a
        /// log or record takes its lines while it is read: unless both sides share, a write that
        /// meets a reader can fail (Mono) and is dropped.
        /// </summary>
        private static StreamWriter OpenSharedWriter(string filename, bool isAppend)
        {
            // Append mode creates the file if it is missing; Create replaces any existing
            // contents.
            return new StreamWriter(new FileStream(filename, isAppend ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite), EncodingHelper.GetEncoding());
        }

        public static void WriteLineFile(string filename, bool isAppend, string content)
        {
            try
            {
                using (StreamWriter writer = OpenSharedWriter(filename, isAppend))
                {
                    writer.WriteLine(content);
                    writer.Flush();
                }
            }
            catch (Exception)
            { }
        }

        public static void WriteLineFile(string filename, bool isAppend, string[] linesContent,int startIndex,int endIndex)
        {
            try
            {
                using (StreamWriter writer = OpenSharedWriter(filename, isAppend))
                {
                    // Writes indices from startIndex up to but not including endIndex, clipped to
                    // the array, e.g. 2 and 10 on five lines writes indices 2–4; with append false
                    // the file is truncated even when the range is empty.
                    for (int i = startIndex; i < endIndex && i < linesContent.Length; i++)
                    {
                        writer.WriteLine(linesContent[i]);
                    }
                    writer.Flush();
                }
            }
            catch (Exception)
            { }
        }
        #endregion

        /// <summary>
        /// 获取指定目录文件名称
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="fileSearchInfo"></param>
        /// <returns></returns>
        public static FileInfo[] GetFileInfo(string directory,string fileSearchInfo)
        {
            DirectoryInfo tmpdirectory = new DirectoryInfo(GetPath(directory, false));
            // Returns only top-level matches; a missing directory makes GetFiles throw.
            return tmpdirectory.GetFiles(fileSearchInfo);
        }


        /// <summary>
        /// 是否为需上传的文件类型
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool IsRightFile(string fileName)
        {
            string strExt = GetExtension(fileName);
            string name = GetFileName(fileName);
            // Names starting with "UnUpload_" are always excluded.
            if (name.StartsWith("UnUpload_"))
            {
                return false;
            }
            // Only ".txt" and ".log" qualify, compared case-sensitively, so ".TXT" does not.
            return strExt.Trim() == ".txt" || strExt.Trim() == ".log";
        }

        /// <summary>
        /// 是否已经上传
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsAlreadyUploadFile(string fileName)
        {
            if (!IsRightFile(fileName))
            {
                // Files that are not upload candidates are reported as already uploaded, so they
                // are skipped; e.g. "UnUpload_a_0.txt" gives true, while "a_0.txt" gives false.
                return true;
            }
            return IsFileSuccessUpload(fileName);
        }
        
        /// <summary>
        /// 获取图片选择的字符串
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strformat"></param>
        /// <returns></returns>
        public static string GetImgSelectString(string strName, string strformat)
        {
            // E.g. ("Images", "png") gives "Images(*.png)|*.png", the "label|pattern" layout used
            // by file dialog filters.
            return string.Format(@"{0}(*.{1})|*.{1}", strName, strformat);
        }

        
        /// <summary>
        /// 单个文件评估得分
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static int GetAssessScore(string fileName)
        {
            try
            {
                string tmpfileName = GetTempJOBIDFileName(fileName, "TotalItem.txt");
                string[] data = ReadFile(tmpfileName);//考虑合并开销
                if (data.Length <= 0)//没有检出数据，文件为空
                {
                    return 0;
                }
                // The score is taken from the last line only.
                string tmpline = data[data.Length - 1];//获取最后一行数据
                int score;
                if (tmpline.StartsWith("####################"))//宽泛，因为风险id长度不确定
                {
                    // Strips every leading '#', not just twenty, so "####################85" gives
                    // 85; any other layout gives 0.
                    tmpline = tmpline.TrimStart("####################".ToCharArray());
                    if (int.TryParse(tmpline, out score))
                    {
                        return score;
                    }
                }
            }
            catch { }
            // Reached on a missing or empty file, an unparsable last line, or any exception.
            return 0;
        }

        /// <summary>
        /// 判断目录是否存在
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public static bool IsExistDirectory(string folderName)
        {
            string folderPath = GetPath(folderName, false);
            return Directory.Exists(folderPath);
        }

        /// <summary>
        /// 获取文件夹下制定文件数据（查找利用system统一做）
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="fileFormat"></param>
        /// <returns></returns>
        public static string[] GetDirectoryFileName(string folderName, string fileFormat)
        {
            if (!IsExistDirectory(folderName))
            {
                // A missing folder gives an empty array instead of the exception ReadFolderFile
                // would raise; existing folders return full paths.
                return new string[0];
            }
            return Directory.GetFiles(GetPath(folderName, false), fileFormat); //fileFormat 类型“*.xls”
        }

        public static void ExcuteClickExcelLink()
        {
            // Any exception from Process.Start goes to the caller.
            Process.Start(ExcelHelper.FileAllName);
        }

        /// <summary>
        /// 获取检测项文件数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="defaultNum"></param>
        /// <returns></returns>
        public static int GetTmpJOBIDConfigTotalCount(string fileName,int defaultNum,ref string devType)
        {
            string[] strlines= ReadFile(fileName);
            if (strlines.Length <= 0)
            {
                // An empty or missing file returns the default and leaves devType untouched.
                return defaultNum;
            }
            devType = "";
            foreach (string strLine in strlines)
            {
                if (devType == "")
                {
                    // devType becomes the first non-empty line, because an empty line leaves it ""
                    // for the next one.
                    devType = strLine;
                }
                string[] strTmps = strLine.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // The key test is case-insensitive and empty pieces are dropped, so "Total:42" and
                // "total::42" both give 42; an unparsable count is skipped and scanning continues.
                if (strTmps.Length >= 2 && strTmps[0].ToLower() == "total")
                {
                    int tmpNum;
                    if (int.TryParse(strTmps[1], out tmpNum))
                    {
                        return tmpNum;
                    }
                }
            }
            return defaultNum;
        }

        /// <summary>
        /// 获取检测文件类型数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetTmpJobIDConfigDevType(string fileName)
        {
            try
            {
                string[] strlines = ReadFile(fileName);
                if (strlines.Length <= 0)
                {
                    return "";
                }
                // Returns the first line as it is, even if blank, unlike the devType scan above.
                return strlines[0];
            }
            catch(Exception)
            {
                return "";                
            }
        }

        /// <summary>
        /// 获取临时文件标识信息
        /// </summary>
        /// <param name="fileTitle"></param>
        /// <returns></returns>
        public static void GetTmpJOBIDFileInfo(string fileTitle,ref string strNum,ref string strType,ref string strTitle)
        {
            string strContent= GetFileNameNoExt(fileTitle);
            // E.g. "3-switch-port.txt" gives "3", "switch", "port"; empty pieces are removed, so
            // "3--x" gives type "x", and pieces after the third are ignored.
            string[] strTmps = strContent.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (strTmps.Length > 0)
            {
                // Each ref value is set only when its piece exists; otherwise the caller's value
                // is kept.
                strNum = strTmps[0];
            }
            if (strTmps.Length > 1)
            {
                strType = strTmps[1];
            }
            if (strTmps.Length > 2)
            {
                strTitle = strTmps[2];
            }
        }
    }
}
