/*
 * Default one-row-per-position strategy: rows are synced by order id against the open positions,
 * and each is backed by a non-amalgamated position data source that receives the position, its
 * market information and the market's current price. Expand-all and price handling come unchanged
 * from RowStrategyBase.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies
{
    public class RowStrategy : RowStrategyBase
    {
        public RowStrategy(IPriceProvider priceProvider, IObjectFactory dataSourceFactory) : base(priceProvider, dataSourceFactory)
        {
        }

        public override void OnOpenPositionChanged(OpenPosition[] positions, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            UpdateItems(positions, items, markets);
        }

        private void UpdateItems(IEnumerable<OpenPosition> openPositions, IObservableCollection<IDataRow> rows, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            // Sync pairs each position's OrderId with a row's RowId, creating rows for new ids and
            // updating matched ones; markets must hold every MarketId.
            rows.Sync(
                openPositions,
                p => p.OrderId,
                r => r.RowId,
                p => CreateModel(p, markets[p.MarketId]),
                (r, p) => UpdateModel(r, p, markets[p.MarketId]));
        }

        private void UpdateModel(IDataRow row, OpenPosition position, ApiMarketInformationDTO market)
        {
            // Only rows whose source implements IPositionDataSource get the new data.
            var dataSource = row.DataSource as IPositionDataSource;
            dataSource?.SetData(market, position, GetPrice(position.MarketId));

        }

        private IDataRow CreateModel(OpenPosition position, ApiMarketInformationDTO market)
        {
            var row = GetDataRow(position.OrderId);

            var positionDataSource = GetPositionDataSource(row);

            positionDataSource.SetData(market, position, GetPrice(position.MarketId));

            return row;
        }
    }
}
