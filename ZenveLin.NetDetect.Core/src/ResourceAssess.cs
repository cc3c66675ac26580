/*
 * Turns server-assessment settings into lookup data: InitData parses m_time into day-to-window
 * pairs plus one random time per window, and m_resDevType into a list of device types. The
 * constructor creates the collections InitData fills, and InitData adds to them without clearing.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    //服务器性能评估
    public class ResourceAssess
    {
        public string m_resperiod { get; set; }//评估时间段：1周等
        public string m_time { get; set; }//时间：与m_period搭配-7-1
        public string m_resDevType { get; set; }//服务器类型：linux等

        public Dictionary<string, string> m_dicTime { get; private set;}//每day对应的时间端
        public List<string> m_lstDevType { get; private set; }

        //计算出来随机列表
        public List<DateTime> m_lstRandomTime { get; set; }
        public ResourceAssess()
        {
            m_dicTime = new Dictionary<string, string>();
            m_lstDevType = new List<string>();

            m_lstRandomTime = new List<DateTime>();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            if (!StringHelper.IsNullOrWhiteSpace(m_time))
            {
                // m_time has the form A-B|C-D: each '|' item is split on '-', the first two pieces
                // become a key and value, extra pieces are ignored, and items with fewer than two
                // pieces are skipped.
                string[] temp = m_time.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                string[] temp2;
                DateTime tempTime;
                foreach (string item in temp)
                {
                    temp2 = item.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    if (temp2.Length >= 2)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated key, so the same
                        // day appearing twice in m_time, or a second InitData call, fails here.
                        m_dicTime.Add(temp2[0], temp2[1]);

                        tempTime = DateTimeHelper.GetRandomTime(temp2[0], temp2[1]);
                        // Windows for which GetRandomTime returns DefaultTime add no entry, so
                        // m_lstRandomTime can be shorter than m_dicTime.
                        if (tempTime != DateTimeHelper.DefaultTime)
                        { 
                            m_lstRandomTime.Add(tempTime);
                        }
                    }
                }
            }

            if (!StringHelper.IsNullOrWhiteSpace(m_resDevType))
            {
                string[] temp = m_resDevType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in temp)
                {
                    m_lstDevType.Add(item);
                }
            }
        }
    }
}
