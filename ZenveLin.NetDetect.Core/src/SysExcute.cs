/*
 * Defines the run order for batch tasks. Excute calls Init, then Operation on the task's
 * BatchdataInfo, then OperResult with that result, and stops early when Init returns false.
 * Whatever happens, exceptions included, the finally block records the task's file name in
 * FileHelper's finished list when m_isRunProgressBar is set. It then calls AllComplete whenever
 * FileHelper.IsComplete reports the count equal to the batch total.
 */
using System;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 系统执行主入口
    /// </summary>
    public abstract class SysExcute
    {
        public abstract void Excute();
    }

    /// <summary>
    /// 持久任务 通用处理流程
    /// </summary>
    public abstract class SystemClass : SysExcute, ISystemBase
    {
        #region 相关属性
        /// <summary>
        /// 锁对象
        /// </summary>
        private object m_object = new object();

        /// <summary>
        /// 批处理数据
        /// </summary>
        public BatchdataInfo data
        {
            get;
            private set;
        }     
        #endregion        

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="m_data"></param>
        public SystemClass(BatchdataInfo m_data)
        {
            data = m_data;
        }

        #region 核心虚拟方法
        /// <summary>
        /// Sealed, so subclasses change behaviour only through the four abstract steps, never the
        /// order.
        /// </summary>
        public sealed override void Excute()
        {
            try
            {
                if (!Init())
                {
                    return;
                }
                OperResult(Operation(data));
            }
            catch (Exception)
            {
            }
            finally
            {
                // 增加进度条消息
                try
                {
                    // m_object belongs to this instance, so it serialises only this object's runs;
                    // the list itself is guarded by FileHelper's own lock.
                    lock (m_object)
                    {
                        // Tasks without the flag are never counted, so they cannot move the batch
                        // toward TotalCount.
                        if (data != null && data.m_isRunProgressBar)//禁止系统检测数显现进度条
                        {
                            FileHelper.AddOperationFiles(FileHelper.GetFileName(data.m_fileName)); 
                        }
                        // Checked after every run, even one that failed, so AllComplete can fire
                        // after an exception in Operation.
                        if (FileHelper.IsComplete())
                        {
                            AllComplete();
                        }
                    }
                }
                catch (Exception)
                { }
            }
        }
        
        //子类初始化
        public abstract bool Init();
        //子类核心操作
        public abstract OperationResult Operation(BatchdataInfo data);

        //每个操作后的结果处理
        public abstract void OperResult(OperationResult operResult);
        //所有任务完成后需要执行的动作
        public abstract void AllComplete();
        #endregion
    }
}
