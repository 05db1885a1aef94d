/*
 * A TabControl that drops window messages with id 0x1328 before base handling. It logs and
 * swallows any ArgumentException the base handler throws for other messages.
 */
using Common.Logging;
using System;
using System.Windows.Forms;

namespace UI.Components
{
    public class TabContainer : TabControl
    {
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg != 0x1328)
                {
                    base.WndProc(ref m);
                }
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "An argument exception occured while drawing tab control");
            }
        }
    }
}
