namespace ZenveLin.NetDetect.Core
{
    public enum EBatchDataType
    {
        /// <summary>分页评估</summary>
        EPage,
        /// <summary>一键收集</summary>
        EOne
    }

    public enum ExcelStateResult
    {
        success,
        dataError,
        exception
    }

    /// <summary>
    /// The connections set the lower-case states; the windows read the same values under their own names.
    /// </summary>
    public enum NetAssessState
    {
        success,
        connectError,
        UsernameorPasswordCheckFail,
        FileCreateFail,
        FileReadFail,
        Success = success,
        ConnectionFail = connectError
    }

    public enum FtpOperationStateResult
    {
        success,
        notExist,
        ftpState,
        ftpException,
        exception,
        /// <summary>The server could not be reached; the report is still made.</summary>
        UserError,
        SuccessFul = success,
        SUCCESS = success
    }
}
