/*
 * Converts native quarantine records into display rows, newest first. Each timestamp is read as
 * seconds since the Unix epoch in UTC and then shown in local time. A null input gives an empty
 * list rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRAREL.SDK;

namespace TORRAREL.UI.Services
{
    public sealed class QuarantineListRow
    {
        public string Tag { get; set; }
        public string Path { get; set; }
        public string Detection { get; set; }
        public DateTime DateTimeLocal { get; set; }
    }

    public static class QuarantineListBuilder
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static IReadOnlyList<QuarantineListRow> BuildRows(IEnumerable<QUARANTINE_ITEM> quarantinedItems)
        {
            if (quarantinedItems == null)
                return Array.Empty<QuarantineListRow>();

            return quarantinedItems.Select(item => new QuarantineListRow
            {
                Tag = item.Name,
                Path = item.Path,
                Detection = item.Detection,
                DateTimeLocal = UnixEpoch.AddSeconds(item.DateTime).ToLocalTime()
            })
            .OrderByDescending(item => item.DateTimeLocal)
            .ToList();
        }
    }
}
