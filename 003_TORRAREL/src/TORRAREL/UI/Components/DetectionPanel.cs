/*
 * Builds one fixed-size row for a list of scan results, showing a detection's file name, detection
 * name and path, plus a button whose caption names the action chosen for it. The constructor takes
 * the starting action from the app settings, but forces Delete for detections that did not come
 * from the file system. It then lays out four child controls in two rows. Callers read the
 * detection, path, MD5 and current action back through the getters and change the action with
 * SetScanAction. They wire clicks with the two handler setters, and the button receives both the
 * action and the selection handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.SDK;
using TORRAREL.Shared.Constants.UI;

namespace TORRAREL.UI.Components
{
    public class DetectionPanel : Panel
    {
        /// <summary>
        /// The detection this row stands for, handed back unchanged by GetDetection and read for
        /// the MD5.
        /// </summary>
        private DETECTION detectionItem;
        /// <summary>
        /// The action the caller will apply; the button caption only follows it when it is changed
        /// through SetScanAction.
        /// </summary>
        private ScanAction currentScanAction;
        private Label lblObjectName;
        private Label lblDetectionName;
        private Button lblAction;
        private Label lblFilePath;

        #region Properties

        /// <summary>
        /// Each panel builds its own translator over the rebrand language folder, used only for the
        /// button captions.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        // Fields which will change following selective rebranding bundle changes.
        private Color formColor = RebrandManager.Design.FormColor;
        private Color textColor = RebrandManager.Design.TextColor;
        private Color selectionColor = RebrandManager.Design.LightButtonColor;

        #endregion Properties

        /// <summary>
        /// Static, so every panel shares one font instance.
        /// </summary>
        private static Font DEFAULT_FONT = new Font("Lato", 8.25f, FontStyle.Bold);
        private static Font FALLBACK_FONT = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);

        internal DetectionPanel(DETECTION detection)
        {
            this.detectionItem = detection;
            // The setting is held as a number and cast straight to ScanAction.
            currentScanAction = (ScanAction)TORRAREL.Domain.Configuration.AppConfig.Settings.ScanAction;
            this.Name = detection.File.Name;
            this.Size = new Size(548, 50);
            // Stripes the list by Id: for example, Id 4 gets formColor and Id 5 gets
            // selectionColor.
            this.BackColor = detection.Id % 2 == 0 ? formColor : selectionColor;

            lblObjectName = new Label();
            lblObjectName.Name = "lblObjectName";
            lblObjectName.Text = detection.File.Name;
            lblObjectName.AutoSize = false;
            // Fixed widths with AutoSize off keep columns lined up across rows: name at 10–234,
            // detection at 238–442 and button at 446–546 on the 548-pixel panel.
            lblObjectName.Width = 224;
            lblObjectName.Location = new Point(10, 5);
            lblObjectName.Font = DEFAULT_FONT;
            lblObjectName.ForeColor = textColor;

            lblDetectionName = new Label();
            lblDetectionName.Name = "lblDetectionName";
            lblDetectionName.Text = detection.Detection;
            lblDetectionName.AutoSize = false;
            lblDetectionName.Width = 204;
            lblDetectionName.Location = new Point(238, 5);
            lblDetectionName.Font = DEFAULT_FONT;
            lblDetectionName.ForeColor = TORRARELColorPalette.RED;
            // DAT-type detections show their name in orange rather than palette red.
            if (detection.Type == FILE_TYPE.DAT)
            {
                lblDetectionName.ForeColor = Color.FromArgb(222, 145, 24);
            }

            // This has to run before SetScanAction below, so that the caption shows Delete; the
            // configured action is ignored for these detections.
            if (this.detectionItem.DetectionType != DETECTION_SOURCE.FILE_SYSTEM)
            {
                currentScanAction = ScanAction.Delete;
            }

            lblAction = new Button();
            lblAction.Name = "lblAction";
            // The first text comes from SetScanAction, so it takes the same translation keys; the
            // trailing down-arrow marks the button as opening a choice of actions.
            SetScanAction(currentScanAction);
            lblAction.AutoSize = false;
            lblAction.Width = 100;
            lblAction.Height = 30;
            lblAction.Location = new Point(446, 10);
            lblAction.TextAlign = ContentAlignment.MiddleCenter;
            lblAction.Font = DEFAULT_FONT;
            lblAction.ForeColor = textColor;
            lblAction.Cursor = Cursors.Hand;

            lblFilePath = new Label();
            lblFilePath.Name = "lblFilePath";
            lblFilePath.Text = detection.File.Path;
            lblFilePath.AutoSize = false;
            lblFilePath.Width = 434;
            lblFilePath.Location = new Point(10, 30);
            lblFilePath.Font = DEFAULT_FONT;
            lblFilePath.ForeColor = Color.DimGray;
            // The right anchor lets the path widen with the panel, and AutoEllipsis cuts long
            // paths short with an ellipsis.
            lblFilePath.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            lblFilePath.AutoEllipsis = true;

            this.Controls.Add(lblObjectName);
            this.Controls.Add(lblDetectionName);
            this.Controls.Add(lblAction);
            this.Controls.Add(lblFilePath);
        }

        internal DETECTION GetDetection() => this.detectionItem;

        /// <summary>
        /// Returns the label text, which the constructor set from detection.File.Path.
        /// </summary>
        internal string GetDetectionPath() => this.lblFilePath.Text;

        internal string GetFileMD5() => this.detectionItem.File.MD5;

        internal ScanAction GetScanAction() => this.currentScanAction;

        /// <summary>
        /// An action not matched below still updates currentScanAction but leaves the previous
        /// caption on the button.
        /// </summary>
        internal void SetScanAction(ScanAction action)
        {
            currentScanAction = action;
            switch (action)
            {
                case ScanAction.Quarantine:
                    this.lblAction.Text = $"{translator.Translate("Quarantine")} \u25BC";
                    break;

                case ScanAction.Delete:
                    this.lblAction.Text = $"{translator.Translate("Delete")} \u25BC";
                    break;

                case ScanAction.ExcludeItem:
                    this.lblAction.Text = $"{translator.Translate("Exclude")} \u25BC";
                    break;

                case ScanAction.ReportAsFP:
                    this.lblAction.Text = $"{translator.Translate("Report")} \u25BC";
                    break;
            }
        }

        /// <summary>
        /// Adds the handler rather than replacing it, so calling this twice runs it twice per
        /// click.
        /// </summary>
        internal void SetActionEventHandler(EventHandler eventHandler) => lblAction.Click += eventHandler;

        /// <summary>
        /// Clicking anywhere on the row, the button included, raises this handler. A button click
        /// also raises the action handler, with both running in the order they were attached.
        /// </summary>
        internal void SetSelectionEventHandler(EventHandler eventHandler)
        {
            lblObjectName.Click += eventHandler;
            lblDetectionName.Click += eventHandler;
            lblAction.Click += eventHandler;
            lblFilePath.Click += eventHandler;
            this.Click += eventHandler;
        }
    }
}
