/*
 * Lays out detection and failed-scan rows in a scrollable panel, stacking each new control below
 * the last by tracking a running Y position. Both add methods record the item in their list and
 * raise the shared total before building a control. The total therefore counts every item, even
 * after the 1000-row display limit stops new controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Components;
using TORRAREL.UI.Extensions;

namespace TORRAREL.UI.Services
{
    /// <summary>
    /// Class responsible for managing detection panel
    /// </summary>
    public class DetectionPanelBuilder
    {
        private readonly Panel detectionPanel;

        /// <summary>
        /// The Y calculation steps by ITEM_HEIGHT - 1 (49 pixels) per row; ITEM_SPACING is used as
        /// the left margin.
        /// </summary>
        private const int ITEM_HEIGHT = 50;
        private const int ITEM_SPACING = 5;
        private const int PANEL_FULLSIZE = 330;
        private const int PANEL_LIMITEDSIZE = 275;
        private const int ITEM_TOTAL_HEIGHT = ITEM_HEIGHT + ITEM_SPACING;

        private int detectionCount = 0;
        private int scanFailedCount = 0;
        private int totalPanelCount = 0;
        /// <summary>
        /// Y position for the next row; it starts at 1 and is recomputed after each added control.
        /// </summary>
        private int yAxisStartPoint = 1;

        private List<Detection> detectionList = new List<Detection>();
        private List<FailedScanItem> failedList = new List<FailedScanItem>();

        public DetectionPanelBuilder(Panel detectionPanel)
        {
            this.detectionPanel = detectionPanel;
        }

        public void AddDetectionItem(Detection detection, EventHandler actionClickHandler, EventHandler selectionClickHandler)
        {
            if (Registry.App.DebugMode)
                Logger.Info($"Adding item to detection panel. Detection: {detection}");

            detectionList.Add(detection);

            totalPanelCount++;
            detectionCount++;

            // From the 1001st item onward, the detection is still kept in the list and counted but
            // gets no control.
            if (totalPanelCount > 1000)
            {
                return;
            }

            var detectionItemPanel = new DetectionItemPanel(detection);
            detectionItemPanel.Location = new Point(ITEM_SPACING, yAxisStartPoint);

            detectionItemPanel.SetActionEventHandler(actionClickHandler);
            detectionItemPanel.SetSelectionEventHandler(selectionClickHandler);

            detectionPanel.SafeUpdateUI(pnl =>
            {
                pnl.Controls.Add(detectionItemPanel);
            });

            // Example: after the third row with no scrolling, 49 * 3 + 0 = 147. Once scrolled,
            // AutoScrollPosition.Y is zero or negative, so adding it gives a position relative to
            // the visible area, which is how WinForms places child controls in a scrolled panel.
            yAxisStartPoint = CalculateYAxisStartPoint(totalPanelCount, detectionPanel.AutoScrollPosition.Y);
        }

        public void AddFailedItem(FailedScanItem scanItem)
        {
            if (Registry.App.DebugMode)
                Logger.Info($"Adding item to failed panel: {scanItem.ObjectName}");

            failedList.Add(scanItem);

            totalPanelCount++;
            scanFailedCount++;

            if (totalPanelCount > 1000)
            {
                return;
            }

            // scanFailedCount is passed as the running number of failed items, this one included.
            var failedItemPanel = new ScanFailedItemPanel(scanItem.ObjectName, scanItem.Path, scanItem.Message, scanFailedCount);
            failedItemPanel.Location = new Point(ITEM_SPACING, yAxisStartPoint);

            detectionPanel.SafeUpdateUI(pnl =>
            {
                pnl.Controls.Add(failedItemPanel);
            });

            yAxisStartPoint = CalculateYAxisStartPoint(totalPanelCount, detectionPanel.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Only the controls are disposed and removed; the lists, counters and next Y position keep
        /// their values.
        /// </summary>
        public void Clear()
        {
            foreach (Control pnl in detectionPanel.Controls)
            {
                pnl.Dispose();
            }
            detectionPanel.Controls.Clear();
        }

        private int CalculateYAxisStartPoint(int totalPanelCount, int autoScrollYPosition)
        {
            return (ITEM_HEIGHT - 1) * totalPanelCount + autoScrollYPosition;
        }
    }
}
