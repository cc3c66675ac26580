/*
 * Runs an FTP upload as one task of the SystemClass pipeline and reacts to its result. Operation
 * performs the upload and keeps the resulting state and message in fields. OperResult then queues
 * a Word report after a successful or user-error outcome. AllComplete clears working files,
 * uploads the workspace on success, shows the outcome in a message box, then starts an update
 * prompt on a separate thread. AllComplete depends on Operation having run, since it reads the
 * state and message Operation left.
 */
using ZenveLin.NetDetect.Core;
using System.Collections.Generic;
using System.Windows.Forms;

namespace zenvelin
{
    /// <summary>
    /// ftp上传逻辑
    /// </summary>
    class ftpUpload_logic : SystemClass
    {
        FtpOperationStateResult state;
        string strResult = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="m_data">数据</param>
        public ftpUpload_logic(BatchdataInfo m_data)
            : base(m_data)
        {
            // Turns on the progress bar for this task through the shared data object.
            data.m_isRunProgressBar = true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public override bool Init()
        {
            // No preparation is needed, so initialisation always succeeds.
            return true;
        }

        /// <summary>
        /// 操作
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>操作结果</returns>
        public override OperationResult Operation(BatchdataInfo data)
        {
            // Uses the data passed in rather than the base field. strResult is filled by reference
            // with the helper's message and kept for AllComplete.
            state = FtpHelper.FtpUpload(data, ref strResult, true);

            // The enum is carried as an int and cast back in OperResult.
            return new OperationResult() { resultType = (int)state };
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        /// <param name="operResult">操作结果</param>
        public override void OperResult(OperationResult operResult)
        {
            FtpOperationStateResult state = (FtpOperationStateResult)operResult.resultType;
            switch (state)
            {
                //提交数据FTP完成
                case FtpOperationStateResult.SuccessFul:
                // A user error is handled like success: both lead to the report unless reports are
                // suppressed.
                case FtpOperationStateResult.UserError:
                    {
                        if (!data.m_IsIgnoreReport)
                        {
                            //word报告生成
                            ExcuteHandler.Excute(new WordReport_logic(data));
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 任务全部完成
        /// </summary>
        public override void AllComplete()
        {
            //清除文件
            FileHelper.OperationFilesClear();

            //提示
            string strState = "信息上传完毕，谢谢您的支持!";
            // Any state other than SuccessFul, including UserError, shows the failure text with
            // the message captured in Operation.
            if (state != FtpOperationStateResult.SuccessFul)
                strState = string.Format("信息上传失败，请重新尝试\n{0}", strResult);

            //上传操作工具
            if (state == FtpOperationStateResult.SuccessFul)
            {
                // The workspace upload runs synchronously, before the message box appears.
                UploadWorkSpaceAllFile();
            }

            // The update prompt starts only after the box returns OK. It runs on its own thread,
            // so this method does not wait for it.
            if (MessageBox.Show(strState, "提示") == DialogResult.OK)
            {
                //提示升级信息
                {
                    string strInfo = "有新的版本更新，需要立即更新吗？";
                    ThreadHelper.Run(new System.Threading.ThreadStart(new UpdateFiles.FtpUploadFile(strInfo).Excute));
                }
            }
        }
        /// <summary>
        /// 上传工作空间的所有文件
        /// </summary>
        private void UploadWorkSpaceAllFile()
        {
            // Passes an empty ignore list; the remaining positional arguments come from the task
            // data and fixed values.
            List<string> listIgnore = new List<string>();
            TimeUploadLog.Instance().UploadWorkSpaceAllFile(listIgnore, data.m_addUser, data.m_phone, data.m_finnalUser,
                data.m_CustomerType,data.m_CustomerNum, false, false, true, "直接用户", "", "", "", "", "", false);
        }
    }
}
