using System;

namespace TORRAREL.Shared.Exceptions
{
    /// <summary>
    /// A call into the native engine failed.
    /// </summary>
    [Serializable]
    public class SDKException : Exception
    {
        public SDKException(string message) : base(message)
        {
        }

        public SDKException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
