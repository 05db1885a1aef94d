/*
 * Event data carrying one settable DETECTION to subscribers.
 */
namespace TORRAREL.UI.Services
{
    using SDK;
    using System;

    public class RTDetectionArgs : EventArgs
    {
      public DETECTION Detection { get; set; }
    }
}
