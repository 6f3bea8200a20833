/*
 * Factory for the open positions list. It builds rows by id, picks a row strategy depending on
 * whether positions are amalgamated, and creates the position, market and master trade data
 * sources bound to a given row.
 */
using System.Diagnostics.CodeAnalysis;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public interface IObjectFactory
    {
        /// <summary>
        /// Builds a stop order and a limit order from one if-done DTO and its market, returning
        /// both through out parameters. The attributes silence the out-parameter rule for parameter
        /// indexes 2 and 3, which are stopOrder and limitOrder.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        void CreateAssociatedOrders(ApiIfDoneDTO dto, ApiMarketInformationDTO market, out PositionAttachedOrderViewModel stopOrder, out PositionAttachedOrderViewModel limitOrder);

        IDataRow CreateDataRow(int rowId);

        IRowStrategy CreateRowStrategy(bool isAmalgamate);

        IPositionDataSource CreatePositionDataSource(IDataRow row, bool isAmalgamate = false);

        IMarketDataSource CreateMarketDataSource(IDataRow row);

        IMasterTradeDataSource CreateMasterTradeDataSource(IDataRow row);
    }
}
