using System;

namespace TORRAREL.Domain.Update
{
    /// <summary>
    /// UpdateHandler fills Forced, DownloadURL and Params from Models.Update. Forced is copied from
    /// the version info's Forced flag.
    /// </summary>
    public class UpdateAvailableArgs : EventArgs
    {
        #region Public Properties
        /// <summary>
        /// Determines the update will be force user in scheduled task.
        /// </summary>
        public bool Forced { get; set; }

        /// <summary>
        /// Gets the latest version to install.
        /// </summary>
        public string LatestVersion { get; set; }

        /// <summary>
        /// Gets the download URL.
        /// </summary>
        public string DownloadURL { get; set; }

        /// <summary>
        /// Gets the latest version command line parameter
        /// </summary>
        public string Params { get; set; }
        #endregion
    }
}
