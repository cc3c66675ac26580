/*
 * Passes a non-null SystemClass's Excute method to ThreadHelper.Run as a ThreadStart delegate; a
 * null argument is ignored.
 */
using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    public static class ExcuteHandler
    {
        public static void Excute(SystemClass obj)
        {
            if (obj != null)
            {
                ThreadHelper.Run(new ThreadStart(obj.Excute));
            }
        }
    }
}
