/*
 * Builds one row of a scan result list for a single detection. The row shows the file name, the
 * detection name, a button naming the chosen action, and the path. It keeps the chosen action next
 * to the detection so callers can read both back. The starting action comes from the app setting,
 * except that detections not from the file system start as Delete. Callers attach click handlers
 * after construction through the two Set...EventHandler methods.
 */
using Domain.Configuration;
using Domain.Localization;
using Domain.Rebrands;
using SDK;
using System.Drawing;
using System.Windows.Forms;
using UI.Common;

namespace UI.Components
{
	public enum ScanAction
	{
		Quarantine,
		Delete,
		ExcludeItem,
		ReportAsFP
	}

	public class DetectionPanel : Panel
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the translator is ready when the
        /// constructor calls SetScanAction.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);
        private DETECTION detectionItem;
        private ScanAction currentScanAction;

        private Label lblObjectName;
        private Label lblDetectionName;
        private Button lblAction;
        private Label lblFilePath;

        private Color formColor = RebrandManager.Design.FormColor;
        private Color textColor = RebrandManager.Design.TextColor;
        private Color selectionColor = RebrandManager.Design.LightButtonColor;

        /// <summary>
        /// Static, so one font instance is shared by every row rather than one per panel.
        /// </summary>
        private static Font DEFAULT_FONT = new Font("Lato", 8.25f, FontStyle.Bold);

        internal DetectionPanel(DETECTION detection)
        {
            detectionItem = detection;
            // There is no range check; a value outside 0–3 matches no case in SetScanAction, so
            // the button text stays unset.
            currentScanAction = (ScanAction)AppConfig.Settings.ScanAction;

            Name = detection.File.Name;
            Size = new System.Drawing.Size(548, 50);
            // Rows alternate by Id parity, for example Id 4 uses formColor and Id 7 uses
            // selectionColor.
            BackColor = detection.Id % 2 == 0 ? formColor : selectionColor;

            lblObjectName = new Label();
            lblObjectName.Name = "lblObjectName";
            lblObjectName.Text = detection.File.Name;
            lblObjectName.AutoSize = false;
            lblObjectName.Width = 224;
            lblObjectName.Location = new System.Drawing.Point(10, 5);
            lblObjectName.Font = DEFAULT_FONT;
            lblObjectName.ForeColor = textColor;

            lblDetectionName = new Label();
            lblDetectionName.Name = "lblDetectionName";
            lblDetectionName.Text = detection.Detection;
            lblDetectionName.AutoSize = false;
            lblDetectionName.Width = 204;
            lblDetectionName.Location = new System.Drawing.Point(238, 5);
            lblDetectionName.Font = DEFAULT_FONT;
            lblDetectionName.ForeColor = UIConstants.TORRARELColorPalette.RED;

            // Detection names are red by default and orange for DANGER files.
            if (detection.Type == FILE_TYPE.DANGER)
            {
                lblDetectionName.ForeColor = UIConstants.TORRARELColorPalette.ORANGE;
            }

            // Overrides the setting read above, so detections from other sources always start as
            // Delete.
            if (detectionItem.DetectionType != DETECTION_SOURCE.FILE_SYSTEM)
            {
                currentScanAction = ScanAction.Delete;
            }

            // Must exist before SetScanAction runs below, because that method writes its Text.
            lblAction = new Button();
            lblAction.Name = "lblAction";
            // The first text, with its trailing arrow marking the button as opening a choice,
            // comes from SetScanAction, so the same action shows the same text.
            SetScanAction(currentScanAction);
            lblAction.AutoSize = false;
            lblAction.Width = 100;
            lblAction.Height = 30;
            lblAction.Location = new System.Drawing.Point(446, 10);
            lblAction.TextAlign = ContentAlignment.MiddleCenter;
            lblAction.Font = DEFAULT_FONT;
            lblAction.ForeColor = textColor;
            lblAction.Cursor = Cursors.Hand;

            lblFilePath = new Label();
            lblFilePath.Name = "lblFilePath";
            lblFilePath.Text = detection.File.Path;
            lblFilePath.AutoSize = false;
            lblFilePath.Width = 434;
            lblFilePath.Location = new System.Drawing.Point(10, 30);
            lblFilePath.Font = DEFAULT_FONT;
            lblFilePath.ForeColor = Color.DimGray;
            // The right anchor widens the path label with the panel, and AutoEllipsis cuts long
            // paths with "..." instead of wrapping.
            lblFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblFilePath.AutoEllipsis = true;

            Controls.Add(lblObjectName);
            Controls.Add(lblDetectionName);
            Controls.Add(lblAction);
            Controls.Add(lblFilePath);
        }

        internal DETECTION GetDetection()
        {
            return detectionItem;
        }

        internal string GetDetectionPath()
        {
            // Returns the label text, which the constructor set to detection.File.Path.
            return lblFilePath.Text;
        }

        internal string GetFileMD5()
        {
            return detectionItem.File.MD5;
        }

        internal ScanAction GetScanAction()
        {
            return currentScanAction;
        }

        internal void SetScanAction(ScanAction action)
        {
            // The field and the button text are changed together here, so GetScanAction always
            // matches what the button shows after this call.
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

        internal void SetActionEventHandler(System.EventHandler eventHandler)
        {
            // Adds to the existing Click handlers rather than replacing them, so calling this
            // twice makes the handler run twice per click.
            lblAction.Click += eventHandler;
        }

        internal void SetSelectionEventHandler(System.EventHandler eventHandler)
        {
            lblObjectName.Click += eventHandler;
            lblDetectionName.Click += eventHandler;
            // The action button also gets the selection handler, so one click on it fires both the
            // action and selection handlers. The panel's own Click covers clicks between the
            // labels.
            lblAction.Click += eventHandler;
            lblFilePath.Click += eventHandler;
            this.Click += eventHandler;
        }
    }
}
