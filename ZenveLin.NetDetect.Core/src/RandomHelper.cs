/*
 * Hands out random integers from a fresh Random per call, seeded with a new Guid's hash plus a
 * lock-guarded counter, so calls in quick succession still get different seeds.
 */
using System;

namespace ZenveLin.NetDetect.Core
{
    public static class RandomHelper
    {
        /// <summary>
        /// 随机种子
        /// </summary>
        private static int _irandomseed = 0;
        private static int iRandomSeed
        {
            get
            {
                lock (objRandomLock)
                {
                    // Unlike MathHelper.UniqueNum this counter returns 0 after reaching
                    // int.MaxValue, so it cycles 1..int.MaxValue, 0, 1 and so on.
                    if (_irandomseed >= int.MaxValue)
                    {
                        _irandomseed = 0;
                    }
                    else
                    {
                        _irandomseed++;
                    }
                    return _irandomseed;
                }
            }
        }

        /// <summary>
        /// 随机种子对象
        /// </summary>
        private static object objRandomLock = new object();

        /// <summary>
        /// 获取一个随机对象
        /// </summary>
        public static Random random
        {
            get
            {
                return new Random(Guid.NewGuid().GetHashCode() + iRandomSeed);
            }
        }

        /// <summary>
        /// 获取一个随机数 底层实现
        /// </summary>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        /// <returns>随机数</returns>
        public static int Next(int minValue, int maxValue)
        {
            // Reversed bounds are swapped, so Next(10, 3) draws from 3..9; the upper bound stays
            // exclusive, and equal bounds return that value.
            if (minValue > maxValue)
            {
                return random.Next(maxValue, minValue);
            }
            return random.Next(minValue, maxValue);
        }
    }
}
