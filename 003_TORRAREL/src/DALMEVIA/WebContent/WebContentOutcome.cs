/*
 * Four-value enum naming how web content ended: closed, failed to load, timed out or unavailable.
 */
using System.Windows.Forms;

namespace DALMEVIA.WebContent
{
    public enum WebContentOutcome
    {
        Closed,
        LoadFailed,
        Timeout,
        Unavailable
    }
}
