using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    /// <summary>
    /// netAssess.xml: under &lt;root&gt;, one element a schedule with the attributes period
    /// (周一…周日, 每天, 每小时), startTime, endTime and isStart (Y/N).
    /// </summary>
    public static class XmlHelper
    {
        private static List<NetAssess> m_lstNetAssess = new List<NetAssess>();
        private static DateTime m_netAssessFileTime;

        /// <summary>
        /// The schedules are read again only when the file changes, so their chosen run times stay.
        /// </summary>
        public static List<NetAssess> GetAllNetAssessLst()
        {
            string path = FileHelper.GetPath(Setting.strNetAssess);
            if (!File.Exists(path))
            {
                return new List<NetAssess>();
            }
            if (File.GetLastWriteTime(path) == m_netAssessFileTime)
            {
                return m_lstNetAssess;
            }
            var doc = new XmlDocument();
            doc.Load(path);
            var lst = new List<NetAssess>();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                lst.Add(new NetAssess
                {
                    m_period = node.Attributes[Setting.strPeriod]?.Value,
                    m_startTime = node.Attributes[Setting.strStartTime]?.Value,
                    m_endTime = node.Attributes[Setting.strEndTime]?.Value,
                    m_isStart = node.Attributes[Setting.strIsStart]?.Value == Setting.strTrue
                });
            }
            m_lstNetAssess = lst;
            m_netAssessFileTime = File.GetLastWriteTime(path);
            return m_lstNetAssess;
        }
    }
}
