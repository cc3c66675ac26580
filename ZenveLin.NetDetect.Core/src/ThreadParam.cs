/*
 * Abstract task base whose two flags are fixed at construction; subclasses supply the work in
 * Excute.
 */
namespace ZenveLin.NetDetect.Core
{
    public abstract class ThreadParam
    {
        public abstract void Excute();

        public bool m_isAuto { get; private set; }
        public bool m_isShow { get; private set; }

        public ThreadParam(bool isAuto, bool isShow)
        {
            this.m_isAuto = isAuto;
            this.m_isShow = isShow;
        }
    }
}
