/*
 * Holds a versioned list of detections; the constructor sets version 1 and starts with an empty,
 * non-null list.
 */
using System.Collections.Generic;
using TORRAREL.Domain.Models;

namespace TORRAREL.Domain.Reporting;

public class RealtimeReport
{
    public RealtimeReport()
    {
        ReportVersion = 1;
        DetectionObjects = new List<DetectionObject>();
    }

    public int ReportVersion { get; set; }
    public List<DetectionObject> DetectionObjects { get; set; }
}
