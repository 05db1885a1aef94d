/*
 * Bridges the SDK's real-time detection callback to a .NET event. Enable registers RTCallback with
 * SDKManager, each callback wraps the detection in RTDetectionArgs and raises RTDetection, and
 * Disable turns real-time off through the same manager.
 */
using System;
using SDK;

namespace UI.Services
{
    public class RTHandler
    {
        #region Events
        public event EventHandler<RTDetectionArgs> RTDetection;
        #endregion

        #region private variables
        private readonly SDKManager sdkManager;
        #endregion

        #region public methods
        public RTHandler(SDKManager sdkManager)
        {
            this.sdkManager = sdkManager;
        }

        /// <summary>
        /// SDK Realtime eventi etkinleştiriliyor
        /// </summary>
        public bool Enable()
        {
            // RTCallback is wrapped in a new GetRealtimeEvent delegate on each call, and
            // EnableRealtime's result is returned as is.
            return this.sdkManager.EnableRealtime(new SDKManager.GetRealtimeEvent(this.RTCallback));
        }

        /// <summary>
        /// SDK Realtime eventi devre dışı bırakılıyor
        /// </summary>
        public void Disable()
        {
            this.sdkManager.DisableRealtime();
        }
        #endregion

        /// <summary>
        /// SDK Realtime eventi daki callback
        /// </summary>
        /// <param name="detection"></param>
        private void RTCallback(ref DETECTION detection)
        {
            // The ref detection is assigned to the args' Detection property before the event is
            // raised.
            this.OnRTDetection(new RTDetectionArgs { Detection = detection });
        }

        // triggers the RTDetection event
        protected virtual void OnRTDetection(RTDetectionArgs e)
        {
            // Copying the event to a local first means an unsubscribe between the null check and
            // the call cannot cause a null reference; with no subscribers, nothing happens.
            EventHandler<RTDetectionArgs> handler = this.RTDetection;
            handler?.Invoke(this, e);
        }
    }

    public class RTDetectionArgs : EventArgs
    {
        public DETECTION Detection { get; set; }
    }
}
