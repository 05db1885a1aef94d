/*
 * Holds one fixed hex string constant, visible only within this assembly.
 */
namespace TORRAREL.Maint
{
    internal static class MaintenancePayloadHash
    {
        internal const string Value = "C0588D56B4C49412AC14708905B0FF7F1ACB8CF1C21B6BFCB60E09E036E3D0B7";
    }
}
