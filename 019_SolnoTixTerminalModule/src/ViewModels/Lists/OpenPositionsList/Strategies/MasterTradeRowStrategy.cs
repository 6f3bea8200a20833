/*
 * Shows one row per open position, keyed by order id and backed by a master trade data source
 * created through the factory; its rows can be expanded all at once. On each position change the
 * grid rows are synced against the positions, building new rows or refreshing existing ones with
 * market information and the current price.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies
{
    public class MasterTradeRowStrategy : RowStrategyBase
    {
        public MasterTradeRowStrategy(IPriceProvider priceProvider, IObjectFactory dataSourceFactory)
            : base(priceProvider, dataSourceFactory)
        {
        }

        public override bool CanExpandAll
        {
            get { return true; }
        }

        public override void OnOpenPositionChanged(OpenPosition[] positions, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            UpdateItems(positions, items, markets);
        }

        private void UpdateItems(IEnumerable<OpenPosition> data, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            // markets must contain each position's MarketId, because it is looked up by index for
            // both new and existing rows.
            items.Sync(
                data,
                p => p.OrderId,
                r => r.RowId,
                p => CreateModel(p, markets[p.MarketId]),
                (r, p) => UpdateModel(r, p, markets[p.MarketId]));
        }

        private void UpdateModel(IDataRow row, OpenPosition position, ApiMarketInformationDTO market)
        {
            // A row whose data source is not a master trade source is skipped rather than rebuilt.
            var dataSource = row.DataSource as IMasterTradeDataSource;
            dataSource?.SetData(market, position, GetPrice(position.MarketId));

        }

        private IDataRow CreateModel(OpenPosition position, ApiMarketInformationDTO market)
        {
            var row = GetDataRow(position.OrderId);

            var positionDataSource = GetMasterTradeDataSource(row);

            positionDataSource.SetData(market, position, GetPrice(position.MarketId));

            return row;
        }
    }
}
