/*
 * Turns a chart alert message into a single display string.
 */
namespace SolnoTix.TerminalModule.Business.Notifications.Messages.Builders
{
    public interface IChartAlertMessageBuilder
    {
        string Build(ChartAlertMessage message);
    }
}
