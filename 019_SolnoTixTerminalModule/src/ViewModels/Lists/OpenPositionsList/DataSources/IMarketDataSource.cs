/*
 * Contract for a data source that is fed one market together with an array of open positions and a
 * price snapshot.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    public interface IMarketDataSource
    {
        void SetData(ApiMarketInformationDTO market, OpenPosition[] positions, PriceDTO priceDto);
    }
}
