/*
 * Carries one row of a batch run: device address and login fields, customer details, run flags,
 * and the file names the run reads and writes. m_fileName is the hub: reading it appends a .txt
 * extension when one is missing, and both TempFolderName and UploadFullFileName are derived from
 * that normalized value. IsEmpty judges a row by its IP and port alone, and Clone makes a shallow
 * copy of all fields.
 */
using System;
using System.IO;

namespace ZenveLin.NetDetect.Core
{
    //批量跑数据--保存产出的数据
    public class BatchdataInfo
    {
        //文件名称
        private string _fileName = "";
        private EBatchDataType _dataType;

        /// <summary>
        /// Only the four flags, HostName and UploadFileName get defaults here; the remaining string
        /// properties, such as m_ipAddress or UploaderType, stay null until assigned.
        /// </summary>
        public BatchdataInfo()
        {
            this.m_isHideTips = false;
            this.m_isRunProgressBar = false;
            this.m_isSpecifyPath = false;
            this.IsShowTelnetDetails = false;
            this.HostName = "";
            UploadFileName = "";
        }

        public string m_ipAddress
        {
            get;
            set;
        }
        public string m_port
        {
            get;
            set;
        }
        public string m_devType
        {
            get;
            set;
        }
        public string m_userName
        {
            get;
            set;
        }
        public string m_password
        {
            get;
            set;
        }
        public string m_enablePwd
        {
            get;
            set;
        }
        public string m_addUser
        {
            get;
            set;
        }
        public string m_phone
        {
            get;
            set;
        }
        public string m_finnalUser
        {
            get;
            set;
        }
        public string m_CustomerType
        {
            get;
            set;
        }
        public string m_CustomerNum
        {
            get;
            set;
        }
        public string m_Email
        {
            get;
            set;
        }
        public string m_CustomerName
        {
            get;
            set;
        }
        public string m_CustomerTelphone
        {
            get;
            set;
        }
        public string m_CustomerRole
        {
            get;
            set;
        }
        public bool m_IsIgnoreReport
        {
            get;
            set;
        }
        /// <summary>
        /// 列表类型，这个类特殊对象保存方式
        /// </summary>
        public EBatchDataType DataType
        {
            get { return this._dataType; }
            set { this._dataType = value; }
        }
        /// <summary>
        /// 临时文件夹名称
        /// </summary>
        public string TempFolderName
        {
            // Strips the directory from the normalized m_fileName, asks AssessHelper for a folder
            // name and prefixes it with temp\; a blank helper result yields an empty string rather
            // than a bare temp\.
            get
            {
                string temp1 = FileHelper.GetFileName(m_fileName);
                string temp2 = AssessHelper.GetTempFolderName(temp1);

                if (StringHelper.IsNullOrWhiteSpace(temp2))
                {
                    return "";
                }
                return string.Format("{0}\\{1}", "temp", temp2);
            }
        }
    
        public string m_fileName
        {
            get {
                // The getter writes back to _fileName: a non-blank value with no dot anywhere gets
                // .txt appended once, e.g. "result" becomes "result.txt" while "a.csv" is left
                // alone; a dot in a directory part also suppresses the suffix.
                if (!StringHelper.IsNullOrWhiteSpace(_fileName) && _fileName.IndexOf(".") < 0)
                {
                    _fileName = string.Format("{0}.{1}", _fileName, "txt");
                }
                return _fileName;
            }
            set { _fileName = value; }
        }


        public string strException = "";//捕获异常信息，弹出对话框提示
        public bool m_isHideTips { get; set; }//不弹出提示窗口,隐藏跑数据时的提示
        public bool m_isRunProgressBar { get; set; }//刷新进度条    
        public bool m_isSpecifyPath { get; set; }//指定文件路径跑数据

        //质量报告的Compare时，引用传递的两个text文件属性
        public string m_compareFiles1 { get; set; }
        public string m_compareFiles2 { get; set; }
        public bool IsShowTelnetDetails
        {
            get;
            set;
        }
        public string HostName
        {
            get;
            set;
        }
        public string UploadFileName
        {
            get;
            set;
        }
        //Uploader工具的类型
        public string UploaderType
        {
            get;
            set;
        }
        //Uploader工具的省份
        public string UploadProvince
        {
            get;
            set;
        }
        public string UploadFullFileName
        {
            get
            {
                return string.Format("{0}\\{1}", System.IO.Path.GetDirectoryName(this.m_fileName), this.UploadFileName);
            }
        }

        //检查列表是否必填--判断ip和port
        public bool IsEmpty()
        {
            // A row counts as empty when either IP or port is blank; no other field is checked, so
            // a row with only these two filled is not empty.
            if (StringHelper.IsNullOrWhiteSpace(m_ipAddress)
                || StringHelper.IsNullOrWhiteSpace(m_port))
            {
                return true;
            }
            return false;
        }

        public BatchdataInfo Clone()
        {
            // MemberwiseClone copies every field shallowly, so the copy starts with the same
            // strings, flags and normalized _fileName, but later assignments to either object do
            // not affect the other.
            return (BatchdataInfo)MemberwiseClone();
        }
    }
}
