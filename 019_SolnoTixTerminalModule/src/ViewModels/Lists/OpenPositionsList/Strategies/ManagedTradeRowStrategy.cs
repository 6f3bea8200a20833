/*
 * Shows one row per managed position, flattening the ManagedPositions of every open position into
 * a single list and syncing grid rows against it by order id. New rows get a plain position data
 * source, and existing rows are refreshed with the latest market information and the price for the
 * managed position's market.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies
{
    public class ManagedTradeRowStrategy : RowStrategyBase
    {
        public ManagedTradeRowStrategy(IPriceProvider priceProvider, IObjectFactory dataSourceFactory) : base(priceProvider, dataSourceFactory)
        {
        }

        public override void OnOpenPositionChanged(OpenPosition[] positions, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            var managedPositions = positions.SelectMany(p => p.ManagedPositions);

            UpdateItems(managedPositions, items, markets);
        }

        private void UpdateItems(IEnumerable<ManagedPosition> managedPositions, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            // Rows are matched by OrderId against RowId, so each managed position needs a distinct
            // order id, and markets must hold every MarketId used.
            items.Sync(
                managedPositions,
                p => p.OrderId,
                r => r.RowId,
                p => CreateModel(p, markets[p.MarketId]),
                (r, p) => UpdateModel(r, p, markets[p.MarketId]));
        }

        private void UpdateModel(IDataRow row, ManagedPosition managedPosition, ApiMarketInformationDTO market)
        {
            // Rows whose data source is not an IPositionDataSource are left untouched.
            var dataSource = row.DataSource as IPositionDataSource;
            dataSource?.SetData(market, managedPosition, GetPrice(managedPosition.MarketId));

        }

        private IDataRow CreateModel(ManagedPosition managedPosition, ApiMarketInformationDTO market)
        {
            var row = GetDataRow(managedPosition.OrderId);

            var dataSource = GetPositionDataSource(row);

            dataSource.SetData(market, managedPosition, GetPrice(managedPosition.MarketId));

            return row;
        }
    }
}
