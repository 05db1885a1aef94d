/*
 * Builds one fixed-size 548x50 row that shows a single scan detection: file name, detection name,
 * an action button and the full path. The constructor takes the default action from the app
 * settings, forces Delete for detections whose source is not a file, and then lets SetScanAction
 * write the button text. The owner wires clicks through SetActionEventHandler and
 * SetSelectionEventHandler. It later reads the choice back through the getters. Rows alternate
 * their background by the parity of the detection Id.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.Domain.Rebrands;
using TORRAREL.SDK;
using TORRAREL.Shared.Constants.UI;

namespace TORRAREL.UI.Components
{
    /// <summary>
    /// The explicit values 0–3 matter because the constructor casts the stored settings integer
    /// straight to this enum. A stored number outside 0–3 still casts, and SetScanAction then
    /// leaves the button text unset.
    /// </summary>
    public enum ScanAction
    {
        Quarantine = 0,
        Delete = 1,
        ExcludeItem = 2,
        ReportAsFP = 3
    }

    public class DetectionItemPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// A single static font is shared by every panel and by all four child controls.
        /// </summary>
        private static System.Drawing.Font DEFAULT_FONT = new Font("Lato", 8.25f, FontStyle.Bold);

        private Detection detectionItem;
        private ScanAction currentScanAction;
        /// <summary>
        /// Each panel loads its own translator from the rebrand language directory, and only
        /// SetScanAction reads it.
        /// </summary>
        private ITranslator translator
            = new Translator(RebrandManager.Paths.LanguageFilesDir);
        /// <summary>
        /// Removes each character that Path.GetInvalidPathChars returns, so the string given to
        /// Path.GetFileName holds only characters the platform accepts in a path.
        /// </summary>
        private static string FixPath(string path)
        {
            foreach (char c in Path.GetInvalidPathChars())
            {
                path = path.Replace(c.ToString(), "");
            }
            return path;
        }

        private System.Drawing.Color formColor = RebrandManager.Design.FormColor;
        private System.Drawing.Color textColor = RebrandManager.Design.TextColor;
        private System.Drawing.Color selectionColor = RebrandManager.Design.LightButtonColor;

        private Label lblObjectName;
        private Label lblDetectionName;
        private Button lblAction;
        private Label lblFilePath;

        internal DetectionItemPanel(Detection detection)
        {
            detectionItem = detection;
            currentScanAction = (ScanAction)TORRAREL.Domain.Config.Registry.App.Settings.ScanAction;
            // The stripped path is used only to get the name shown here. lblFilePath still shows
            // detection.FilePath unchanged.
            var objectName = Path.GetFileName(FixPath(detection.FilePath));
            this.Name = objectName;
            this.Size = new System.Drawing.Size(548, 50);
            // An even Id gives the form color and an odd Id gives the light button color, so Ids 4
            // and 5 produce two differently shaded neighbouring rows.
            this.BackColor = (detection.Id % 2 == 0) ? formColor : selectionColor;

            #region lblObjectName
            lblObjectName = new Label();
            lblObjectName.Name = "lblObjectName";
            lblObjectName.Text = objectName;
            lblObjectName.AutoSize = false;
            lblObjectName.Width = 224;
            lblObjectName.Height = 14;
            lblObjectName.Location = new System.Drawing.Point(10, 10);
            lblObjectName.Font = DEFAULT_FONT;
            lblObjectName.ForeColor = textColor;
            #endregion

            #region lblDetectionName
            lblDetectionName = new Label();
            lblDetectionName.Name = "lblDetectionName";
            lblDetectionName.Text = detection.DetectionName;
            lblDetectionName.AutoSize = false;
            lblDetectionName.Width = 204;
            lblDetectionName.Height = 14;
            lblDetectionName.Location = new System.Drawing.Point(238, 10);
            lblDetectionName.Font = DEFAULT_FONT;
            lblDetectionName.ForeColor = TORRARELColorPalette.RED;
            // Suspicious files are shown in orange instead of the default red.
            if (detection.FileType == FILE_TYPE.FILE_SUSPICIOUS)
            {
                lblDetectionName.ForeColor = Color.FromArgb(222, 145, 24);
            }
            #endregion

            #region lblAction
            // A detection from any source other than a file starts as Delete, whatever the saved
            // setting says. This has to run before SetScanAction so that the label matches the
            // forced action.
            if (detectionItem.DetectionSource != DETECTION_SOURCE.DETECTION_FILE)
            {
                currentScanAction = ScanAction.Delete;
            }
            // The button must exist before SetScanAction runs on the next lines, because that
            // method writes lblAction.Text.
            lblAction = new Button();
            lblAction.Name = "lblAction";
            // The first text comes from SetScanAction, so it takes the same translation keys.
            SetScanAction(currentScanAction);
            lblAction.AutoSize = false;
            lblAction.Width = 100;
            lblAction.Height = 30;
            lblAction.Location = new System.Drawing.Point(446, 10);
            lblAction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblAction.Font = DEFAULT_FONT;
            lblAction.ForeColor = textColor;
            lblAction.Cursor = Cursors.Hand;
            #endregion

            #region lblFilePath
            lblFilePath = new Label();
            lblFilePath.Name = "lblFilePath";
            lblFilePath.Text = detection.FilePath;
            lblFilePath.AutoSize = false;
            lblFilePath.Width = 434;
            lblFilePath.Location = new System.Drawing.Point(10, 30);
            lblFilePath.Font = DEFAULT_FONT;
            lblFilePath.ForeColor = Color.DimGray;
            // Anchoring to the right lets the path label widen with the panel, and AutoEllipsis
            // cuts long paths with an ellipsis.
            lblFilePath.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lblFilePath.AutoEllipsis = true;
            #endregion

            this.Controls.Add(lblObjectName);
            this.Controls.Add(lblDetectionName);
            this.Controls.Add(lblAction);
            this.Controls.Add(lblFilePath);
        }

        internal Detection GetDetection()
        {
            return detectionItem;
        }

        /// <summary>
        /// Returns the label text, which is the unstripped detection.FilePath, not the cleaned path
        /// used for the name.
        /// </summary>
        internal string GetDetectionPath()
        {
            return lblFilePath.Text;
        }

        internal string GetFileMD5()
        {
            return detectionItem.MD5;
        }

        internal ScanAction GetScanAction()
        {
            return currentScanAction;
        }

        /// <summary>
        /// Updates both the stored action and the button caption. The caption is the translated key
        /// plus a down arrow, for example "Delete" becomes the translation of Delete followed by "
        /// ▼".
        /// </summary>
        internal void SetScanAction(ScanAction action)
        {
            currentScanAction = action;
            switch (action)
            {
                case ScanAction.Quarantine:
                    lblAction.Text = translator.Translate("Quarantine") + " ▼";
                    break;
                case ScanAction.Delete:
                    lblAction.Text = translator.Translate("Delete") + " ▼";
                    break;
                case ScanAction.ExcludeItem:
                    lblAction.Text = translator.Translate("Exclude") + " ▼";
                    break;
                case ScanAction.ReportAsFP:
                    lblAction.Text = translator.Translate("Report") + " ▼";
                    break;
            }
        }

        internal void SetActionEventHandler(EventHandler eventHandler)
        {
            lblAction.Click += eventHandler;
        }

        /// <summary>
        /// Attaches the same handler to all four children and to the panel itself. Because
        /// lblAction may also carry the action handler, one click on it fires both handlers, in the
        /// order they were attached.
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
