namespace TORRAREL.Shared.Helpers
{
    /// <summary>
    /// How the computer is joined, as NetGetJoinInformation reports it (NETSETUP_JOIN_STATUS).
    /// </summary>
    public enum NetJoinStatus
    {
        NetSetupUnknownStatus = 0,
        NetSetupUnjoined,
        NetSetupWorkgroupName,
        NetSetupDomainName
    }
}
