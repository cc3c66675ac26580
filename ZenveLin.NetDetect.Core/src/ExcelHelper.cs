/*
 * Reads and writes device rows in the first sheet of a batch-configuration workbook through Excel
 * automation, caching each file's rows under the name callers pass. Every workbook access runs
 * under m_excelObj in a fresh Excel instance that is closed and quit afterwards. Write saves to a
 * temporary workbook, copies it over the configuration file, then clears the whole cache so the
 * next GetData reads the file again. AutoUpdateExcelData re-reads every cached name at most once
 * an hour. Columns 1–9 hold IP, port, device type, user name, password, enable password,
 * m_addUser, m_phone and m_finnalUser.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
namespace ZenveLin.NetDetect.Core
{
    public class ExcelHelper
    {
        /// <summary>
        /// Serializes every workbook open in this class, so only one Excel instance is driven at a
        /// time.
        /// </summary>
        private static object m_excelObj = new object();
        /// <summary>
        /// Guards cache refills in GetData and the clearing after a write. Cache hits are read
        /// without it.
        /// </summary>
        private static object m_objLockData = new object();
        /// <summary>
        /// Because this is set one hour ahead at type load, the first refresh can happen only an
        /// hour after the class is first used.
        /// </summary>
        private static DateTime m_updateExcelDataTime = DateTime.Now.AddHours(m_updateTimeHours);

        private const int m_updateTimeHours = 1;
        private static Dictionary<string, List<BatchdataInfo>> m_dicBatchDataListInfo = new Dictionary<string, List<BatchdataInfo>>();

        /// <summary>
        /// Prefers batchConfig.xlsx when it exists; otherwise returns the .xls path whether or not
        /// that file exists.
        /// </summary>
        public static string FileAllName
        {
            get
            {
                if (FileHelper.Exist("batchConfig.xlsx"))
                {
                    return FileHelper.GetPath("batchConfig.xlsx");
                }
                return FileHelper.GetPath("batchConfig.xls");
            }
        }

        /// <summary>
        /// Columns follow the same order GetData reads, so a row written here reads back into the
        /// same fields.
        /// </summary>
        private static void AddCells(int rowIndex, Excel.Range Cells, BatchdataInfo data)
        {
            Cells[rowIndex, 1] = data.m_ipAddress;
            Cells[rowIndex, 2] = data.m_port;
            Cells[rowIndex, 3] = data.m_devType;
            Cells[rowIndex, 4] = data.m_userName;
            Cells[rowIndex, 5] = data.m_password;
            Cells[rowIndex, 6] = data.m_enablePwd;
            Cells[rowIndex, 7] = data.m_addUser;
            Cells[rowIndex, 8] = data.m_phone;
            Cells[rowIndex, 9] = data.m_finnalUser;
        }

        /// <summary>
        /// Value2 of a row range is a 1-based two-dimensional array, so rowIndex 1 is the range's
        /// own row and columns 1–9 are the stored fields. The port is normalized through
        /// PortHelper.GetValues.
        /// </summary>
        private static BatchdataInfo GetData(int rowIndex, Excel.Range Cells)
        {
            BatchdataInfo batchData = new BatchdataInfo();
            object[,] value2 = (object[,])Cells.Value2;
            batchData.m_ipAddress = FileHelper.ClearString(value2[rowIndex, 1]);
            batchData.m_port = PortHelper.GetValues(FileHelper.ClearString(value2[rowIndex, 2]));
            batchData.m_devType = FileHelper.ClearString(value2[rowIndex, 3]);
            batchData.m_userName = FileHelper.ClearString(value2[rowIndex, 4]);
            batchData.m_password = FileHelper.ClearString(value2[rowIndex, 5]);
            batchData.m_enablePwd = FileHelper.ClearString(value2[rowIndex, 6]);
            batchData.m_addUser = FileHelper.ClearString(value2[rowIndex, 7]);
            batchData.m_phone = FileHelper.ClearString(value2[rowIndex, 8]);
            batchData.m_finnalUser = FileHelper.ClearString(value2[rowIndex, 9]);
            return batchData;
        }

        public static ExcelStateResult Write(BatchdataInfo data, ref string strErrorResult)
        {
            ExcelStateResult result = ExcelStateResult.success;
            lock (m_excelObj)
            {
                strErrorResult = string.Empty;
                if (data == null || data.IsEmpty())
                {
                    result = ExcelStateResult.dataError;
                    strErrorResult = "data is null or empty!";
                    return result;
                }
                string path = "writeExcelTmpFile.xlsx";
                Excel.Application application = null;
                Excel.Workbook workbook = null;
                try
                {
                    application = new Excel.ApplicationClass();
                    workbook = application.Workbooks.Open(FileAllName);
                    Excel.Worksheet worksheet = application.Workbooks[1].Sheets[1] as Excel.Worksheet;
                    bool isFound = false;
                    object[,] value2 = null;
                    // A row matches when its first two cells, cleaned, equal the data's IP and
                    // port. The match is overwritten in place using row 1 relative to that row's
                    // range. The header row is scanned like any other row.
                    foreach (Excel.Range item in worksheet.UsedRange.Rows)
                    {
                        value2 = (object[,])item.Value2;
                        if (data.m_ipAddress.Equals(FileHelper.ClearString(value2[1, 1]))
                            && data.m_port.Equals(FileHelper.ClearString(value2[1, 2])))
                        {
                            AddCells(1, item.Cells, data);
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        // This is the row after the last used one, counted from the used range,
                        // which is the next free sheet row when the used range starts at row 1.
                        int rowIndex = worksheet.UsedRange.Rows.Count + 1;
                        AddCells(rowIndex, worksheet.Cells, data);
                    }

                    // Saves to a separate file; the configuration workbook is replaced only after
                    // Excel has closed it, in the finally block.
                    workbook.SaveAs(FileHelper.GetPath(path));

                }
                catch (Exception ex)
                {
                    strErrorResult = ex.Message;
                    result = ExcelStateResult.exception;
                }
                finally
                {
                    if (workbook != null)
                    {
                        workbook.Close();
                    }
                    if (application != null)
                    {
                        if (application.Workbooks != null)
                        {
                            application.Workbooks.Close();
                        }
                        application.Quit();
                    }
                    application = null;
                    workbook = null;
                    string tmpFileName = FileHelper.GetPath(path);
                    // The configuration file is replaced only when the temporary workbook is
                    // present.
                    if (FileHelper.Exist(tmpFileName))
                    {
                        // Read once: FileAllName falls back to the .xls name once the .xlsx is deleted.
                        string workbookFileName = FileAllName;
                        if (FileHelper.Exist(workbookFileName))
                        {
                            FileHelper.DeleteFile(workbookFileName);
                        }
                        FileHelper.FileCopy(tmpFileName, workbookFileName);
                        FileHelper.DeleteFile(tmpFileName);
                    }
                }
            }
            // The cached lists are read again on their next use, so the written row is seen at
            // once. Outside the Excel lock, which a refill takes inside this one.
            lock (m_objLockData)
            {
                m_dicBatchDataListInfo.Clear();
            }
            return result;
        }

        /// <summary>
        /// Inserts the list, or replaces the one already cached under the same name.
        /// </summary>
        private static void Add(string strname, List<BatchdataInfo> lstdata)
        {
            List<BatchdataInfo> list;
            if (m_dicBatchDataListInfo.TryGetValue(strname, out list))
            {
                m_dicBatchDataListInfo[strname] = lstdata;
            }
            else
            {
                m_dicBatchDataListInfo.Add(strname, lstdata);
            }
        }

        /// <summary>
        /// Copies the keys so AutoUpdateExcelData can replace entries while looping; changing the
        /// dictionary during a foreach over its Keys would throw.
        /// </summary>
        private static List<string> GetName()
        {
            List<string> arrayList = new List<string>();
            foreach (string item in m_dicBatchDataListInfo.Keys)
            {
                arrayList.Add(item);
            }
            return arrayList;
        }

        /// <summary>
        /// Only a non-empty cached list counts as a hit; an empty result, such as from a missing
        /// file, is read again on each call. Names are cached exactly as given, so "" and the full
        /// path of the same file are separate entries.
        /// </summary>
        public static List<BatchdataInfo> GetData(string strname)
        {
            List<BatchdataInfo> dataList;
            if (m_dicBatchDataListInfo.TryGetValue(strname, out dataList) && dataList.Count > 0)
            {
                return dataList;
            }
            // Two threads that miss at the same time both read the file; the second result
            // replaces the first.
            lock (m_objLockData)
            {
                dataList = ReadCoreOperation(strname);
                Add(strname, dataList);
            }
            return dataList;
        }

        /// <summary>
        /// Refreshes every cached file at most once per m_updateTimeHours hours. Calls in between
        /// return immediately.
        /// </summary>
        public static void AutoUpdateExcelData()
        {
            if (m_updateExcelDataTime > DateTime.Now)
            {
                return;
            }
            m_updateExcelDataTime = DateTime.Now.AddHours(m_updateTimeHours);
            foreach (string item in GetName())
            {
                Add(item, ReadCoreOperation(item));
            }
        }
        /// <summary>
        /// An empty path reads the default configuration file, chosen through FileAllName.
        /// </summary>
        public static List<BatchdataInfo> Read(string filePath = "")
        {
            return GetData(filePath);
        }

        private static List<BatchdataInfo> ReadCoreOperation(string filePath = "")
        {
            string strFile = StringHelper.IsNullOrWhiteSpace(filePath) ? FileAllName : filePath;
            lock (m_excelObj)
            {
                List<BatchdataInfo> lst = new List<BatchdataInfo>();
                bool isFullPath = false;
                // A missing file gives an empty list without starting Excel.
                if (!FileHelper.IsExist(strFile, ref isFullPath))
                {
                    return lst;
                }
                Excel.Application application = null;
                Excel.Workbook workbook = null;
                try
                {
                    application = new Excel.ApplicationClass();
                    workbook = application.Workbooks.Open(strFile);
                    Excel.Worksheet worksheet = application.Workbooks[1].Sheets[1] as Excel.Worksheet;

                    // The first used row is taken as a header and skipped; every other used row
                    // becomes one entry, in sheet order.
                    bool isHeader = true;
                    foreach (Excel.Range range in worksheet.UsedRange.Rows)
                    {
                        if (isHeader)
                        {
                            isHeader = false;
                        }
                        else
                        {
                            BatchdataInfo batchData = GetData(1, range);
                            lst.Add(batchData);
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (workbook != null)
                    {
                        workbook.Close();
                    }
                    if (application != null)
                    {
                        if (application.Workbooks != null)
                        {
                            application.Workbooks.Close();
                        }
                        application.Quit();
                    }
                    application = null;
                    workbook = null;
                }
                // After an exception this holds the rows read before it, and no error is reported.
                return lst;
            }
        }
    }
}
