/*
 * Holds chart settings; here only the AutoSwichSelectionTool flag, which can be read and written.
 */
namespace SolnoTix.Charts.Interfaces
{
    public interface IChartSettings
    {
        bool AutoSwichSelectionTool { get; set; }
    }
}
