/*
 * Runs a delegate on the thread that owns an ISynchronizeInvoke component, such as a Windows Forms
 * control, and marshals the call there when the caller is on another thread.
 */
using System;
using System.ComponentModel;

namespace UI.Extensions
{
    using System;
    using System.Windows.Forms;

    public static class UIExtensions
    {
        public static TResult SafeUpdateUI<T, TResult>(this T uiComponent, Func<T, TResult> call)
            where T : ISynchronizeInvoke
        {
            if (uiComponent.InvokeRequired)
            {
                var asyncResult = uiComponent.BeginInvoke(call, new object[] { uiComponent });
                // EndInvoke blocks until the owning thread has run call, so this overload still
                // returns the result to its caller synchronously.
                return (TResult)uiComponent.EndInvoke(asyncResult);
            }

            return call(uiComponent);
        }

        public static void SafeUpdateUI<T>(this T uiComponent, Action<T> call)
            where T : ISynchronizeInvoke
        {
            if (uiComponent.InvokeRequired)
            {
                // Unlike the overload above, this one does not wait, so the caller carries on
                // before call has run.
                uiComponent.BeginInvoke(call, new object[] { uiComponent });
                return;
            }

            call(uiComponent);
        }
    }
}
