/*
 * Adds to IDataSource a SetData method for a single position. Because T is contravariant, a source
 * typed for OpenPositionBase can stand in for a source of any derived position type.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    public interface IPositionDataSourceBase<in T> : IDataSource
        where T : OpenPositionBase
    {
        void SetData(ApiMarketInformationDTO market, T position, PriceDTO priceDto);
    }
}
