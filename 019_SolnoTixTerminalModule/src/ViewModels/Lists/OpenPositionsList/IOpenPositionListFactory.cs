/*
 * Factory contract for an open-position list: creates rows by id, a row strategy chosen by two
 * flags, and three data sources built from a row.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{

    public interface IOpenPositionListFactory
    {
        DataRow CreateDataRow(int rowId);
        IRowStrategy CreateRowStrategy(bool isTradingAdvisorAccount, bool isAmalgamate);
        /// <summary>
        /// Each source needs an existing DataRow, such as one from CreateDataRow.
        /// </summary>
        DataSources.PositionDataSource CreatePositionDataSource(DataRow row);
        DataSources.MarketDataSource CreateMarketDataSource(DataRow row);
        DataSources.MasterTradeDataSource CreateMasterTradeDataSource(DataRow row);
    }
}
