using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Reporting;
using TORRAREL.SDK;
using TORRAREL.Shared.Constants.UI;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Components;
using TORRAREL.UI.Dialogs;
using TORRAREL.UI.Extensions;
using TORRAREL.UI.Properties;
using TORRAREL.UI.Services;
using static TORRAREL.UI.Services.ScanService;

namespace TORRAREL.UI
{
    /// <summary>
    /// The main window's home tiles, scans and their results, quarantine, exclusions and reports.
    /// </summary>
    public partial class MainForm
    {
        private readonly ScanReporter scanReporter = ScanReporter.GetInstance(RebrandManager.Paths.ReportFilesDir);

        /// <summary>
        /// One dialog for the custom scan and the exclusion folder, so it opens where the user last
        /// chose.
        /// </summary>
        private readonly FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

        private DetectionPanelBuilder detectionPanelBuilder;

        /// <summary>
        /// The result row whose action button opened ContextMenuDetectionAction.
        /// </summary>
        private DetectionItemPanel selectedDetectionItem;

        /// <summary>
        /// Runs once the window is shown: fills the home page.
        /// </summary>
        private void InitHome()
        {
            detectionPanelBuilder = new DetectionPanelBuilder(PanelScanDetection);
            LabelScanPostText.Text = string.Format(LabelScanPostText.Text, RebrandManager.BrandInfo.ProductName);
            ShowHome();
        }

        /// <summary>
        /// Scans the path given by the shell's scan entry (WM_SCAN or a first start with /SCAN).
        /// </summary>
        private void StartShellScan(string path)
        {
            if (path.IsNullOrWhiteSpace() || ShowPendingScan())
                return;

            StartPathScan(path);
        }

        #region Pages

        private void ShowPage(TabPage page, string title)
        {
            LabelTabTitle.Text = translator.Translate(title);
            TabContainer.SelectedTab = page;
        }

        private void ShowHome()
        {
            RefreshHome();
            ShowPage(TabHome, string.Empty);
        }

        /// <summary>
        /// Fills the quarantine, exclusion and last scan tiles and the protection state: a scan
        /// whose detections were left without action requires action; no scan, or one that did not
        /// run to its end, requires a scan.
        /// </summary>
        private void RefreshHome()
        {
            LabelQuarantine.Text = scanService.GetQuarantinedItems().Count.ToString();
            LabelExclusions.Text = scanService.GetWhitelistedItems().Count.ToString();

            var lastScan = GetReportRows().FirstOrDefault(r => r.Type != SCAN_TYPE.REALTIME_SCAN.ToScanTypeDesc());
            LabelLastScan.Text = lastScan == null ? translator.Translate("Never") : ParseReportDate(lastScan).ToShortDateString();
            var lastReport = lastScan == null ? null : scanReporter.GetSingleScanReport(lastScan.Id);

            if ((!scanService.IsScanFinalized && scanService.AnyDetection) || lastReport?.DetectionObjects.Any(d => d.Action == "-") == true)
            {
                LabelProtectionState.Text = translator.Translate("ACTION REQUIRED");
                LabelProtectionState.ForeColor = TORRARELColorPalette.RED;
                PicBoxHomeShield.Image = RebrandManager.Design.ShieldDangerImage;
            }
            else if (lastReport?.ScanInfo.ScanStatus != SCAN_STATUS.SCAN_FINISHED)
            {
                LabelProtectionState.Text = translator.Translate("SCAN REQUIRED");
                LabelProtectionState.ForeColor = TORRARELColorPalette.YELLOW;
                PicBoxHomeShield.Image = RebrandManager.Design.ShieldWarnImage;
            }
            else
            {
                LabelProtectionState.Text = translator.Translate("YOUR PC IS CLEAN");
                LabelProtectionState.ForeColor = Color.FromArgb(18, 168, 86);
                PicBoxHomeShield.Image = RebrandManager.Design.ShieldSafeImage;
            }
        }

