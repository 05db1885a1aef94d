using System;
using System.IO;

namespace TORRAREL.Shared.Constants
{
    public static class Sdk
    {
        /// <summary>
        /// The engine's trace log, beside which it keeps its other .trace files (setup logs).
        /// </summary>
        public static string TracerPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WAMSDK", "TORRAREL.trace");
    }
}
