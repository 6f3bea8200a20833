using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    /// <summary>
    /// The data source of a master trade row: an open position whose managed (follower) positions
    /// are its child rows.
    /// </summary>
    public interface IMasterTradeDataSource : IPositionDataSourceBase<OpenPosition>
    {
    }
}
