/*
 * Uploads one workspace log through the SystemClass flow. Init always succeeds. Operation calls
 * FtpHelper.FtpUpload with its last argument true and returns the status as an int along with the
 * message text. The result and completion hooks do nothing.
 */
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    /// <summary>
    /// The hourly upload of one workspace log, with no message.
    /// </summary>
    public class AutoFtpUpload_logic : SystemClass
    {
        public AutoFtpUpload_logic(BatchdataInfo m_data)
            : base(m_data)
        {
        }

        public override bool Init()
        {
            return true;
        }

        public override OperationResult Operation(BatchdataInfo data)
        {
            string strResult = "";
            return new OperationResult { resultType = (int)FtpHelper.FtpUpload(data, ref strResult, true), resultInfo = strResult };
        }

        public override void OperResult(OperationResult operResult)
        {
        }

        public override void AllComplete()
        {
        }
    }
}
