/*
 * Three-value enum naming what to do with a navigation: allow it, open it externally, or block it.
 */
using System.Windows.Forms;

namespace DALMEVIA.WebContent
{
    public enum NavigationDecision
    {
        Allow,
        OpenExternal,
        Block
    }
}
