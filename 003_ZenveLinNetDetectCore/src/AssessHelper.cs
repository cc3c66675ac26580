using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Runs a device assessment, and remembers which temp\JOBID&lt;n&gt; folder holds the analysis of
    /// each log.
    /// </summary>
    public class AssessHelper
    {
        private static Dictionary<string, string> m_dicAssessFiles = new Dictionary<string, string>();
        private static object m_assessFilesObj = new object();

        /// <summary>
        /// The JOBID folder name of a log file name, or "" when none was started for it.
        /// </summary>
        public static string GetTempFolderName(string fileName)
        {
            string folderName;
            lock (m_assessFilesObj)
            {
                if (fileName != null && m_dicAssessFiles.TryGetValue(fileName, out folderName))
                {
                    return folderName;
                }
            }
            return "";
        }

        public static void AddAssessFile(string fileName, int num)
        {
            lock (m_assessFilesObj)
            {
                m_dicAssessFiles[fileName] = string.Format("{0}{1}", "JOBID", num);
            }
        }
    }
}
