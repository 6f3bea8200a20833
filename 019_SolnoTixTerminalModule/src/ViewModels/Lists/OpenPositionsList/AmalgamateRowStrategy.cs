/*
 * Keeps the open-positions list at one row per market by grouping positions on their market id and
 * syncing those groups into the row collection. A market with one position gets a position data
 * source, and a market with several gets a market data source. The row switches kind when its
 * position count moves across one. Price updates are matched to rows by row id, which for these
 * rows is the market id.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
using IxneDor.Collections;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using System.Collections.Generic;
using System.Linq;

    public class AmalgamateRowStrategy : RowStrategyBase
    {
        public AmalgamateRowStrategy(IPriceProvider priceProvider, IMarketsService marketsService, IOpenPositionListFactory dataSourceFactory)
            : base(priceProvider, marketsService, dataSourceFactory)
        {
        }

        public override bool CanExpandAll
        {
            get { return true; }
        }

        /// <summary>
        /// GroupBy never yields empty groups. For example, three positions on market 7 and one on
        /// market 9 give two groups: 7 with three positions and 9 with one.
        /// </summary>
        public override void OnOpenPositionChanged(OpenPosition[] positions, ObservableCollectionEx<DataRow> items)
        {
            var data = positions.GroupBy(e => e.MarketId).ToArray();

            UpdateItems(data, items);
        }

        public override void OnPricesChanged(Dictionary<int, PriceDTO> prices, ObservableCollectionEx<DataRow> items)
        {
            // With no prices or no rows there is nothing to match, so the loop is skipped.
            if (prices.Count == 0 || items.IsEmpty())
            {
                return;
            }

            foreach (DataRow item in items)
            {
                PriceDTO price;

                // Because Sync keys these rows by market id, RowId doubles as the market key of
                // the price dictionary. Rows whose market has no entry keep their previous values.
                if (prices.TryGetValue(item.RowId, out price))
                {
                    item.DataSource.UpdateRow(price);
                }
            }
        }

        private void UpdateItems(IEnumerable<IGrouping<int, OpenPosition>> data, ObservableCollectionEx<DataRow> items)
        {
            // Groups are matched to rows by comparing the group key (market id) with RowId.
            // Unmatched groups go to CreateModel and matched ones to UpdateModel.
            items.Sync(data, p => p.Key, p => p.RowId, CreateModel, UpdateModel);
        }

        /// <summary>
        /// Re-applies a group to an existing row and swaps the data source kind when the group size
        /// no longer fits the current one.
        /// </summary>
        private void UpdateModel(DataRow row, IGrouping<int, OpenPosition> group)
        {
            var data = group.ToArray();

            var amalgamateForexDataSource = row.DataSource as MarketDataSource;

            if (amalgamateForexDataSource != null)
            {
                // A market row whose group has dropped to a single position is turned into a
                // position row.
                if (data.Length == 1)
                {
                    SetPositionRow(row, data);
                }
                else
                {
                    amalgamateForexDataSource.SetData(GetMarket(row.RowId), data, GetPrice(row.RowId));
                }
            }

            var dataSource = row.DataSource as PositionDataSource;
            
            if (dataSource != null)
            {
                if (data.Length == 1)
                {
                    dataSource.SetData(GetMarket(row.RowId), data[0], GetPrice(row.RowId));
                }
                else
                {
                    // A position row whose market now holds several positions is turned into a
                    // market row.
                    SetMarketRow(row, data);
                }
            }
        }

        private DataRow CreateModel(IGrouping<int, OpenPosition> group)
        {
            return CreateModel(group.ToArray(), group.Key);
        }

        private DataRow CreateModel(OpenPosition[] positions, int marketId)
        {
            var row = GetDataRow(marketId);

            // Using the example above, market 7 (three positions) becomes a market row and market
            // 9 (one position) becomes a position row.
            if (positions.Length > 1)
            {
                SetMarketRow(row, positions);
            }
            else
            {
                SetPositionRow(row, positions);
            }

            return row;
        }

        private void SetMarketRow(DataRow row, OpenPosition[] positions)
        {
            var dataSource = GetMarketDataSource(row);
            
            row.DataSource = dataSource;
            dataSource.SetData(GetMarket(row.RowId), positions, GetPrice(row.RowId));
        }

        private void SetPositionRow(DataRow row, OpenPosition[] positions)
        {
            var dataSource = GetPositionDataSource(row);

            row.DataSource = dataSource;
            // Only the first element is read; within this class this method is only reached with
            // single-position arrays.
            dataSource.SetData(GetMarket(row.RowId), positions[0], GetPrice(row.RowId));
        }
    }
}
