/*
 * A static signal that one thread raises with Publish and another awaits with WaitOrTimeOut, which
 * resets it after each wait so the next wait blocks again.
 */
using Common.Constants;
using Common.Helpers;
using Domain.Configuration;
using System.Threading;

namespace UI.Services
{
    public class PuchaseChecker
    {
        static ManualResetEvent mutex = new ManualResetEvent(false);

        public static bool WaitOrTimeOut(int timeout)
        {
            var isSuccess = mutex.WaitOne(timeout);
            mutex.Reset();
            return isSuccess;
        }

        public static bool Publish()
        {
            return mutex.Set();
        }
    }
}
