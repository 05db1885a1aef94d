using System;

namespace TORRAREL.Shared.Exceptions
{
    /// <summary>
    /// The engine's client id (CUID) is missing where it is required.
    /// </summary>
    [Serializable]
    public class MissingCUIDException : Exception
    {
        public MissingCUIDException() : base("CUID is missing.")
        {
        }
    }
}
