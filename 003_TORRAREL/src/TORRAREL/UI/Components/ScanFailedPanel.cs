/*
 * Builds one fixed-size row for an item the scan could not process, showing its name, the failure
 * message in palette red and its path. It uses the same column layout and striping as the
 * detection rows but has no action button. All content comes in through the constructor, and the
 * panel offers no members to read or change it afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.SDK;
using TORRAREL.Shared.Constants.UI;

namespace TORRAREL.UI.Components
{
    public class ScanFailedPanel : Panel
    {
        private Label lblObjectName;
        private Label lblDetectionName;
        private Label lblFilePath;

        #region Properties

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

        /// <summary>
        /// count picks the background: even values get formColor and odd ones selectionColor, so
        /// passing the row index stripes the list, with count 3 giving selectionColor.
        /// </summary>
        internal ScanFailedPanel(string objectName, string path, string message, int count)
        {
            // The panel is named after the object, just as detection rows take the file name.
            this.Name = objectName;
            this.Size = new Size(548, 50);
            this.BackColor = count % 2 == 0 ? formColor : selectionColor;

            lblObjectName = new Label();
            lblObjectName.Name = "lblObjectName";
            lblObjectName.Text = objectName;
            lblObjectName.AutoSize = false;
            lblObjectName.Width = 224;
            lblObjectName.Location = new Point(10, 5);
            lblObjectName.Font = DEFAULT_FONT;
            lblObjectName.ForeColor = textColor;

            lblDetectionName = new Label();
            // This label holds the failure message rather than a detection name.
            lblDetectionName.Name = "LabelMessage";
            lblDetectionName.Text = message;
            lblDetectionName.AutoSize = false;
            lblDetectionName.Width = 204;
            lblDetectionName.Location = new Point(238, 5);
            lblDetectionName.Font = DEFAULT_FONT;
            lblDetectionName.ForeColor = TORRARELColorPalette.RED;

            lblFilePath = new Label();
            lblFilePath.Name = "lblPath";
            lblFilePath.Text = path;
            lblFilePath.Width = 434;
            lblFilePath.Location = new Point(10, 30);
            lblFilePath.Font = DEFAULT_FONT;
            lblFilePath.ForeColor = Color.DimGray;
            // The right anchor lets the path widen with the panel, and AutoEllipsis cuts long
            // paths short.
            lblFilePath.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            lblFilePath.AutoEllipsis = true;

            this.Controls.Add(lblObjectName);
            this.Controls.Add(lblDetectionName);
            this.Controls.Add(lblFilePath);
        }
    }
}
