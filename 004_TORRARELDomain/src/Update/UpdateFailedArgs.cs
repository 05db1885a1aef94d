using System;
using TORRAREL.Domain.Models;

namespace TORRAREL.Domain.Update
{
    /// <summary>
    /// UpdateHandler raises this only when the setup file fails MD5 verification, so
    /// IsVerificationError is always true there.
    /// </summary>
    public class UpdateFailedArgs : EventArgs
    {
        #region Public Properties
        /// <summary>
        /// Determines failure errors caused while verifying update.
        /// </summary>
        public bool IsVerificationError { get; set; }
        /// <summary>
        /// Gets the latest version failed to install in update process.
        /// </summary>
        public Domain.Models.Update LatestVersionInfo { get; set; }
        #endregion
    }
}
