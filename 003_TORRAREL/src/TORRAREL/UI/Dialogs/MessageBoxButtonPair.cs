/*
 * Lists six button combinations for a message box, numbered 0 (OK) through 5 in declaration order.
 */
using System.Windows.Forms;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;

namespace TORRAREL.UI.Dialogs
{
    public enum MessageBoxButtonPair
    {
        OK = 0,
        OKCancel,
        ApplyNo,
        YesNo,
        DownloadCancel,
        ReviewNo
    }
}
