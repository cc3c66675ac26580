/*
 * Defines two pairs of an integer and a text, one for result-check entries and one for job IDs;
 * each ToString returns only the text, so anything that displays them through ToString shows the
 * message alone.
 */
namespace ZenveLin.NetDetect.Core
{
    //大数据结果集校验
    public class log_result
    {
        public int index = 0;
        public string mess = "";

        public log_result(int index, string mess)
        {
            this.index = index;
            this.mess = mess;
        }

        public override string ToString()
        {
            return mess;
        }
    }

    //大数据任务ID
    public class JOBID
    {
        public int ID_index = 0;
        public string ID_mess = "";

        public JOBID(int ID_index, string ID_mess)
        {
            this.ID_index = ID_index;
            this.ID_mess = ID_mess;
        }

        public override string ToString()
        {
            return ID_mess;
        }
    }
}
