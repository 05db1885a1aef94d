/*
 * Tab control that drops window message 4904 instead of passing it to the base handler, while
 * every other message goes through unchanged.
 */
using System;
using System.Windows.Forms;

namespace TORRAREL.UI.Components
{
    public class TabContainer : TabControl
    {
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg != 4904)
                {
                    base.WndProc(ref m);
                }
            }
            catch (ArgumentException ex)
            {
                throw ex;
            }
        }
    }
}
