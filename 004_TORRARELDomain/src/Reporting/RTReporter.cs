/*
 * Empty class whose only constructor takes no arguments and does nothing.
 */
namespace TORRAREL.Domain.Reporting;

public class RTReporter
{
    public RTReporter()
    {
        
    }
}
