/*
 * Holds timed monitor readings keyed by type, and a base for handlers that take the block of lines
 * belonging to one command out of a device reply. Handlers are registered by key in a static
 * container and looked up later. Each handler's Excute gets batch info plus the raw reply text.
 * GetString splits that text into lines, reusing the split while the same text is passed again. It
 * then collects lines from the command's echo to the next prompt.
 */
using System;
using System.Collections.Generic;
namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Because dic_Data is a reference, copies of this struct share one dictionary. A
    /// default-constructed value has a null dictionary; only this constructor creates it.
    /// </summary>
    public struct TimeMonitorData
    {
        public string str_datetime;
        public Dictionary<string, TimeMonitorItemData> dic_Data;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strTime"></param>
        public TimeMonitorData(string strTime)
        {
            this.str_datetime = strTime;
            this.dic_Data = new Dictionary<string, TimeMonitorItemData>();
        }
        /// <summary>
        /// 获取监控数据类型
        /// </summary>
        /// <returns></returns>
        public List<string> GetMonitorTypes()
        {
            List<string> rlt = new List<string>();
            foreach (string key in this.dic_Data.Keys)
            {
                rlt.Add(key);
            }
            return rlt;
        }
        /// <summary>
        /// 通过数据类型获取监控数据
        /// </summary>
        /// <param name="monitorType"></param>
        /// <returns></returns>
        public TimeMonitorItemData GetMonitorInfo(string monitorType, ref bool isSuccess)
        {
            TimeMonitorItemData rlt = new TimeMonitorItemData();
            isSuccess = false;
            // On a miss, TryGetValue leaves rlt as the default item (null Name, zero value), so
            // callers must check isSuccess rather than the returned item.
            if (this.dic_Data.TryGetValue(monitorType, out rlt))
            {
                isSuccess = true;
                return rlt;
            }
            return rlt;
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public void AddData(string key, TimeMonitorItemData data)
        {
            TimeMonitorItemData value = new TimeMonitorItemData();
            // An existing key is overwritten, so the last write for a key wins.
            if (this.dic_Data.TryGetValue(key, out value))
            {
                this.dic_Data[key] = data;
                return;
            }
            this.dic_Data.Add(key, data);
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public void AddData(string key, float value, byte type = 0)
        {
            TimeMonitorItemData data = new TimeMonitorItemData();
            // Name gets the record's time string, not the key. For example, AddData("cpu", 12.5f)
            // on a record made with "T1" stores Name "T1", value 12.5 and type 0.
            data.Name = this.str_datetime;
            data.value = value;
            data.type = type;
            this.AddData(key, data);
        }
    }

    public abstract class TimeMonitorBaseHanlder : ITimeMonitor
    {
        /// <summary>
        /// These hold the last reply text and its split lines for GetAllLines to reuse.
        /// </summary>
        private string[] m_StrAllLines = null;
        private string m_StrContent = null;
        public abstract void Excute(BatchdataInfo data, string content);

        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="isAppend"></param>
        /// <param name="content"></param>
        public virtual void WriteToFile(string filePath, bool isAppend, string content)
        {
            FileHelper.WriteLineFile(filePath, isAppend, content);
        }
        /// <summary>
        /// 追加写入
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="content"></param>
        public virtual void WriteToFile(string filePath, string content)
        {
            // Always appends, and routes through the virtual three-argument overload, so
            // overriding that one changes both.
            this.WriteToFile(filePath, true, content);
        }

        private string[] GetAllLines(string content)
        {
            if (m_StrAllLines != null && content == m_StrContent)
            {
                return m_StrAllLines;
            }
            // Splits on either CR or LF with empty entries dropped, so "\r\n" endings and blank
            // lines both vanish. The result is cached for the content it was split from, so
            // another reply is split anew.
            m_StrContent = content;
            m_StrAllLines = content.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            return m_StrAllLines;
        }
        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="content">通过设备返回的数据</param>
        /// <param name="cmd">查询命令</param>
        /// <returns></returns>
        public virtual List<string> GetString(string content, string cmd)
        {
            bool isFound = false;
            string flgEnd = "";
            List<string> gets = new List<string>();
            string[] strAllLines = GetAllLines(content);

            foreach (string line in strAllLines)
            {
                if (line.IndexOf(cmd) >= 0)
                {
                    // A line containing cmd counts only if it splits on '#' into exactly two
                    // parts. Otherwise it is neither collected nor ends the search, even after
                    // collection has started.
                    string[] arr = line.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length == 2)
                    {
                        // A second echo of some other command that contains cmd ends collection
                        // once the block has started; before that it is skipped.
                        if (arr[1].Trim() != cmd.Trim())
                        {
                            if (isFound)
                                break;
                            else
                                continue;
                        }

                        // For "dev#show ver" with cmd "show ver", flgEnd becomes "dev#".
                        // Collection then stops at the next line starting with "dev#", and that
                        // line is kept.
                        flgEnd = arr[0] + "#";
                        isFound = true;
                        gets.Add(line);
                    }
                }
                else
                {
                    if (isFound)
                    {
                        gets.Add(line);
                        if (line.StartsWith(flgEnd))
                            break;
                    }
                }
            }
            // The list is empty if cmd is never echoed. If no closing prompt follows, it runs to
            // the end of the reply.
            return gets;
        }
    }
    /// <summary>
    /// 时间监控容器
    /// </summary>
    public static class TimeMonitorContainer
    {
        /// <summary>
        /// One map for the whole process. A handler added under an existing key replaces the
        /// earlier one.
        /// </summary>
        private static Dictionary<string, TimeMonitorBaseHanlder> m_dicTimeMonitor = new Dictionary<string, TimeMonitorBaseHanlder>();

        /// <summary>
        /// 容器中添加数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void Add(string key, TimeMonitorBaseHanlder value)
        {
            TimeMonitorBaseHanlder v = null;
            if (m_dicTimeMonitor.TryGetValue(key, out v))
            {
                m_dicTimeMonitor[key] = value;
                return;
            }
            m_dicTimeMonitor.Add(key, value);
        }
        /// <summary>
        /// 获取容器的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static TimeMonitorBaseHanlder GetValue(string key)
        {
            TimeMonitorBaseHanlder value = null;
            // Unknown keys give null, so callers must check before calling Excute.
            if (m_dicTimeMonitor.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }

    /// <summary>
    /// TimeMonitorBaseHanlder implements this by leaving Excute abstract for each concrete handler.
    /// </summary>
    public interface ITimeMonitor
    {
        void Excute(BatchdataInfo data, string content);
    }

    /// <summary>
    /// When built by the float AddData overload, Name holds the owning record's time string rather
    /// than the dictionary key.
    /// </summary>
    public struct TimeMonitorItemData
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 值
        /// </summary>
        public float value;
        /// <summary>
        /// 类型
        /// </summary>
        public byte type;
    }
}
