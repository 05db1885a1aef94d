/*
 * Builds one display-only row for an item that could not be scanned, showing its name, an error
 * message in dark red, and its path. Row size and label positions match those of a DetectionPanel
 * row. The count argument only picks one of two pink backgrounds, so consecutive rows alternate.
 * The row has no handlers or getters.
 */
using Domain.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace UI.Components
{
	public class ScanFailedPanel : Panel
    {
        private const string FONT = "Lato";
        private const float FONT_SIZE = 8.25F;
        private static readonly Font REGULAR_FONT = new Font(FONT, FONT_SIZE);
        private static readonly Font BOLD_FONT = new Font(FONT, FONT_SIZE, FontStyle.Bold);

        private Label lblObjectName;
        private Label lblMessage;
        private Label lblFilePath;

        internal ScanFailedPanel(string objectName, string path, string message, int count)
        {
            Name = objectName;
            Size = new System.Drawing.Size(548, 50);
            // Even counts get the paler pink, for example 0 gives (255, 242, 242), and odd counts
            // get the deeper (255, 212, 212).
            BackColor = count % 2 == 0 ? Color.FromArgb(255, 242, 242) : Color.FromArgb(255, 212, 212);

            lblObjectName = new Label();
            lblObjectName.Name = "lblObjectName";
            lblObjectName.Text = objectName;
            lblObjectName.AutoSize = false;
            lblObjectName.Width = 224;
            lblObjectName.Location = new System.Drawing.Point(10, 5);
            // The two fonts are shared by all rows, since labels do not dispose assigned fonts.
            lblObjectName.Font = REGULAR_FONT;

            lblMessage = new Label();
            // The control names differ from the field names, so any lookup by Name must use
            // "LabelMessage" and "lblPath".
            lblMessage.Name = "LabelMessage";
            lblMessage.Text = message;
            lblMessage.AutoSize = false;
            lblMessage.Width = 204;
            lblMessage.Location = new System.Drawing.Point(238, 5);
            lblMessage.Font = BOLD_FONT;
            lblMessage.ForeColor = Color.DarkRed;

            lblFilePath = new Label();
            lblFilePath.Name = "lblPath";
            lblFilePath.Text = path;
            lblFilePath.Width = 434;
            lblFilePath.Location = new System.Drawing.Point(10, 30);
            lblFilePath.Font = REGULAR_FONT;
            lblFilePath.ForeColor = Color.DimGray;
            // Like in DetectionPanel, the path stretches with the panel's width and long paths end
            // in an ellipsis.
            lblFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblFilePath.AutoEllipsis = true;

            Controls.Add(lblObjectName);
            Controls.Add(lblMessage);
            Controls.Add(lblFilePath);
        }
    }
}
