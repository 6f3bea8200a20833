/*
 * Lists managed positions as individual rows, one per order, drawn from every open position. Rows
 * are synced by order id, and each row's market and price are looked up from the managed
 * position's own market id.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
using IxneDor.Collections;
using IPriceProvider = SolnoTix.Services.Interfaces.IPriceProvider;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Quotes;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using System.Collections.Generic;
using System.Linq;

    public class ManagedTradeRowStrategy : RowStrategyBase
    {
        public ManagedTradeRowStrategy(IPriceProvider priceProvider, IMarketsService marketsService,
            IOpenPositionListFactory dataSourceFactory) 
            : base(priceProvider, marketsService, dataSourceFactory)
        {
        }

        public override void OnOpenPositionChanged(OpenPosition[] positions, ObservableCollectionEx<DataRow> items)
        {
            // Open positions with no managed positions contribute no rows.
            UpdateItems(positions.SelectMany(p => p.ManagedPositions), items);
        }

        private void UpdateItems(IEnumerable<ManagedPosition> data, ObservableCollectionEx<DataRow> items)
        {
            // Keying on OrderId gives each managed position its own row, even when several share a
            // market.
            items.Sync(data, p => p.OrderId, p => p.RowId, CreateModel, UpdateModel); 
        }

        private void UpdateModel(DataRow row, ManagedPosition managedPosition)
        {
            // Rows whose data source is not a position source are left unchanged.
            var dataSource = row.DataSource as PositionDataSource;

            if (dataSource != null)
            {
                // The row id is an order id, so the market id comes from the managed position
                // instead.
                dataSource.SetData(GetMarket(managedPosition.MarketId), managedPosition, GetPrice(managedPosition.MarketId)); 
            }
        }

        private DataRow CreateModel(ManagedPosition managedPosition)
        {
            var row = GetDataRow(managedPosition.OrderId);
            var dataSource = GetPositionDataSource(row);

            row.DataSource = dataSource;
            dataSource.SetData(GetMarket(managedPosition.MarketId), managedPosition, GetPrice(managedPosition.MarketId));

            return row;
        }
    }
}
