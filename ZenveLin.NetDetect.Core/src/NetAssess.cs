/*
 * Holds a traffic-assessment window and a run time drawn at random within it; InitData must run
 * after m_startTime and m_endTime are set, replacing the DefaultTime the constructor leaves in
 * m_RunTime.
 */
using System;

namespace ZenveLin.NetDetect.Core
{
    //快速诊断网络项目
    public class NetAssess
    {
        //流量评估时间段
        public string m_period { get; set; }
        public string m_startTime { get; set; }
        public string m_endTime { get; set; }

        //随机出来执行时间点
        public DateTime m_RunTime { get; set; }

        //是否启动
        public bool m_isStart { get; set; }

        public NetAssess()
        {
            m_RunTime = DateTimeHelper.DefaultTime;
            m_isStart = true;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            m_RunTime = DateTimeHelper.GetRandomTime(m_startTime, m_endTime);
        }
    }
}
