/*
 * Holds a process-wide queue of WordReportThread items that callers add under a lock, while one
 * polling loop takes them out and runs each item's RunQueue in turn. Start never returns, so it
 * needs its own thread. Clear drops pending items and then pauses for one second.
 */
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 记录word报告的队列
    /// </summary>
    public static class QueueWordReport
    {
        private static Queue<WordReportThread> m_queue = new Queue<WordReportThread>();
        private static object m_obj = new object();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
        }
        /// <summary>
        /// 添加队列
        /// </summary>
        /// <param name="report"></param>
        public static void AddQueue(WordReportThread report)
        {
            lock (m_obj)
            {
                m_queue.Enqueue(report);
            }
        }
        /// <summary>
        /// 清空列表
        /// </summary>
        public static void Clear()
        {
            lock (m_obj)
            {
                m_queue.Clear();
            }
            ThreadHelper.Sleep(1000);
        }
        /// <summary>
        /// 启动
        /// </summary>
        public static void Start()
        {
            while (true)
            {
                // The count is first checked without the lock as a cheap test, then checked again
                // under the lock before dequeuing.
                if (m_queue.Count > 0)
                {
                    WordReportThread tempData;
                    lock (m_obj)
                    {
                        if (m_queue.Count > 0)
                        {
                            tempData = m_queue.Dequeue();
                            if (tempData != null)
                            {
                                // RunQueue runs while the lock is held, so AddQueue and Clear wait
                                // until it finishes.
                                tempData.RunQueue();
                            }
                        }
                    }
                }
                // Each pass takes at most one item and then sleeps 100 ms, so at most about ten
                // items run per second.
                ThreadHelper.Sleep(100);
            }
        }
    }
}
