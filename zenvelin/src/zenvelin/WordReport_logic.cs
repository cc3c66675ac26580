/*
 * Builds one Word report per uploaded log and saves it as a .docx in the report folder, named
 * after the upload. The report holds a bold title, then the host name, report type, score and
 * upload name, each in its own paragraph. Init only checks the upload name; Operation does all the
 * work.
 */
using System.IO;
using NPOI.XWPF.UserModel;
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    /// <summary>
    /// The report of an uploaded log: report\&lt;upload name&gt;.docx with the device, its type of
    /// report, its score and the log it was made from.
    /// </summary>
    public class WordReport_logic : SystemClass
    {
        public WordReport_logic(BatchdataInfo m_data)
            : base(m_data)
        {
        }

        public static string GetReportFileName(BatchdataInfo data)
        {
            // For an upload named a.log the target is report\a.docx, resolved through
            // FileHelper.GetPath.
            return FileHelper.GetPath(Path.Combine("report", Path.GetFileNameWithoutExtension(data.UploadFileName) + ".docx"));
        }

        public override bool Init()
        {
            // A blank upload name is refused because the report's file name is derived from it.
            return !StringHelper.IsNullOrWhiteSpace(data.UploadFileName);
        }

        public override OperationResult Operation(BatchdataInfo data)
        {
            // The folder must exist before the FileStream below opens.
            FileHelper.CreateFolder("report");
            var doc = new XWPFDocument();
            AddLine(doc, "网络健康检查报告", true);
            AddLine(doc, "设备名称：" + data.HostName, false);
            // A null device type is passed on as an empty string.
            AddLine(doc, "报告类型：" + DevType.GetDevReportTypeName(data.m_devType ?? ""), false);
            AddLine(doc, "分数：" + FileHelper.GetAssessScore(data.m_fileName), false);
            AddLine(doc, "日志：" + data.UploadFileName, false);
            // FileMode.Create overwrites any earlier report with the same name.
            using (var stream = new FileStream(GetReportFileName(data), FileMode.Create, FileAccess.Write))
            {
                doc.Write(stream);
            }
            return new OperationResult();
        }

        /// <summary>
        /// Each call adds one paragraph holding a single run; only the title is bold.
        /// </summary>
        private static void AddLine(XWPFDocument doc, string text, bool isTitle)
        {
            XWPFRun run = doc.CreateParagraph().CreateRun();
            run.SetText(text);
            run.IsBold = isTitle;
        }

        public override void OperResult(OperationResult operResult)
        {
        }

        public override void AllComplete()
        {
        }
    }
}
