using System.Threading;

namespace WelreTro.Utils
{
    /// <summary>
    /// Process-wide stop signal. Once set it stays set.
    /// </summary>
    public static class ShutdownSignal
    {
        private static readonly ManualResetEvent stopEvent = new ManualResetEvent(false);

        public static bool NeedToStop
        {
            get { return stopEvent.WaitOne(0); }
        }

        public static void Set()
        {
            stopEvent.Set();
        }

        /// <summary>
        /// Waits up to ms milliseconds; true when the signal is set.
        /// </summary>
        public static bool Wait(int ms)
        {
            return stopEvent.WaitOne(ms);
        }
    }
}
