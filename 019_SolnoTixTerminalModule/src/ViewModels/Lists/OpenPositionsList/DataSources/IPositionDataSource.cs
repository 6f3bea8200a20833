using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    /// <summary>
    /// Fills a row that stands for one position (of any position type).
    /// </summary>
    public interface IPositionDataSource : IPositionDataSourceBase<OpenPositionBase>
    {
    }
}
