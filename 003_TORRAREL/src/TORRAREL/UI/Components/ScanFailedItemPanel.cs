/*
 * Builds a 548x50 row for an item whose scan failed. It uses the detection row's layout without
 * the action button: the object name, the failure message in red at the detection-name position,
 * and the path in gray below. The caller passes a running count, and its parity picks the row
 * background so that consecutive rows alternate.
 */
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Constants.UI;

namespace TORRAREL.UI.Components
{
    public class ScanFailedItemPanel : System.Windows.Forms.Panel
    {
        private static System.Drawing.Font DEFAULT_FONT = new Font("Lato", 8.25f, FontStyle.Bold);
        private static System.Drawing.Font FALLBACK_FONT = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);

        private ITranslator translator
            = new Translator(RebrandManager.Paths.LanguageFilesDir);

        private System.Drawing.Color formColor = RebrandManager.Design.FormColor;
        private System.Drawing.Color textColor = RebrandManager.Design.TextColor;
        private System.Drawing.Color selectionColor = RebrandManager.Design.LightButtonColor;

        private Label lblObjectName;
        private Label lblDetectionName;
        private Label lblFilePath;

        /// <summary>
        /// The objectName becomes both the panel's Name and the first label's text without any path
        /// cleaning. An even count selects the form color and an odd count selects the light button
        /// color.
        /// </summary>
        internal ScanFailedItemPanel(string objectName, string path, string message, int count)
        {
            this.Name = objectName;
            this.Size = new System.Drawing.Size(548, 50);
            this.BackColor = (count % 2 == 0) ? formColor : selectionColor;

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
            // The message sits in the slot that the detection row uses for the detection name,
            // with the same width and position.
            lblDetectionName = new Label();
            lblDetectionName.Name = "LabelMessage";
            lblDetectionName.Text = message;
            lblDetectionName.AutoSize = false;
            lblDetectionName.Width = 204;
            lblDetectionName.Height = 14;
            lblDetectionName.Location = new System.Drawing.Point(238, 10);
            lblDetectionName.Font = DEFAULT_FONT;
            lblDetectionName.ForeColor = TORRARELColorPalette.RED;
            #endregion

            #region lblFilePath
            // Unlike the detection row, this label does not set AutoSize to false.
            lblFilePath = new Label();
            lblFilePath.Name = "lblPath";
            lblFilePath.Text = path;
            lblFilePath.Width = 434;
            lblFilePath.Location = new System.Drawing.Point(10, 30);
            lblFilePath.Font = DEFAULT_FONT;
            lblFilePath.ForeColor = Color.DimGray;
            // The path label is anchored right so it stretches with the panel, and long paths end
            // in an ellipsis.
            lblFilePath.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lblFilePath.AutoEllipsis = true;
            #endregion

            this.Controls.Add(lblObjectName);
            this.Controls.Add(lblDetectionName);
            this.Controls.Add(lblFilePath);
        }
    }
}
