namespace TORRAREL.Shared.Model
{
    /// <summary>
    /// Gives the namespace TORRAREL.Shared.Model, which RebrandManager imports, a place in the
    /// library; nothing of it is used yet.
    /// </summary>
    internal static class ModelNamespace
    {
    }
}
