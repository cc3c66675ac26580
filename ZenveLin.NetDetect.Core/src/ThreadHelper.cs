using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Starts work on background threads, so an open job never keeps the program alive.
    /// </summary>
    public static class ThreadHelper
    {
        public static Thread Run(ThreadStart start)
        {
            Thread thread = new Thread(start) { IsBackground = true };
            thread.Start();
            return thread;
        }

        public static Thread Run(ParameterizedThreadStart start, object obj)
        {
            Thread thread = new Thread(start) { IsBackground = true };
            thread.Start(obj);
            return thread;
        }

        public static void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }
    }
}
