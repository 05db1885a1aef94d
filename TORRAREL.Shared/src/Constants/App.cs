using System;

namespace TORRAREL.Shared.Constants
{
    public static class App
    {
        /// <summary>
        /// The folder the program was started from.
        /// </summary>
        public static string BaseDirectoryPath => AppDomain.CurrentDomain.BaseDirectory;
    }
}
