/*
 * Stacks detection and scan-failure panels vertically inside a scrollable WinForms panel, tracking
 * the item counts and the y position for the next item. Both add methods place the new control at
 * the current position and add it through SafeUpdateUI. They then compute the next position from
 * the total count and the scroll offset. Clear disposes every child and resets the counters and
 * position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UI.Components;
using UI.Extensions;
using System.Drawing;


namespace UI.Services
{
    public class DetectionPanelBuilder
    {
        private const int ITEM_HEIGHT = 50;
        private const int ITEM_SPACING = 5;
        private const int PANEL_FULLSIZE = 330;
        private const int PANEL_LIMITEDSIZE = 275;
        private const int ITEM_TOTAL_HEIGHT = ITEM_HEIGHT + ITEM_SPACING;

        private readonly Panel detectionPanel;
        private int detectionCount = 0;
        private int scanFailedCount = 0;
        private int totalPanelCount = 0;
        /// <summary>
        /// Starts at 1 and is recomputed after each add; Clear restores it to 1.
        /// </summary>
        private int yAxisStartPoint = 1;

        public DetectionPanelBuilder(Panel detectionPanel)
        {
            this.detectionPanel = detectionPanel;
        }

        public void AddDetectionItem(SDK.DETECTION detection,
                                     EventHandler LabelDetectionItemAction_Click,
                                     EventHandler PanelDetectionItem_Click)
        {
            totalPanelCount++;
            detectionCount++;
            DetectionPanel PanelDetectionItem = new DetectionPanel(detection)
            {
                Location = new Point(ITEM_SPACING, yAxisStartPoint)
            };
            PanelDetectionItem.SetActionEventHandler(LabelDetectionItemAction_Click);
            PanelDetectionItem.SetSelectionEventHandler(PanelDetectionItem_Click);
            detectionPanel.SafeUpdateUI(pnl =>
            {
                pnl.Controls.Add(PanelDetectionItem);
            });

            yAxisStartPoint = CalculateYAxisStartPoint(totalPanelCount, detectionPanel.AutoScrollPosition.Y);
        }

        public void AddFailedItem(string objectName, string path, string message)
        {
            totalPanelCount++;
            scanFailedCount++;
            // scanFailedCount is incremented first, so the panel receives a 1-based running number
            // of failed items.
            ScanFailedPanel PanelScanFailed = new ScanFailedPanel(objectName, path, message, scanFailedCount)
            {
                Location = new Point(ITEM_SPACING, yAxisStartPoint)
            };

            detectionPanel.SafeUpdateUI(pnl =>
            {
                pnl.Controls.Add(PanelScanFailed);
            });

            yAxisStartPoint = CalculateYAxisStartPoint(totalPanelCount, detectionPanel.AutoScrollPosition.Y);
        }

        public void Clear()
        {
            // Controls are copied out first because disposing a child removes it from the parent's
            // collection, which would shift the live collection during the loop.
            var items = new Control[detectionPanel.Controls.Count];
            detectionPanel.Controls.CopyTo(items, 0);
            foreach (Control item in items)
            {
                item.Dispose();
            }

            detectionPanel.Controls.Clear();
            detectionCount = scanFailedCount = totalPanelCount = 0;
            yAxisStartPoint = 1;
        }

        /// <summary>
        /// Entries are spaced ITEM_HEIGHT - 1 apart, one pixel less than their height.
        /// AutoScrollPosition.Y is zero or negative, so it shifts the logical position into the
        /// scrolled view. Example: 3 items, scrolled 100 px down: 49 * 3 - 100 = 47.
        /// </summary>
        private int CalculateYAxisStartPoint(int totalPanelCount, int autoScrollYPosition)
        {
            return (ITEM_HEIGHT - 1) * totalPanelCount + autoScrollYPosition;
        }
    }
}
