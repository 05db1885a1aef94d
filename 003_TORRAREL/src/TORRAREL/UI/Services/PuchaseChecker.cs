using System.Threading;

namespace TORRAREL.UI.Services
{
    public class PuchaseChecker
    {
        private static ManualResetEvent mutex = new ManualResetEvent(false);

        /// <summary>
        /// timeout is in milliseconds. The event is reset after every wait, so a Publish made
        /// before waiting is still seen once.
        /// </summary>
        public static bool WaitOrTimeOut(int timeout)
        {
            var isInTime = mutex.WaitOne(timeout);
            mutex.Reset();
            return isInTime;
        }

        public static bool Publish()
        {
            return mutex.Set();
        }
    }
}
