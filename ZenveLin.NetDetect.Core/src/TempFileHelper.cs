/*
 * Scans a folder for assessment result files whose names encode a numeric id and a category
 * separated by dashes. It turns those names into counts or id lists without opening the files.
 * FileStatisticsCount adds to the caller's counters and groups ids by category through
 * AddListDicInfo. GetFileAssessIDs filters by one category through the file search pattern and
 * returns its ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    public class TempFileHelper
    {
        /// <summary>
        /// 文件评估信息统计
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="totalCount"></param>
        /// <param name="riskCount"></param>
        /// <param name="proCount"></param>
        /// <param name="unComCount"></param>
        /// <param name="trueCount"></param>
        /// <param name="lstDicIds"></param>
        public static void FileStatisticsCount(string folderName, ref int totalCount, ref int riskCount, ref int proCount, ref int unComCount, ref int trueCount, ref Dictionary<string, List<int>> lstDicIds)
        {
            // get the file names.
            string[] fileNames = FileHelper.GetDirectoryFileName(folderName, "*.txt");

            // An empty folder leaves every ref counter and the dictionary untouched.
            if (fileNames.Length <= 0)
            { return; }

            int id = 0;
            string assessType = "";

            string[] strTemp;
            foreach (string s in fileNames)
            {
                assessType = FileHelper.GetFileName(s);
                // Splitting on '-' with empty entries removed collapses runs of dashes. A name
                // such as 7---待确认---abc yields 7, 待确认 and abc, so id 7 is recorded under 待确认 and
                // both totalCount and unComCount rise by one.
                strTemp = assessType.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                // Names whose first part is not an integer, or that have no second part, are
                // skipped entirely and are not counted in totalCount.
                if (strTemp.Length > 1 && int.TryParse(strTemp[0], out id))
                {
                    AddListDicInfo(lstDicIds, strTemp[1], id);
                    // Counters are incremented, never reset, so the caller must pass zeros to get
                    // counts for this folder alone.
                    totalCount += 1;
                    switch (strTemp[1])
                    {
                        case "无风险":
                            trueCount += 1;
                            break;
                        case "待确认":
                            unComCount += 1;
                            break;
                        case "有问题":
                            proCount += 1;
                            break;
                        case "有风险":
                            riskCount += 1;
                            break;
                        // An unrecognised category still counts toward totalCount and gets a
                        // dictionary entry, but it has no specific counter.
                        default: break;
                    }
                }
            }
        }


        /// <summary>
        /// lstDicIds must be non-null. The first id for a key creates its list, and later ids are
        /// appended only if not already present, so each list holds distinct ids in first-seen
        /// order.
        /// </summary>
        private static void AddListDicInfo(Dictionary<string, List<int>> lstDicIds, string key, int value)
        {
            List<int> lstValues;
            if (!lstDicIds.TryGetValue(key, out lstValues))
            {
                lstValues = new List<int>();
                lstValues.Add(value);
                lstDicIds.Add(key, lstValues);
            }
            else
            {
                if (!lstValues.Contains(value))
                {
                    lstValues.Add(value);
                }
            }
        }

        /// <summary>
        /// 根据文件名称的第二个统计值读取文件中第一位
        /// </summary>
        /// <param name="folderName"></param>
        public static List<int> GetFileAssessIDs(string folderName, string type)
        {
            // get the file names.
            string[] fileNames = FileHelper.GetDirectoryFileName(folderName, string.Format("*---{0}---*.txt", type));

            // The search pattern requires the type between triple dashes, so the loop below does
            // not compare strTemp[1] with type again.
            if (fileNames.Length <= 0)
            { return new List<int>(); }

            int id = 0;
            List<int> result = new List<int>();
            string assessType = "";

            string[] strTemp;
            foreach (string s in fileNames)
            {
                assessType = FileHelper.GetFileName(s);
                strTemp = assessType.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length > 1 && int.TryParse(strTemp[0], out id))
                {
                    // Unlike FileStatisticsCount, this keeps every id, including duplicates from
                    // different files.
                    result.Add(id);
                }
            }
            return result;
        }
    }
}
