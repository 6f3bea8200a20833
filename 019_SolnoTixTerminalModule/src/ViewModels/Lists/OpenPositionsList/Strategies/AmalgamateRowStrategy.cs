/*
 * Builds the amalgamated open-positions list, where positions in one market with the same knockout
 * level collapse into a single row keyed by market id. OnOpenPositionChanged groups the positions
 * and syncs the grid rows against the groups. A row carries a market data source when its group
 * holds several positions and an amalgamated position data source when it holds one, and
 * UpdateModel swaps between the two as the group size changes. Price updates are matched to rows
 * by RowId, which here is the market id.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies
{
    public class AmalgamateRowStrategy : RowStrategyBase
    {
        public AmalgamateRowStrategy(IPriceProvider priceProvider, IObjectFactory dataSourceFactory)
            : base(priceProvider, dataSourceFactory)
        {
        }

        public override bool CanExpandAll
        {
            get { return true; }
        }

        /// <summary>
        /// Every position's MarketId must be present in markets, because the group key is looked up
        /// there by index.
        /// </summary>
        public override void OnOpenPositionChanged(OpenPosition[] positions, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets)
        {
            var data =
                from p in positions
                group p by new {p.MarketId, p.KnockoutLevel}
                into g
                select new Grouping<ApiMarketInformationDTO, OpenPosition>(markets[g.Key.MarketId], g.ToList());

            UpdateItems(data.ToArray(), items);
        }

        /// <summary>
        /// Looks prices up by RowId instead of the base class's MarketId; rows here are created
        /// with the market id as their RowId, so the two agree.
        /// </summary>
        public override void OnPricesChanged(Dictionary<int, PriceDTO> prices, ObservableCollectionEx<IDataRow> items)
        {
            if (prices.Count == 0 || items.IsEmpty())
            {
                return;
            }

            foreach (var row in items)
            {
                PriceDTO priceDTO;
                if (prices.TryGetValue(row.RowId, out priceDTO))
                {
                    row.DataSource.UpdateRow(priceDTO);
                }
            }
        }

        private void UpdateItems(IEnumerable<IGrouping<ApiMarketInformationDTO, OpenPosition>> data, IObservableCollection<IDataRow> items)
        {
            items.Sync(
                data,
                p => p.Key.MarketId,
                p => p.RowId,
                CreateModel,
                UpdateModel);
        }

        /// <summary>
        /// Casts to the concrete MarketDataSource and PositionDataSource types to tell which kind
        /// of row this is. Example: a market row whose group drops from two positions to one is
        /// rebuilt as a position row, and a position row that gains a second position becomes a
        /// market row; otherwise the existing source just receives the new data.
        /// </summary>
        private void UpdateModel(IDataRow row, IGrouping<ApiMarketInformationDTO, OpenPosition> group)
        {
            var positions = group.ToArray();
            var marketDataSource = row.DataSource as MarketDataSource;

            if (marketDataSource != null)
            {
                if (positions.Length == 1)
                {
                    SetPositionRow(row, positions, group.Key);
                }
                else
                {
                    marketDataSource.SetData(group.Key, positions, GetPrice(row.RowId));
                }
            }

            var positionDataSource = row.DataSource as PositionDataSource;

            if (positionDataSource == null)
            {
                return;
            }

            if (positions.Length == 1)
            {
                positionDataSource.SetData(group.Key, positions[0], GetPrice(row.RowId));
            }
            else
            {
                SetMarketRow(row, positions, group.Key);
            }
        }

        private IDataRow CreateModel(IGrouping<ApiMarketInformationDTO, OpenPosition> group)
        {
            return CreateModel(group.ToArray(), group.Key.MarketId, group.Key);
        }

        /// <summary>
        /// The row id is the market id. Group by never yields an empty group, so positions has at
        /// least one entry and the single-position branch can read positions[0].
        /// </summary>
        private IDataRow CreateModel(OpenPosition[] positions, int marketId, ApiMarketInformationDTO market)
        {
            var row = GetDataRow(marketId);

            if (positions.Length > 1)
            {
                SetMarketRow(row, positions, market);
            }
            else
            {
                SetPositionRow(row, positions, market);
            }

            return row;
        }

        private void SetMarketRow(IDataRow row, OpenPosition[] positions, ApiMarketInformationDTO market)
        {
            var dataSource = GetMarketDataSource(row);

            dataSource.SetData(market, positions, GetPrice(row.RowId));
        }

        private void SetPositionRow(IDataRow row, OpenPosition[] positions, ApiMarketInformationDTO market)
        {
            // Requests the amalgamate variant from the factory by passing isAmalgamate as true.
            var dataSource = GetPositionDataSource(row, true);

            dataSource.SetData(market, positions[0], GetPrice(row.RowId));
        }

        /// <summary>
        /// Minimal IGrouping that keys a group by the market information object instead of the
        /// anonymous grouping key, and enumerates the list it was given.
        /// </summary>
        private class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
        {
            private readonly IEnumerable<TElement> _values;

            public TKey Key { get; }

            public Grouping(TKey key, IEnumerable<TElement> values)
            {
                Key = key;
                _values = values;
            }

            public IEnumerator<TElement> GetEnumerator()
            {
                return _values.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
