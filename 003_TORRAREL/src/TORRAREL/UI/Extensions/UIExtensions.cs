/*
 * Runs a delegate against a component on the thread that owns it, marshalling through
 * ISynchronizeInvoke only when the caller is on another thread.
 */
using System;
using System.ComponentModel;

namespace TORRAREL.UI.Extensions
{
    public static class UIExtensions
    {
        public static TResult SafeUpdateUI<T, TResult>(this T uiComponent, Func<T, TResult> call) where T : ISynchronizeInvoke
        {
            if (uiComponent.InvokeRequired)
            {
                // BeginInvoke followed at once by EndInvoke blocks this thread until the owner has
                // run the call, so its result can be returned.
                var result = uiComponent.BeginInvoke(call, new object[] { uiComponent });
                return (TResult)uiComponent.EndInvoke(result);
            }

            return call(uiComponent);
        }

        public static void SafeUpdateUI<T>(this T uiComponent, Action<T> call) where T : ISynchronizeInvoke
        {
            if (uiComponent.InvokeRequired)
            {
                // Unlike the Func overload, this one does not wait: it returns before the action
                // runs on the owner thread.
                uiComponent.BeginInvoke(call, new object[] { uiComponent });
                return;
            }

            call(uiComponent);
        }
    }
}
