/*
 * Shared base for the open-positions row strategies. It wraps the object factory and price
 * provider behind small helpers, so subclasses can build rows and data sources and fetch prices.
 * Each subclass supplies its own reaction to position changes, while the base provides default
 * price-update and expand-all behaviour.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Extensions;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies
{
    public abstract class RowStrategyBase : IRowStrategy
    {
        private readonly IObjectFactory _factory;
        private readonly IPriceProvider _priceProvider;

        protected RowStrategyBase(IPriceProvider priceProvider, IObjectFactory factory)
        {
            _priceProvider = priceProvider;
            _factory = factory;
        }

        /// <summary>
        /// isAmalgamate defaults to false; among these strategies, only AmalgamateRowStrategy
        /// passes true.
        /// </summary>
        protected IPositionDataSource GetPositionDataSource(IDataRow row, bool isAmalgamate = false)
        {
            return _factory.CreatePositionDataSource(row, isAmalgamate);
        }

        protected IMarketDataSource GetMarketDataSource(IDataRow row)
        {
            return _factory.CreateMarketDataSource(row);
        }

        protected IMasterTradeDataSource GetMasterTradeDataSource(IDataRow row)
        {
            return _factory.CreateMasterTradeDataSource(row);
        }

        protected IDataRow GetDataRow(int rowId)
        {
            return _factory.CreateDataRow(rowId);
        }


        protected PriceDTO GetPrice(int marketId)
        {
            return _priceProvider.GetPrice(marketId);
        }

        public abstract void OnOpenPositionChanged(OpenPosition[] positions,
            IObservableCollection<IDataRow> items,
            IReadOnlyDictionary<int, ApiMarketInformationDTO> markets);

        /// <summary>
        /// Does nothing when either collection is empty. Otherwise each row looks up its own
        /// MarketId, so several rows in the same market all receive the same price, and rows with
        /// no matching entry keep their current values.
        /// </summary>
        public virtual void OnPricesChanged(Dictionary<int, PriceDTO> prices, ObservableCollectionEx<IDataRow> items)
        {
            if (prices.Count == 0 || items.IsEmpty())
            {
                return;
            }

            foreach (var row in items)
            {
                PriceDTO priceDTO;
                if (prices.TryGetValue(row.MarketId, out priceDTO))
                {
                    row.DataSource.UpdateRow(priceDTO);
                }
            }
        }

        /// <summary>
        /// False by default; the amalgamate and master trade strategies override it to return true.
        /// </summary>
        public virtual bool CanExpandAll
        {
            get { return false; }
        }
    }
}
