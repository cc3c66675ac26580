/*
 * Uploads detection result files, or plain strings, to an FTP server and keeps track of what each
 * local file was renamed to along the way. FtpUpload is the main path: it locates the file, works
 * on a copy under the workspace folder, appends customer details, renames the copy to a
 * descriptive name, uploads it through the FluentFTP-based UploadFtp, then renames it again with a
 * "_0" or "_1" suffix for failure or success. Each rename is stored in a static name map behind
 * its own lock, which GetDicFtpFiles and GetReAssessRealFileName read back to find a file's
 * current name. Upload and Download take an explicit URL and credentials and use FtpWebRequest
 * instead. The FtpUploadOnly methods skip the workspace copy and the appended details.
 */
using System;
using System.IO;
using System.Net;
using ZenveLin.NetDetect.Core.Properties;
using FluentFTP;
using System.Threading;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    #region FTP类

    public class FtpHelper
    {
        #region 记录上传FTP文件的名字

        /// <summary>
        /// Maps the name FileHelper.GetFileName gives for an original path to the name it gives for
        /// the path that file was last renamed to. A later entry for the same key replaces the
        /// earlier one, so files with the same name in different folders share one entry. Being
        /// static, the map is shared by every caller in the process.
        /// </summary>
        static Dictionary<string, string> m_dicFtpFileChange = new Dictionary<string, string>();
        /// <summary>
        /// Lock taken around every read, write and clear of the name map.
        /// </summary>
        static object m_objDicFiles = new object();
        static object m_uploadObj = new object();

        /// <summary>
        /// 添加发送Ftp的文件
        /// </summary>
        /// <param name="oldFileName"></param>
        /// <param name="newFileName"></param>
        public static void AddDicFtpFile(string oldFileName, string newFileName, bool isRecord = true)
        {
            // With isRecord false nothing is recorded, so FtpUpload can still rename files without
            // touching the map.
            if (!isRecord) { return; }

            lock (m_objDicFiles)
            {
                var oldName = FileHelper.GetFileName(oldFileName);
                var newName = FileHelper.GetFileName(newFileName);

                string hasUploadFileName;
                // An existing key is overwritten rather than passed to Add, which throws on a
                // duplicate key, so recording the same file twice keeps only the latest name.
                if (m_dicFtpFileChange.TryGetValue(oldName, out hasUploadFileName))
                {
                    m_dicFtpFileChange[oldName] = newName;
                }
                else
                {
                    m_dicFtpFileChange.Add(oldName, newName);
                }
            }
        }

        /// <summary>
        /// 获取上传后的相关文件
        /// </summary>
        /// <param name="oldFileName"></param>
        /// <returns></returns>
        public static string GetDicFtpFiles(string oldFileName)
        {
            var oldName = FileHelper.GetFileName(oldFileName);

            string hasUploadFileName;
            lock (m_objDicFiles)
            {
                // A hit returns the stored name alone, without a folder. A miss falls through and
                // returns the argument unchanged, folder included if it had one.
                if (m_dicFtpFileChange.TryGetValue(oldName, out hasUploadFileName))
                {
                    return hasUploadFileName;
                }
            }

            return oldFileName;
        }

        /// <summary>
        /// Finds where a file lives after FtpUpload's renames. The mapped name is tried first in
        /// the folder of the given file, then under the relative workspace folder, and the input is
        /// returned unchanged if neither exists. For example, if a.txt was recorded as renamed to
        /// a_1.txt, the folder part of the input joined with a_1.txt is checked first, then
        /// workspace\a_1.txt.
        /// </summary>
        public static string GetReAssessRealFileName(string fileName)
        {
            var oldPath = FileHelper.GetFilePathNotFileName(fileName);

            var newFileName = GetDicFtpFiles(fileName);

            var newFilePath = string.Format("{0}\\{1}", oldPath, newFileName);
            bool isFullPath = false;
            if (FileHelper.IsExist(newFilePath, ref isFullPath))
            {
                return newFilePath;
            }

            newFilePath = string.Format("{0}\\{1}", "workspace", newFileName);
            if (FileHelper.IsExist(newFilePath, ref isFullPath))
            {
                return newFilePath;
            }

            return fileName;
        }

        /// <summary>
        /// 清除上传的相关文件 
        /// </summary>
        public static void ClearDicFtpFiles()
        {
            // Taking the same lock keeps a clear from running in the middle of an add or a lookup.
            lock (m_objDicFiles)
            {
                m_dicFtpFileChange.Clear();
            }
        }

        #endregion 记录上传FTP文件的名字

        #region 上传文件

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        public static FtpOperationStateResult Upload(string fileName, string uploadUrl, string userName, string password, ref string strResult, bool isFileNameOnlyString = false)
        {
            // A blank name is reported as notExist without contacting the server.
            if (StringHelper.IsNullOrWhiteSpace(fileName))
            {
                return FtpOperationStateResult.notExist;
            }

            // The first attempt uses passive mode. Only an ftpException result, which the overload
            // returns for any thrown exception including timeouts, triggers a second attempt in
            // active mode. Other results, such as ftpState or notExist, are returned at once, and
            // a retry's result and message replace the first attempt's.
            var result = UploadFtp(fileName, uploadUrl, userName, password, ref strResult, true, isFileNameOnlyString);
            if (result != FtpOperationStateResult.ftpException)
            {
                return result;
            }
            return UploadFtp(fileName, uploadUrl, userName, password, ref strResult, false, isFileNameOnlyString);
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="uploadFileName"></param>
        /// <param name="strResult"></param>
        /// <param name="isFileNameOnlyString"></param>
        /// <param name="ftpAddress"></param>
        /// <returns></returns>
        public static FtpOperationStateResult UploadFtp(string fileName, string uploadFileName, ref string strResult, bool isFileNameOnlyString = false, string ftpAddress = "")
        {
            var result = FtpOperationStateResult.success;

            byte[] bufferBytes;
            // With isFileNameOnlyString the fileName argument is itself the content and is turned
            // into bytes by EncodingHelper. Otherwise the whole file is read into memory. This
            // read happens before the try block, so a missing or unreadable file throws to the
            // caller rather than becoming a result code.
            if (isFileNameOnlyString)
            {
                bufferBytes = EncodingHelper.GetBytes(fileName);
            }
            else
            {
                FileInfo fileInf = new FileInfo(fileName);

                bufferBytes = new byte[fileInf.Length];
                using (var fileSteam = fileInf.OpenRead())
                {
                    fileSteam.Read(bufferBytes, 0, Convert.ToInt32(fileInf.Length));
                }
            }

            // A blank remote name or empty content returns ftpState before any connection is made.
            if (StringHelper.IsNullOrWhiteSpace(uploadFileName) || bufferBytes == null || bufferBytes.Length <= 0)
            { result = FtpOperationStateResult.ftpState; return result; }

            try
            {
                using (var ftpClient = new FtpClient())
                {
                    // An explicit ftpAddress overrides the configured host, but the credentials
                    // always come from ConfigHelper.FtpConfig, whichever host is used.
                    ftpClient.Host = !StringHelper.IsNullOrWhiteSpace(ftpAddress) ? ftpAddress : ConfigHelper.FtpConfig.m_address;

                    ftpClient.EncryptionMode = FtpEncryptionMode.None;
                    ftpClient.DataConnectionType = FtpDataConnectionType.PASV;
                    ftpClient.Credentials = new System.Net.NetworkCredential(ConfigHelper.FtpConfig.m_username, ConfigHelper.FtpConfig.m_password);
                    // ReadTimeout is in milliseconds, so 30000 means 30 seconds.
                    ftpClient.ReadTimeout = 30000;

                    // The write stream sits inside the client's using block, so it is disposed
                    // while the connection is still open and the transfer can finish.
                    using (var ftpStream = ftpClient.OpenWrite(uploadFileName.RemoveBlanks()))
                    {
                        ftpStream.Write(bufferBytes, 0, bufferBytes.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to a fixed user message, and the result becomes
                // ftpException unless the retry below replaces it.
                strResult = string.Format("网络或者云端服务器异常，请检查网络！稍后再试！\r\n{0}", ex.Message);
                result = FtpOperationStateResult.ftpException;

                try
                {
                    // When no host was given, one retry goes to a fixed fallback host; since that
                    // literal is non-blank, the retry follows every first failure. The fallback is
                    // passed as ftpAddress, so a failure in the retry skips this branch and
                    // recursion stops after one level. strResult is cleared first, so only the
                    // retry's message survives, and the retry's result is returned.
                    if (StringHelper.IsNullOrWhiteSpace(ftpAddress) && !StringHelper.IsNullOrWhiteSpace("203.0.113.10"))
                    {
                        strResult = "";
                        return UploadFtp(fileName, uploadFileName, ref strResult, isFileNameOnlyString, "203.0.113.10");
                    }
                }
                catch
                {

                }
            }

            return result;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="uploadFileName"></param>
        /// <param name="strResult"></param>
        /// <param name="isUsePassive"></param>
        /// <param name="isFileNameOnlyString"></param>
        /// <returns></returns>
        static FtpOperationStateResult UploadFtpCommon(string fileName, string uploadFileName, ref string strResult, bool isUsePassive = false, bool isFileNameOnlyString = false)
        {
            var result = FtpOperationStateResult.success;
            System.IO.Stream requestStream = null;
            FtpWebResponse ftpWebResponse = null;
            try
            {
                var uploadFullFileUrl = string.Format("ftp://{0}/{1}", ConfigHelper.FtpConfig.m_address, uploadFileName.RemoveBlanks());
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(uploadFullFileUrl);
                ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                ftpWebRequest.UsePassive = isUsePassive;
                ftpWebRequest.UseBinary = true;
                ftpWebRequest.Timeout = 30000;
                ftpWebRequest.Proxy = null;
                ftpWebRequest.Credentials = new System.Net.NetworkCredential()
                {
                    UserName = ConfigHelper.FtpConfig.m_username,
                    Password = ConfigHelper.FtpConfig.m_password
                };

                requestStream = ftpWebRequest.GetRequestStream();
                if (!ReadFileInfoToFtpWebRequest(fileName, requestStream, isFileNameOnlyString))
                {
                    result = FtpOperationStateResult.notExist;
                    return result;
                }
                requestStream.Close();

                ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();

                if (ftpWebResponse.StatusCode != FtpStatusCode.ClosingData)
                {
                    strResult = ftpWebResponse.StatusCode.ToString();
                    result = FtpOperationStateResult.ftpState;
                }
            }
            catch (Exception)
            {
                strResult = "网络或者云端服务器异常，请检查网络！稍后再试！";
                result = FtpOperationStateResult.ftpException;
            }
            finally
            {
                if (ftpWebResponse != null) { ftpWebResponse.Close(); }
                if (requestStream != null) { requestStream.Close(); }
            }
            return result;
        }

        /// <summary>
        /// Performs one upload of a file or a string to the full uploadUrl with FtpWebRequest and
        /// reports the outcome as a result code instead of throwing. Upload calls it with passive
        /// mode first and active mode second.
        /// </summary>
        static FtpOperationStateResult UploadFtp(string fileName, string uploadUrl, string userName, string password,
            ref string strResult, bool isUsePassive = false, bool isFileNameOnlyString = false)
        {
            var result = FtpOperationStateResult.success;
            System.IO.Stream requestStream = null;
            FtpWebResponse ftpWebResponse = null;
            try
            {
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(uploadUrl);
                ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                ftpWebRequest.UsePassive = isUsePassive;
                ftpWebRequest.UseBinary = true;
                // Timeout is in milliseconds, so each request here gives up after 10 seconds.
                ftpWebRequest.Timeout = 10000;
                // A null Proxy keeps any system proxy out of the request.
                ftpWebRequest.Proxy = null;
                ftpWebRequest.Credentials = new System.Net.NetworkCredential()
                {
                    UserName = userName,
                    Password = password
                };

                // The data is written into the request stream. A read failure or an empty string
                // returns notExist, and the finally block still closes the stream.
                requestStream = ftpWebRequest.GetRequestStream();
                if (!ReadFileInfoToFtpWebRequest(fileName, requestStream, isFileNameOnlyString))
                {
                    result = FtpOperationStateResult.notExist;
                    return result;
                }

                // The request stream must be closed before GetResponse, which then gives the
                // server's final reply for the transfer. ClosingData is the reply expected after a
                // successful transfer, so any other status is returned as text together with
                // ftpState.
                requestStream.Close();

                ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();

                if (ftpWebResponse.StatusCode != FtpStatusCode.ClosingData)
                {
                    strResult = ftpWebResponse.StatusCode.ToString();
                    result = FtpOperationStateResult.ftpState;
                }
            }
            catch (Exception)
            {
                // Any exception, network or otherwise, becomes ftpException with a fixed user
                // message. This is the only result Upload retries on.
                strResult = "网络或者云端服务器异常，请检查网络！稍后再试！";
                result = FtpOperationStateResult.ftpException;
            }
            finally
            {
                if (ftpWebResponse != null) { ftpWebResponse.Close(); }
                if (requestStream != null) { requestStream.Close(); }
            }
            return result;
        }

        static bool RemoteCertificateCallback(object sender,
           System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// 确定读取的文件类型
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="requestStream"></param>
        /// <param name="isOnlyString"></param>
        /// <returns></returns>
        static bool ReadFileInfoToFtpWebRequest(string fileName, Stream requestStream, bool isOnlyString = false)
        {
            // Both branches return false when there is nothing to send, and callers report that as
            // notExist.
            if (isOnlyString)
            {
                return StringToFtpWebRequest(fileName, requestStream);
            }
            else
            {
                return ReadFileToFtpWebRequest(fileName, requestStream);
            }
        }

        /// <summary>
        /// 读取字符串流到Ftp
        /// </summary>
        /// <param name="strWord"></param>
        /// <param name="requestStream"></param>
        /// <returns></returns>
        static bool StringToFtpWebRequest(string strWord, Stream requestStream)
        {
            var bytes = EncodingHelper.GetBytes(strWord);
            // An empty string encodes to zero bytes and returns false before anything is written.
            if (bytes.Length <= 0) { return false; }

            requestStream.Write(bytes, 0, bytes.Length);
            return true;
        }

        /// <summary>
        /// 读取文件到Ftp
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="requestStream"></param>
        /// <returns></returns>
        static bool ReadFileToFtpWebRequest(string fileName, Stream requestStream)
        {
            FileStream fileStream = null;
            try
            {
                // Opened for reading only, sharing it, so a read-only file or one held open
                // elsewhere is uploaded too.
                fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // The file is copied in 1 KB chunks until Read returns 0 at end of file, so files
                // of any size stream without being held whole in memory.
                var buffer = new byte[1024];
                while (true)
                {
                    int bytesRead = fileStream.Read(buffer, 0, buffer.Length);
                    if (bytesRead == 0) { break; }
                    requestStream.Write(buffer, 0, bytesRead);
                }
            }
            catch
            {
                // Any error returns false, including a missing file or a failed write to the
                // request stream. The caller then reports notExist even when the failure was on
                // the network side.
                return false;
            }
            finally
            {
                if (fileStream != null) { fileStream.Close(); }
            }
            return true;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="downloadUrl"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="strResult"></param>
        /// <returns></returns>
        public static FtpOperationStateResult Download(string fileName, string downloadUrl, string userName, string password, ref string strResult)
        {
            // Writes the remote file at downloadUrl to the local path fileName. FileMode.Create
            // replaces an existing local file or creates a new one.
            Stream requestStream = null;
            FileStream fileStream = null;
            FtpWebResponse ftpWebResponse = null;
            var result = FtpOperationStateResult.success;
            try
            {
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(downloadUrl);
                ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpWebRequest.Proxy = null;
                ftpWebRequest.Credentials = new System.Net.NetworkCredential() { UserName = userName, Password = password };
                requestStream = ftpWebRequest.GetResponse().GetResponseStream();

                fileStream = File.Open(fileName, FileMode.Create);
                int bytes = 1024;

                var buffer = new byte[bytes];

                while (true)
                {
                    // The response is copied in 1 KB chunks until Read returns 0 at the end of the
                    // remote data.
                    int bytesRead = requestStream.Read(buffer, 0, bytes);
                    if (bytesRead == 0) { break; }
                    fileStream.Write(buffer, 0, bytesRead);
                }
                requestStream.Close();

                ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                if (ftpWebResponse.StatusCode != FtpStatusCode.ClosingData)
                {
                    strResult = ftpWebResponse.StatusCode.ToString();
                    result = FtpOperationStateResult.ftpState;
                }
            }
            catch (Exception ex)
            {
                // Failures return the exception result with the exception's own message, unlike
                // the fixed text the upload methods use.
                strResult = ex.Message;
                result = FtpOperationStateResult.exception;
            }
            finally
            {
                if (ftpWebResponse != null) { ftpWebResponse.Close(); }
                if (fileStream != null) { fileStream.Close(); }
                if (requestStream != null) { requestStream.Close(); }
            }
            return result;
        }

        /// <summary>
        /// Serializes FtpUpload calls, so only one file at a time goes through the copy, rename and
        /// upload sequence.
        /// </summary>
        static object m_ftpUploadObj = new object();

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="strResult"></param>
        /// <param name="isRecord"></param>
        /// <returns></returns>
        public static FtpOperationStateResult FtpUpload(BatchdataInfo data, ref string strResult, bool isRecord= true)
        {
            lock (m_ftpUploadObj)
            {

                // A blank file name ends the call with ftpState before any file is touched.
                if (StringHelper.IsNullOrWhiteSpace(data.m_fileName)) { return FtpOperationStateResult.ftpState; }

                data.m_isSpecifyPath = false;

                string score = "";

                // At least one of the added user, phone, email or final user must be non-blank,
                // otherwise ftpState is returned.
                if (StringHelper.IsNullOrWhiteSpace(data.m_addUser)
                     && StringHelper.IsNullOrWhiteSpace(data.m_phone) && StringHelper.IsNullOrWhiteSpace(data.m_Email) && StringHelper.IsNullOrWhiteSpace(data.m_finnalUser))
                {
                    return FtpOperationStateResult.ftpState;
                }

                var uploadFilePath = "";
                string uploadFileName = data.m_fileName;
                if (!data.m_isSpecifyPath)
                {
                    bool isFullPath = false;
                    // The name is tried as given, then under the workspace folder. If neither
                    // exists, RemoveOperationFiles is called on the workspace form of the path and
                    // notExist is returned.
                    if (!FileHelper.IsExist(uploadFileName, ref isFullPath))
                    {
                        uploadFileName = string.Format("{0}\\{1}", "workspace", uploadFileName);
                    }

                    if (!FileHelper.IsExist(uploadFileName, ref isFullPath))
                    {
                        FileHelper.RemoveOperationFiles(uploadFileName);
                        return FtpOperationStateResult.notExist;
                    }

                    // From here on uploadFileName is the workspace copy. When the file was found
                    // under workspace already, that copy is the file itself.
                    uploadFileName = CopyFileToWorkSpace(uploadFileName);

                    score = FileHelper.GetAssessScore(uploadFileName).ToString();

                    data.HostName = FileHelper.GetHostName(uploadFileName);

                    // A customer type that is already set is kept. Otherwise it is derived from
                    // whether a customer number is present.
                    data.m_CustomerType = CustomTypeHepler.GetCustomerType(data.m_CustomerNum, data.m_CustomerType);

                    // The name embeds the current time, so repeated uploads of the same file get
                    // different remote names.
                    data.UploadFileName = GetUploadFileName(data.m_finnalUser,
                        data.HostName,
                        score,
                        data.UploadProvince,
                        data.m_addUser,
                        data.m_phone,
                        data.m_CustomerType,
                        data.m_CustomerNum,
                        data.UploaderType,
                        data.m_Email,
                        data.m_CustomerName,
                        data.m_CustomerTelphone,
                        data.m_CustomerRole);

                    // Details are added to the workspace copy before it is renamed and uploaded,
                    // so the uploaded file carries them.
                    AppendUploadFileInfo(uploadFileName,
                        score,
                        data.UploadProvince,
                        data.m_addUser,
                        data.m_phone,
                        data.m_CustomerType,
                        data.m_CustomerNum,
                        data.UploaderType,
                        data.m_Email,
                        data.m_CustomerName,
                        data.m_CustomerTelphone,
                        data.m_CustomerRole);

                    // The descriptive name replaces the file name but keeps the workspace folder.
                    uploadFilePath = Path.Combine(Path.GetDirectoryName(uploadFileName), data.UploadFileName);

                    // The map is keyed by the workspace copy's name, which matches the original
                    // file's name, so the success or failure rename below overwrites this entry.
                    // For example, report.txt becomes workspace\report.txt, then the descriptive
                    // name, then that name with _1, and the map ends with report.txt pointing at
                    // the _1 file.
                    if (uploadFileName != uploadFilePath)
                    {
                        FileHelper.MoveFileToReName(uploadFileName, uploadFilePath);

                        AddDicFtpFile(uploadFileName, uploadFilePath, isRecord);
                    }
                }
                else
                {
                    data.UploadFileName = FileHelper.GetNewNameByAddEndString(FileHelper.GetFileName(uploadFileName), DateTimeHelper.GetCurrentTimeFileString(), "_");
                    uploadFilePath = uploadFileName;
                }

                // Uploads through the FluentFTP path with the configured credentials, including
                // its single fallback-host retry.
                var result = UploadFtp(uploadFilePath, data.UploadFileName, ref strResult);
                if (result != FtpOperationStateResult.success)
                {
                    // On failure the local file is renamed with _0 and the map points there. The
                    // method then returns before RemoveOperationFiles runs.
                    SetUnUploadSuccessFlag(uploadFileName, uploadFilePath, isRecord);

                    return result;
                }
                else
                {
                    // On success the local file is renamed with _1 and the map is updated to that
                    // name.
                    AddDicFtpFile(uploadFileName, ChangeHasUploadFiles(uploadFilePath), isRecord);
                }

                // Called with the workspace path as it was before the renames.
                FileHelper.RemoveOperationFiles(uploadFileName);
                return result;
            }
        }

        /// <summary>
        /// Inserts _0 before the extension, so a.txt becomes a_0.txt. olderName is mapped to the
        /// new path only if the move reports success.
        /// </summary>
        static void SetUnUploadSuccessFlag(string olderName, string fileName, bool isresult)
        {
            var newFilePath = FileHelper.GetFilePathNotFileName(fileName);
            var shortName = FileHelper.GetFileNameNoExt(fileName);
            var extName = FileHelper.GetExtension(fileName);
            var newFullName = string.Format("{0}\\{1}{2}{3}",
                                newFilePath,
                                shortName,
                                "_0",
                                extName);
            if (FileHelper.MoveFileToReName(fileName, newFullName))
            {
                AddDicFtpFile(olderName, newFullName, isresult);
            }
        }

        /// <summary>
        /// Inserts _1 before the extension, so a.txt becomes a_1.txt. The new path is returned
        /// whether or not the move reports success.
        /// </summary>
        static string ChangeHasUploadFiles(string fileName)
        {
            var extName = FileHelper.GetExtension(fileName);
            var shortName = FileHelper.GetFileNameNoExt(fileName);
            var newFileName = string.Format("{0}\\{1}{2}{3}",
                                FileHelper.GetFilePathNotFileName(fileName),
                                shortName,
                                "_1",
                                extName);

            FileHelper.MoveFileToReName(fileName, newFileName);
            return newFileName;
        }

        /// <summary>
        /// 拷贝一份文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        static string CopyFileToWorkSpace(string fileName)
        {
            // Copies the file into workspace under the same name unless a file of that name is
            // already there, in which case the existing file is reused untouched. The returned
            // path is what FileHelper.GetPath gives for the workspace path.
            var newName = FileHelper.GetFileName(fileName);
            var newReName = string.Format("{0}\\{1}", "workspace", newName);

            bool isFullPath = false;
            if (!FileHelper.IsExist(newReName, ref isFullPath))
            {
                FileHelper.CopyFileToReName(fileName, FileHelper.GetPath(newReName));
            }

            return FileHelper.GetPath(newReName);
        }

        /// <summary>
        /// 获取上传文件名
        /// </summary>
        /// <param name="devName"></param>
        /// <returns></returns>
        static string GetUploadFileName(string terminalName, string devName, string score, string province, string userName,
            string phone, string customType, string customNum, string uploaderType, string email, string customerName,
            string customerTelphone, string customerRole)
        {
            // Builds a .txt name of labelled fields, each value in ASCII parentheses: terminal,
            // device, current time, province, name and phone. Parentheses inside the terminal name
            // become full-width ones so they cannot be mistaken for the field brackets; R1(a)
            // becomes R1（a）. A blank province falls back to IPHelper.ClientProvince.
            var fileName = string.Format("终端({0})_设备名({1})_时间({2})_省区({3})_姓名({4})_电话({5}).txt",
                terminalName.Replace("(", "（").Replace(")", "）"),
                devName,
                DateTimeHelper.GetCurrentTimeFileString(),
                StringHelper.IsNullOrWhiteSpace(province) ? IPHelper.ClientProvince : province,
                userName,
                phone);

            return fileName.RemoveSpecial();
        }

        static void AppendUploadFileInfo(string filename, string score, string province, string userName,
            string phone, string customType, string customNum, string uploaderType, string email, string customerName,
            string customerTelphone, string customerRole)
        {
            // If the file's trimmed text already ends with the marker line, nothing is written, so
            // running FtpUpload again on the same workspace copy does not stack blocks. The marker
            // must stay the last line written below for this check to keep working.
            if (FileHelper.ReadFileString(filename).Trim().EndsWith("NetDetect append identify"))
                return;

            var strBulider = new System.Text.StringBuilder();
            strBulider.AppendLine("\r\n");
            strBulider.AppendLine("---------------------------------------------------------------------------------------------------");
            strBulider.AppendLine(string.Format("分数:{0}", score));
            strBulider.AppendLine(string.Format("类型:{0}", customType));
            strBulider.AppendLine(string.Format("编号:{0}", customNum));
            strBulider.AppendLine(string.Format("邮件:{0}", email));
            strBulider.AppendLine(string.Format("客户联系人:{0}", customerName));
            strBulider.AppendLine(string.Format("客户电话:{0}", customerTelphone));
            strBulider.AppendLine(string.Format("维护单位:{0}", uploaderType));
            strBulider.AppendLine(string.Format("角色:{0}", customerRole));
            strBulider.AppendLine("---------------------------------------------------------------------------------------------------");
            strBulider.AppendLine("NetDetect append identify");

            FileHelper.WriteLineFile(filename, true, strBulider.ToString());
        }

        static string GetFtpUploadPath(string uploadfileName)
        {
            return string.Format("ftp://{0}/{1}", ConfigHelper.FtpConfig.m_address, uploadfileName);
        }

        #endregion 上传文件

        #region 接口B调用专用

        /// <summary>
        /// Uploads an existing file without copying it or adding details. A blank name gives
        /// ftpState and a missing file gives notExist. The remote name starts as the file's own
        /// name, or fileReName when given, and is passed with the final user to
        /// FileHelper.AddFinnalyUserNameToReNamefileName.
        /// </summary>
        public static FtpOperationStateResult FtpUploadOnly(string fileName, string finnalyUser, ref string strResult, string fileReName = "")
        {
            if (StringHelper.IsNullOrWhiteSpace(fileName)) { return FtpOperationStateResult.ftpState; }

            bool isFullPath = false;
            if (!FileHelper.IsExist(fileName, ref isFullPath))
            {
                return FtpOperationStateResult.notExist;
            }

            var oldName = FileHelper.GetFileName(fileName);

            var uploadFileName = oldName;
            if (!StringHelper.IsNullOrWhiteSpace(fileReName))
            {
                uploadFileName = fileReName;
            }

            var result = UploadFtp(fileName, FileHelper.AddFinnalyUserNameToReNamefileName(fileName, uploadFileName, finnalyUser), ref strResult);

            return result;
        }

        /// <summary>
        /// Uploads strInfo as the content of a remote file named by the name part of
        /// uploadFileName. A blank name gives notExist.
        /// </summary>
        public static FtpOperationStateResult FtpUploadOnlyString(string strInfo, string uploadFileName, ref string strResult)
        {
            var uploadFileName1 = FileHelper.GetFileName(uploadFileName);

            if (StringHelper.IsNullOrWhiteSpace(uploadFileName1)) { return FtpOperationStateResult.notExist; }

            return UploadFtp(strInfo, uploadFileName1, ref strResult, true);
        }

        /// <summary>
        /// 接口B上传调用
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="uploadFileName"></param>
        /// <param name="strResult"></param>
        /// <returns></returns>
        public static FtpOperationStateResult FtpUploadOnlyFileName(string fileName, string uploadFileName, ref string strResult)
        {
            // Only the name part of uploadFileName is used as the remote name, and a blank one
            // gives notExist before the local file is read.
            var uploadFileName1 = FileHelper.GetFileName(uploadFileName);

            if (StringHelper.IsNullOrWhiteSpace(uploadFileName1)) { return FtpOperationStateResult.notExist; }

            return UploadFtp(fileName, uploadFileName1, ref strResult);
        }

        #endregion 接口B调用专用
    }

    #endregion FTP类
}
