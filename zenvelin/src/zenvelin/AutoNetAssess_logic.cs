using System;
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    /// <summary>
    /// A schedule of netAssess.xml: at its run time, each device of the device workbook is
    /// collected into workspace.
    /// </summary>
    public class AutoNetAssess_logic : SystemClass
    {
        private readonly NetAssess m_netAssess;

        public AutoNetAssess_logic(NetAssess netAssess)
            : base(new BatchdataInfo())
        {
            m_netAssess = netAssess;
        }

        /// <summary>
        /// Due in the minute of its run time, chosen each day in the window, on the days of its
        /// period; "每小时" is due in that minute of every hour.
        /// </summary>
        public override bool Init()
        {
            if (!m_netAssess.m_isStart)
            {
                return false;
            }
            int day;
            if (!Setting.m_dicWeek.TryGetValue(m_netAssess.m_period ?? "", out day))
            {
                day = Setting.m_dicWeek[Setting.m_dicWeekDefaultDay];
            }
            if (day != Setting.m_everyDayIndex && day != Setting.m_everyHoursTime && day != (int)DateTime.Now.DayOfWeek)
            {
                return false;
            }
            if (!DateTimeHelper.IsToday(m_netAssess.m_RunTime))
            {
                m_netAssess.InitData();
            }
            if (day == Setting.m_everyHoursTime)
            {
                return DateTime.Now.Minute == m_netAssess.m_RunTime.Minute;
            }
            return DateTimeHelper.IsEqualDatetime(DateTime.Now, m_netAssess.m_RunTime);
        }

        public override OperationResult Operation(BatchdataInfo data)
        {
            int count = 0;
            foreach (var device in ExcelHelper.Read())
            {
                if (new AssessHelper().NetAssessConnectionOperation(device, null, null, "") == NetAssessState.Success)
                {
                    count++;
                }
            }
            return new OperationResult { resultType = count };
        }

        public override void OperResult(OperationResult operResult)
        {
        }

        public override void AllComplete()
        {
        }
    }
}
