/*
 * Provides static numeric helpers: a lock-guarded wrapping sequence counter, a lookup that maps an
 * integer to the string of the range it falls in, and left-padding of numbers to a fixed width.
 * The string overload of GetSectionString parses its input, uses the input itself as the fallback
 * and defers to the integer version. The only shared state is the counter and its lock.
 */
using System.Text;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class MathHelper
    {
        /// <summary>
        /// 序号（防止重复）
        /// </summary>
        private static int m_numbers = 0;
        /// <summary>
        /// 读取序列号
        /// </summary>
        public static int UniqueNum
        {
            // Incrementing under syncRoot keeps concurrent callers from getting the same number;
            // once int.MaxValue has been handed out the counter restarts, so values run
            // 1..int.MaxValue and then 1 again without overflowing.
            get
            {
                lock (syncRoot)
                {
                    if (m_numbers >= int.MaxValue)
                    {
                        m_numbers = 0;
                    }
                    m_numbers += 1;
                    return m_numbers;
                }
            }
        }

        /// <summary>
        /// 加锁对象
        /// </summary>
        static object syncRoot = new object();
        /// <summary>
        /// 获取分段字符串
        /// </summary>
        /// <param name="dicBaseData">配置的字符集</param>
        /// <param name="selectId">选择的id</param>
        /// <returns>返回分段字符串</returns>
        public static string GetSectionString(Dictionary<int, string> dicBaseData, int selectId, string defaultId)
        {
            int minnum = 0;//小于等于基准值的最大值
            int maxnum = 0;//大于基准值的最小值
            // One pass finds the largest key at or below selectId (minnum) and the smallest key
            // above it (maxnum), with 0 meaning none found yet.
            foreach (int tempId in dicBaseData.Keys)
            {
                if (tempId > selectId)
                {
                    if (maxnum == 0)
                    {
                        maxnum = tempId;
                    }
                    if (maxnum >= tempId)
                    {
                        maxnum = tempId;
                    }
                }
                else
                {
                    if (minnum == 0)
                    {
                        minnum = tempId;
                    }
                    if (minnum <= tempId)
                    {
                        minnum = tempId;
                    }
                }
            }

            // An empty dictionary leaves both at 0.
            if (minnum == 0 && maxnum == 0)
            {
                return defaultId;
            }

            // Keys act as inclusive upper bounds: with keys 10, 20, 30, selectId 15 gives the
            // value for 20, selectId 20 gives 20 through the else branch, 35 gives 30 because
            // maxnum stays 0, and 5 gives 10.
            if (selectId > minnum && selectId <= maxnum)
            {
                return dicBaseData[maxnum];
            }
            else
            {
                // If nothing is at or below selectId, minnum is 0: without key 0 the default is
                // returned.
                string value;
                return dicBaseData.TryGetValue(minnum, out value) ? value : defaultId;
            }
        }
        /// <summary>
        /// 获取分段字符串（处理字符串）
        /// </summary>
        /// <param name="dicBaseData">配置的字符集</param>
        /// <param name="selectId">选择的id</param>
        /// <returns>返回分段字符串</returns>
        public static string GetSectionString(Dictionary<int, string> dicBaseData, string selectId)
        {
            int temp;
            // Non-numeric input such as "abc" comes back unchanged; numeric input is looked up
            // with the original string as the fallback.
            if (!int.TryParse(selectId, out temp))
            {
                return selectId;
            }

            return GetSectionString(dicBaseData, temp, selectId);
        }

        /// <summary>
        /// 获取一个拼接好0的值并指定长度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="maxLenth"></param>
        /// <returns></returns>
        public static string GetNumStringZero(int num, int maxLenth,string replace = " ")
        {
            // Pads on the left with maxLenth minus the digit count copies of replace, e.g. (7, 3)
            // gives "  7" and (7, 3, "0") gives "007"; a minus sign counts toward the length,
            // numbers already that long return as is, and a multi-character replace makes the
            // result longer than maxLenth.
            int tempLenth = num.ToString().Length;
            if (tempLenth >= maxLenth)
            {
                return num.ToString();
            }

            StringBuilder stb = new StringBuilder();
            for (int i = 0; i < maxLenth - tempLenth; i++)
            {
                stb.Append(replace);
            }

            return string.Format("{0}{1}", stb.ToString(), num);
        }
    }
}
