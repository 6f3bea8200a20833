/*
 * Base for strategies that turn open-position and price updates into grid rows. Subclasses
 * implement OnOpenPositionChanged and use the protected helpers, which forward to the factory for
 * rows and data sources and to the markets and price services for lookups. Price updates are
 * handled here by default: each row whose market id appears in an update pushes that price into
 * its own data source. CanExpandAll is false unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public abstract class RowStrategyBase : IRowStrategy
    {
        private readonly IOpenPositionListFactory _factory;
        private readonly IPriceProvider _priceProvider;
        private readonly IMarketsService _marketsService;

        /// <summary>
        /// Subclasses decide how the given positions are added, updated or removed in items.
        /// </summary>
        public abstract void OnOpenPositionChanged(OpenPosition[] positions, ObservableCollectionEx<DataRow> items);

        /// <summary>
        /// The factory is not checked here, so a null factory fails only when a row or data-source
        /// helper is first used.
        /// </summary>
        protected RowStrategyBase(IPriceProvider priceProvider, IMarketsService marketsService, IOpenPositionListFactory factory)
        {
            if (priceProvider == null)
            {
                throw new ArgumentNullException("priceProvider");
            }

            if (marketsService == null)
            {
                throw new ArgumentNullException("marketsService");
            }

            _priceProvider = priceProvider;
            _marketsService = marketsService;
            _factory = factory;
        }

        protected PositionDataSource GetPositionDataSource(DataRow row)
        {
            return _factory.CreatePositionDataSource(row);
        }

        protected MarketDataSource GetMarketDataSource(DataRow row)
        {
            return _factory.CreateMarketDataSource(row);
        }

        protected MasterTradeDataSource GetMasterTradeDataSource(DataRow row)
        {
            return _factory.CreateMasterTradeDataSource(row);
        }

        protected DataRow GetDataRow(int rowId)
        {
            return _factory.CreateDataRow(rowId);
        }

        protected ApiMarketInformationDTO GetMarket(int marketId)
        {
            return _marketsService.GetMarket(marketId);
        }

        protected PriceDTO GetPrice(int marketId)
        {
            return _priceProvider.GetPrice(marketId);
        }

        public virtual void OnPricesChanged(Dictionary<int, PriceDTO> prices, ObservableCollectionEx<DataRow> items)
        {
            // An empty price update or an empty grid returns at once, leaving rows unchanged.
            if (prices.Count == 0 || items.IsEmpty())
            {
                return;
            }
            
            foreach (var row in items)
            {
                PriceDTO price;
                // Example: an update with prices for markets 1 and 2 refreshes only rows with
                // MarketId 1 or 2, each such row gets its market's price even when several share
                // it, and all other rows keep their last values.
                if (prices.TryGetValue(row.MarketId, out price))
                {
                    row.DataSource.UpdateRow(price);
                }
            }
        }

        public virtual bool CanExpandAll
        {
            get
            {
                return false;
            }
        }
    }
}