        private void PicBoxHomeButton_Click(object sender, EventArgs e)
        {
            ShowHome();
        }

        private void PanelHome_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, PanelHome.ClientRectangle, RebrandManager.Design.LightBorderColor, ButtonBorderStyle.Solid);
        }

        private void ButtonCustomScan_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ButtonCustomScan.ClientRectangle, RebrandManager.Design.BorderColor, ButtonBorderStyle.Dashed);
        }

        private void LabelQuarantine_Click(object sender, EventArgs e)
        {
            ButtonQuarantine_Click(sender, e);
        }

        private void ButtonQuarantine_Click(object sender, EventArgs e)
        {
            ShowPage(TabQuarantine, "Quarantine");
            LoadQuarantine();
        }

        private void LabelLastScan_Click(object sender, EventArgs e)
        {
            ButtonReports_Click(sender, e);
        }

        private void ButtonReports_Click(object sender, EventArgs e)
        {
            ShowPage(TabReports, "Reports");
            LoadReports();
        }

        private void LabelExclusions_Click(object sender, EventArgs e)
        {
            ButtonExclusions_Click(sender, e);
        }

        private void ButtonExclusions_Click(object sender, EventArgs e)
        {
            ShowPage(TabExclusions, "Exclusion List");
            LoadExclusions();
        }

        #endregion

        #region Scan

        private void ButtonScan_Click(object sender, EventArgs e)
        {
            if (ShowPendingScan())
                return;

            PrepareScanPage(SCAN_TYPE.SMART_SCAN);
            scanService.StartScan(SCAN_TYPE.SMART_SCAN, BuildScanSettings());
        }

        private void ButtonCustomScan_Click(object sender, EventArgs e)
        {
            if (ShowPendingScan() || folderBrowserDialog.ShowDialog(this) != DialogResult.OK || folderBrowserDialog.SelectedPath.IsNullOrWhiteSpace())
                return;

            StartPathScan(folderBrowserDialog.SelectedPath);
        }

        private void StartPathScan(string path)
        {
            PrepareScanPage(SCAN_TYPE.CUSTOM_SCAN);
            scanService.StartPathScan(new[] { path }, BuildScanSettings());
        }

        /// <summary>
        /// While a scan runs or its results wait, the scan page is shown instead of a new scan.
        /// </summary>
        private bool ShowPendingScan()
        {
            if (scanService.IsScanFinalized)
                return false;

            ShowPage(TabScan, scanService.Type.ToScanTypeDesc());
            return true;
        }

        /// <summary>
        /// Empties the scan page for a new scan. The builder keeps its counters, so each scan gets a
        /// new one.
        /// </summary>
        private void PrepareScanPage(SCAN_TYPE type)
        {
            detectionPanelBuilder.Clear();
            detectionPanelBuilder = new DetectionPanelBuilder(PanelScanDetection);
            selectedDetectionItem = null;

            ProgressScan.Value = ProgressScan.Minimum;
            LabelScanCaption.Text = translator.Translate("Enumerating...");
            LabelScanObjectName.Text = string.Empty;
            LabelScanTotalCount.Text = "0";
            LabelScanDetectedCount.Text = "0";
            LabelScanDuration.Text = TimeSpan.Zero.ToString(@"hh\:mm\:ss");
            foreach (Control phase in new Control[] { PicBoxScanCfU, LabelScanCfU, PicBoxScanSM, LabelScanSM, PicBoxScanSSI, LabelScanSSI, PicBoxScanSFS, LabelScanSFS, PicBoxScanCF, LabelScanCF })
                phase.Visible = false;

            PicBoxScanGif.Visible = true;
            PanelScanDetails.Visible = true;
            PanelScanDetection.Visible = false;
            ButtonScanCancel.Visible = true;
            ButtonScanBack.Visible = false;
            ButtonScanApplyAction.Visible = false;
            ShowPage(TabScan, type.ToScanTypeDesc());
        }

        private void ShowPhase(Label label, PictureBox picture, Image image)
        {
            picture.Image = image;
            picture.Visible = true;
            label.Visible = true;
        }

        /// <summary>
        /// The engine calls back on its scan thread; each callback reaches the controls through
        /// SafeUpdateUI.
        /// </summary>
        private ScanSettings BuildScanSettings()
        {
            return new ScanSettings()
            {
                UploadEnabled = Registry.App.Settings.AutoUpload,
                OnScanStarted = () => PanelScanMain.SafeUpdateUI(p =>
                {
                    ShowPhase(LabelScanCfU, PicBoxScanCfU, Resources.imgCheckSign);
                    if (scanService.Type != SCAN_TYPE.CUSTOM_SCAN)
                    {
                        ShowPhase(LabelScanSM, PicBoxScanSM, Resources.imgCheckSign);
                        ShowPhase(LabelScanSSI, PicBoxScanSSI, Resources.imgCheckSign);
                    }
                    ShowPhase(LabelScanSFS, PicBoxScanSFS, Resources.imgSpinner);
                }),
                OnProgressChanged = percentage => ProgressScan.SafeUpdateUI(p =>
                {
                    p.Value = Math.Max(p.Minimum, Math.Min(p.Maximum, (int)percentage));
                }),
                OnScan = (path, total) => PanelScanMain.SafeUpdateUI(p =>
                {
                    LabelScanCaption.Text = translator.Translate("Scanning...");
                    LabelScanObjectName.Text = path;
                    LabelScanTotalCount.Text = scanService.ScannedCount.ToString();
                }),
                OnDetection = detection => PanelScanDetection.SafeUpdateUI(p =>
                {
                    detectionPanelBuilder.AddDetectionItem(detection, LabelDetectionItemAction_Click, PanelDetectionItem_Click);
                    LabelScanDetectedCount.Text = scanService.DetectionCount.ToString();
                }),
                OnScanObjectFailed = (objectName, path) => PanelScanDetection.SafeUpdateUI(p =>
                {
                    detectionPanelBuilder.AddFailedItem(new FailedScanItem { ObjectName = objectName, Path = path, Message = translator.Translate("Could not be scanned") });
                }),
                OnScanDurationChanged = duration => LabelScanDuration.SafeUpdateUI(l =>
                {
                    l.Text = duration.ToString(@"hh\:mm\:ss");
                }),
                OnScanCompleted = status => PanelScanMain.SafeUpdateUI(p =>
                {
                    OnScanCompleted(status);
                })
            };
        }

        /// <summary>
        /// Detections and failed objects stay listed for their actions; a scan without either is
        /// finalised at once and, when it ran to its end, shows TabScanPost.
        /// </summary>
        private void OnScanCompleted(SCAN_STATUS status)
        {
            var completed = status == SCAN_STATUS.SCAN_FINISHED;

            ButtonScanCancel.Visible = false;
            LabelScanObjectName.Text = string.Empty;
            LabelScanTotalCount.Text = scanService.ScannedCount.ToString();
            LabelScanDetectedCount.Text = scanService.DetectionCount.ToString();
            LabelScanCaption.Text = translator.Translate(completed ? "Scan completed" : status == SCAN_STATUS.SCAN_STOPPED ? "Scan stopped" : "Scan failed");
            ShowPhase(LabelScanSFS, PicBoxScanSFS, completed ? Resources.imgCheckSign : Resources.imgCrossSign);
            if (completed)
            {
                ProgressScan.Value = ProgressScan.Maximum;
                ShowPhase(LabelScanCF, PicBoxScanCF, Resources.imgCheckSign);
            }

            if (scanService.AnyDetection || scanService.AnyFailedScanObject)
            {
                PicBoxScanGif.Visible = false;
                PanelScanDetails.Visible = false;
                PanelScanDetection.Visible = true;
                ButtonScanApplyAction.Visible = scanService.AnyDetection;
                ButtonScanBack.Visible = true;
                return;
            }

            scanService.FinalizeScan();
            if (completed)
                ShowScanPost(false);
            else
                ShowHome();
        }

        private void ButtonScanCancel_Click(object sender, EventArgs e)
        {
            using (var dialog = new DialogMessageBox(Resources.MsgTitleAreYouSure, "Do you want to stop the scan?", MsgType.Warning, MessageBoxButtonPair.YesNo, false))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && scanService.IsThereOnGoingScan)
                    scanService.StopScan();
            }
        }

        private void ButtonScanBack_Click(object sender, EventArgs e)
        {
            if (scanService.AnyDetection)
            {
                using (var dialog = new DialogMessageBox(Resources.MsgTitleWarning, Resources.MsgScanUnappliedAction, MsgType.Warning, MessageBoxButtonPair.YesNo, false))
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                }
            }

            scanService.FinalizeScan();
            ShowHome();
        }

        /// <summary>
        /// Carries out each row's action, records its clean result, then finalises the report and
        /// sends its stats and the false positives in the background.
        /// </summary>
        private void ButtonScanApplyAction_Click(object sender, EventArgs e)
        {
            var rebootRequired = false;
            var falsePositives = new List<FalsePositiveObject>();

            foreach (var item in PanelScanDetection.Controls.OfType<DetectionItemPanel>())
            {
                var detection = item.GetDetection();
                bool success;
                switch (item.GetScanAction())
                {
                    case ScanAction.Quarantine:
                        success = scanService.AddQuarantine(detection.Id);
                        break;
                    case ScanAction.Delete:
                        var cleanResult = scanService.CleanThreat(detection.Id);
                        rebootRequired |= cleanResult == CLEAN_RESULT.CLEAN_REBOOT_REQUIRED;
                        success = cleanResult != CLEAN_RESULT.CLEAN_FAILED;
                        break;
                    case ScanAction.ExcludeItem:
                        success = scanService.AddExclusion(detection.Id);
                        break;
                    case ScanAction.ReportAsFP:
                        success = scanService.ReportFalsePositive(detection.Id);
                        falsePositives.Add(new FalsePositiveObject
                        {
                            ObjectPath = detection.FilePath,
                            MD5 = detection.MD5,
                            Detection = detection.DetectionName,
                            Size = File.Exists(detection.FilePath) ? new FileInfo(detection.FilePath).Length : 0,
                            FPSource = "Scan"
                        });
                        break;
                    default:
                        continue;
                }

                scanService.SetScanReportCleanResult(detection.Id, success ? "Success" : "Failed");
            }

            var scanReport = scanService.GetScanReport();
            scanService.FinalizeScan();
            RunInBackground("sending scan report stats", () => new CloudTelemetryService(CmdParamHandler.OnProxyAuthRequired).SendScanReportStats(scanReport));
            SubmitFalsePositives(falsePositives);
            ShowScanPost(rebootRequired);
        }

        private void ShowScanPost(bool rebootRequired)
        {
            ButtonScanPostReboot.Visible = rebootRequired;
            ShowPage(TabScanPost, scanService.Type.ToScanTypeDesc());
        }

        private void ButtonScanPostReboot_Click(object sender, EventArgs e)
        {
            Utils.RunProcess("shutdown.exe", "/r /t 0");
        }

        private void ButtonScanPostBack_Click(object sender, EventArgs e)
        {
            ShowHome();
        }

        private void SubmitFalsePositives(List<FalsePositiveObject> falsePositives)
        {
            if (falsePositives.Count == 0)
                return;

            RunInBackground("reporting false positives", () =>
            {
                if (!new FalsePositiveService(CmdParamHandler.OnProxyAuthRequired, falsePositives).Submit())
                    Logger.Warn("False positive report has not been accepted.");
            });
        }

        private static void RunInBackground(string work, Action action)
        {
            Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occured while {0}", work);
                }
            });
        }

        #endregion

        #region Scan results

        private void PanelDetectionItem_Click(object sender, EventArgs e)
        {
            var control = sender as Control;
            selectedDetectionItem = control as DetectionItemPanel ?? control?.Parent as DetectionItemPanel;
        }

        private void LabelDetectionItemAction_Click(object sender, EventArgs e)
        {
            var button = (Control)sender;
            selectedDetectionItem = button.Parent as DetectionItemPanel;
            ContextMenuDetectionAction.Show(button, new Point(0, button.Height));
        }

        private void SetScanAction(ScanAction action, bool allRows)
        {
            var rows = allRows ? PanelScanDetection.Controls.OfType<DetectionItemPanel>() : new[] { selectedDetectionItem };
            foreach (var row in rows.Where(r => r != null))
                row.SetScanAction(action);
        }

        private void ToolStripQuarantine_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.Quarantine, false);
        }

        private void ToolStripDelete_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.Delete, false);
        }

        private void ToolStripExclude_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.ExcludeItem, false);
        }

        private void ToolStripQuarantineAll_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.Quarantine, true);
        }

        private void ToolStripDeleteAll_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.Delete, true);
        }

        private void ToolStripExcludeAll_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.ExcludeItem, true);
        }

        private void ToolStripReportAsFP_Click(object sender, EventArgs e)
        {
            SetScanAction(ScanAction.ReportAsFP, false);
        }

        private void ToolStripOpenFilePath_Click(object sender, EventArgs e)
        {
            if (selectedDetectionItem == null)
                return;

            var folder = Path.GetDirectoryName(selectedDetectionItem.GetDetectionPath());
            if (Directory.Exists(folder))
                Utils.RunProcess("explorer.exe", "\"" + folder + "\"");
        }

        private void toolStripCopy_Click(object sender, EventArgs e)
        {
            if (selectedDetectionItem != null)
                Clipboard.SetText(selectedDetectionItem.GetDetection().ToString());
        }

        private void ToolStripVirusTotal_Click(object sender, EventArgs e)
        {
            if (selectedDetectionItem != null)
                Utils.OpenURL("https://www.virustotal.com/gui/file/" + selectedDetectionItem.GetFileMD5());
        }

        #endregion

        #region Quarantine

        private void LoadQuarantine()
        {
            GridQuarantine.Rows.Clear();
            foreach (var item in QuarantineListBuilder.BuildRows(scanService.GetQuarantinedItems()))
            {
                var index = GridQuarantine.Rows.Add(item.Path, item.Detection, item.DateTimeLocal.ToString());
                GridQuarantine.Rows[index].Tag = item.Tag;
            }
            GridQuarantine.ClearSelection();
        }

        private void ButtonQuarantineSelectAll_Click(object sender, EventArgs e)
        {
            GridQuarantine.SelectAll();
        }

        private void ButtonQuarantineRestore_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in GridQuarantine.SelectedRows)
            {
                if (!scanService.RestoreQuarantine((string)row.Tag))
                    Logger.Error("Quarantined item could not be restored. Name: {0}", row.Tag);
            }

            LoadQuarantine();
            RefreshHome();
        }

        private void ButtonQuarantineDelete_Click(object sender, EventArgs e)
        {
            if (GridQuarantine.SelectedRows.Count == 0)
                return;

            using (var dialog = new DialogMessageBox(Resources.MsgTitleAreYouSure, "Selected items will be deleted permanently.", MsgType.Warning, MessageBoxButtonPair.YesNo, false))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            foreach (DataGridViewRow row in GridQuarantine.SelectedRows)
            {
                if (!scanService.DeleteQuarantine((string)row.Tag))
                    Logger.Error("Quarantined item could not be deleted. Name: {0}", row.Tag);
            }

            LoadQuarantine();
            RefreshHome();
        }

        private void ButtonQuarantineReportAsSafe_Click(object sender, EventArgs e)
        {
            var falsePositives = new List<FalsePositiveObject>();
            foreach (DataGridViewRow row in GridQuarantine.SelectedRows)
            {
                var extra = scanService.GetQuarantineItemExtraData((string)row.Tag);
                falsePositives.Add(new FalsePositiveObject
                {
                    ObjectPath = (string)row.Cells[GridQuarantinePath.Index].Value,
                    Detection = (string)row.Cells[GridQuarantineDetection.Index].Value,
                    MD5 = extra.MD5,
                    Publisher = extra.Publisher,
                    Size = extra.Size,
                    FPSource = "Quarantine"
                });
            }

            SubmitFalsePositives(falsePositives);
        }

        #endregion

        #region Exclusions

        private void LoadExclusions()
        {
            GridExclusions.Rows.Clear();
            foreach (var item in scanService.GetWhitelistedItems())
                GridExclusions.Rows.Add(item.Path);
            GridExclusions.ClearSelection();
        }

        private void ButtonExclusionsSelectAll_Click(object sender, EventArgs e)
        {
            GridExclusions.SelectAll();
        }

        private void ButtonExclusionsAdd_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK || folderBrowserDialog.SelectedPath.IsNullOrWhiteSpace())
                return;

            if (!scanService.AddExclusionPath(folderBrowserDialog.SelectedPath))
                Logger.Error("Exclusion could not be added. Path: {0}", folderBrowserDialog.SelectedPath);

            LoadExclusions();
            RefreshHome();
        }

        private void ButtonExclusionsDelete_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in GridExclusions.SelectedRows)
            {
                if (!scanService.RemoveExclusionPath((string)row.Cells[GridExclusionsLocation.Index].Value))
                    Logger.Error("Exclusion could not be removed. Path: {0}", row.Cells[GridExclusionsLocation.Index].Value);
            }

            LoadExclusions();
            RefreshHome();
        }

        #endregion

        #region Reports

        /// <summary>
        /// Newest first.
        /// </summary>
        private List<ScanReportRow> GetReportRows()
        {
            return scanReporter.GetScanReports().OrderByDescending(ParseReportDate).ToList();
        }

        private static DateTime ParseReportDate(ScanReportRow row)
        {
            DateTime date;
            DateTime.TryParse(row.DateTime, out date);
            return date;
        }

        private void LoadReports()
        {
            GridReports.Rows.Clear();
            foreach (var report in GetReportRows())
            {
                var index = GridReports.Rows.Add(report.DateTime, translator.Translate(report.Type), translator.Translate(report.Result));
                GridReports.Rows[index].Tag = report.Id;
            }
            GridReports.ClearSelection();
        }

        private void ButtonReportSelectAll_Click(object sender, EventArgs e)
        {
            GridReports.SelectAll();
        }

        private void ButtonReportsDelete_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in GridReports.SelectedRows)
                scanReporter.DeleteScanReports((string)row.Tag);

            LoadReports();
            RefreshHome();
        }

        private void ButtonReportsOpen_Click(object sender, EventArgs e)
        {
            var row = GridReports.SelectedRows.Cast<DataGridViewRow>().FirstOrDefault();
            if (row != null)
                OpenReport((string)row.Tag);
        }

        private void GridReports_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                OpenReport((string)GridReports.Rows[e.RowIndex].Tag);
        }

        /// <summary>
        /// Shows the saved report as it is stored, read-only.
        /// </summary>
        private void OpenReport(string reportId)
        {
            var report = scanReporter.GetSingleScanReport(reportId);
            if (report == null)
                return;

            using (var dialog = new System.Windows.Forms.Form())
            {
                dialog.Text = translator.Translate("Scan Report") + " - " + report.ReportDate;
                dialog.Icon = RebrandManager.Design.Icon;
                dialog.ClientSize = new Size(700, 480);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.Controls.Add(new TextBox
                {
                    Multiline = true,
                    ReadOnly = true,
                    WordWrap = false,
                    ScrollBars = ScrollBars.Both,
                    Dock = DockStyle.Fill,
                    Text = JsonConvert.SerializeObject(report, Formatting.Indented)
                });
                dialog.ShowDialog(this);
            }
        }

        #endregion
    }
}
