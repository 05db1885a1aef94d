/*
 * Turns a SCAN_TYPE into a display label: the four known types get fixed English text, and any
 * other value falls back to its enum name.
 */
using TORRAREL.SDK;

namespace TORRAREL.UI.Extensions
{
    public static class ScanExtensions
    {
        public static string ToScanTypeDesc(this SCAN_TYPE type)
        {
            switch (type)
            {
                case SCAN_TYPE.FULL_SCAN:
                    return "Full Scan";
                case SCAN_TYPE.SMART_SCAN:
                    return "Smart Scan";
                case SCAN_TYPE.CUSTOM_SCAN:
                    return "Custom Scan";
                case SCAN_TYPE.REALTIME_SCAN:
                    return "Realtime Scan";
                default:
                    // An unlisted value, including one cast from a raw number, prints through
                    // Enum.ToString as its name, or as the number when no name matches.
                    return type.ToString();
            }
        }
    }
}
