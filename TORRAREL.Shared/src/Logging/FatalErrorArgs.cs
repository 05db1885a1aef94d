using System;

namespace TORRAREL.Shared.Logging
{
    /// <summary>
    /// An error worth reporting: the message written with it and the exception behind it.
    /// </summary>
    public class FatalErrorArgs : EventArgs
    {
        public FatalErrorArgs(string customMessage, Exception exception)
        {
            this.CustomMessage = customMessage;
            this.Exception = exception;
        }

        public string CustomMessage { get; private set; }

        public Exception Exception { get; private set; }
    }
}
