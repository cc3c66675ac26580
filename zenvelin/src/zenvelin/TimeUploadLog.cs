/*
 * Periodically uploads workspace .txt files that have not been uploaded yet, at most once per
 * 60-minute window. A caller invokes Excute on the shared instance. When the window has passed and
 * user.ini names a user, ThreadRun reads customer details from several ini files on a background
 * thread. It hands them to UploadWorkSpaceAllFile, which queues an FTP upload for each pending
 * file. NoUploadFiles instead renames chosen files with an UnUpload_ prefix and registers them
 * with FtpHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenveLin.NetDetect.Core;
namespace zenvelin
{
   public  class TimeUploadLog
    {
       private static TimeUploadLog m_timeUploadlog = null;

       /// <summary>
       /// Creates one shared instance on the first call; the schedule state lives on it.
       /// </summary>
       public static TimeUploadLog Instance()
       {
           if (m_timeUploadlog == null)
           {
               m_timeUploadlog = new TimeUploadLog();
           }
           return m_timeUploadlog;
       } 
       /// <summary>
       /// DefaultTime marks the schedule as unset.
       /// </summary>
       private DateTime m_time = DateTimeHelper.DefaultTime;
       /// <summary>
       /// The getter schedules on first read, so the first Excute call never uploads. Example: a
       /// first call at 10:00 sets 11:00 and returns; a call at 11:05 runs and moves the next time
       /// to 12:05.
       /// </summary>
       private DateTime m_nextTime
       {
           get
           {
               if (m_time == DateTimeHelper.DefaultTime)
               {
                   SetNextTime();
               }
               return m_time;
           }
           set { m_time = value; }
       }

       private  void SetNextTime()
       {
           m_time = DateTime.Now.AddMinutes(60);
       }

       /// <summary>
       /// Only the last line of user.ini is checked; a missing or blank value blocks uploading.
       /// </summary>
       private  bool IsRightCustomer()
       {
           string strUser = StorageHelper.ReadLastLine("user.ini");
           if (StringHelper.IsNullOrWhiteSpace(strUser))
           {
               return false;
           }
           return true;
       }
       private string GetFileString(string fileName)
       {
           return StorageHelper.ReadLastLine(fileName);
       }
       public void Excute()
       {
           if (m_nextTime > DateTime.Now)
           {
               return;
           }
           // The time moves forward before the user check, so a missing user also waits a full
           // hour before the next attempt.
           SetNextTime();
           if (!IsRightCustomer())
           {
               return;
           }
           // Uploading runs on a separate thread, so Excute returns at once.
           ThreadHelper.Run(new System.Threading.ThreadStart(ThreadRun));
       }
       void ThreadRun()
       {
           string strUser = GetFileString("user.ini");
           string strPhone = GetFileString("phone.ini");
           string strFinnal = GetFileString("buyser.ini");
           string customerTypeStr = GetFileString("customerType.ini");
           // customerTypeStr is passed on as customerNum, while the value mapped by
           // CustomTypeHepler goes in as customerType.
           string customerType = CustomTypeHepler.GetCustomerType(customerTypeStr);
           var m_lstFile = new List<string>();
           // Passes no specified path, no network init and automatic upload; the other options
           // keep their defaults.
           UploadWorkSpaceAllFile(m_lstFile, strUser, strPhone, strFinnal, customerType, customerTypeStr, false, false, true);
       }
       /// <summary>
       /// Copies every argument into a new BatchdataInfo for one file. isAtuoUpload chooses
       /// AutoFtpUpload_logic over ftpUpload_logic, and both run through ExcuteHandler.
       /// </summary>
       public  void InitBatchDataInfo(string fileName, bool isHideTips, string userName, string phone, string finnalUser, string customerType, string customerNum, bool isSpecifyPath = false, bool isAtuoUpload = false, string uploaderType = "直接用户", string uploadProvince = "", string email = "", string customerName = "", string customertelphone = "", string customerRole = "", bool isIgnoreReport = false)
       {
           var infobatch = new BatchdataInfo();
           infobatch.m_fileName = fileName;
           infobatch.m_addUser = userName;
           infobatch.m_phone = phone;
           infobatch.m_finnalUser = finnalUser;
           infobatch.m_isHideTips = isHideTips;
           infobatch.m_isSpecifyPath = isSpecifyPath;
           infobatch.m_CustomerType = customerType;
           infobatch.m_CustomerNum = customerNum; 
           infobatch.UploaderType = uploaderType;
           infobatch.UploadProvince = uploadProvince;
           infobatch.m_Email = email;
           infobatch.m_CustomerName = customerName;
           infobatch.m_CustomerTelphone = customertelphone;
           infobatch.m_CustomerRole = customerRole;
           infobatch.m_IsIgnoreReport = isIgnoreReport;
           if (isAtuoUpload)
           {
               ExcuteHandler.Excute(new AutoFtpUpload_logic(infobatch));
           }
           else
           {
               ExcuteHandler.Excute(new ftpUpload_logic(infobatch));
           } 
       }
       /// <summary>
       /// Appends to the caller's list, so any entries already in it are uploaded too.
       /// </summary>
       public  void UploadWorkSpaceAllFile(List<string> m_lstFile, string userName, string phone, string finnalUser, string customerType, string customerNum, bool isSpecifyPath = false, bool isInitnet = true, bool isAtuoUpload = false, string uploaderType = "直接用户", string uploadProvince = "", string email = "", string customerName = "", string customertelphone = "", string customerRole = "", bool isIgnoreReport = false)
       {
           FileInfo[] fileInfos = FileHelper.GetFileInfo("workspace", "*.txt");
           foreach (FileInfo item in fileInfos)
           {
               // Files that IsAlreadyUploadFile reports are skipped; the rest are queued.
               if (!FileHelper.IsAlreadyUploadFile(item.FullName))
               {
                   m_lstFile.Add(item.FullName);
               }
           }
           if (isInitnet)
           {
               // Init receives the count of files about to be uploaded, including any the caller
               // supplied.
               NetAssessOperation.Init(m_lstFile.Count);
           }
           foreach (string item in m_lstFile)
           {
               InitBatchDataInfo(item, true, userName, phone, finnalUser, customerType, customerNum, isSpecifyPath, isAtuoUpload, uploaderType, uploadProvince, email, customerName, customertelphone, customerRole, isIgnoreReport);
           }

       }

       /// <summary>
       /// Each name is relative to workspace. Only a successful rename is registered with
       /// FtpHelper, under its new UnUpload_ name.
       /// </summary>
       public void NoUploadFiles(string[] strFiles)
       {
            string oldfilepath, targetFileName;
           foreach (var item in strFiles)
           {
               oldfilepath = string.Format("{0}\\{1}", "workspace", item);
                targetFileName = string.Format("{0}\\{1}{2}", "workspace", "UnUpload_",item);
              if (FileHelper.MoveFileToReName(oldfilepath, FileHelper.GetPath(targetFileName, false)))
               {
                 FtpHelper.AddDicFtpFile(item, targetFileName,true);
               }        
           }
       }

    }
}
