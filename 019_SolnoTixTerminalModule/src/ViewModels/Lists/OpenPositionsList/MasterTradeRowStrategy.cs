/*
 * Keeps an observable list of DataRow items in step with the open positions, one row per order,
 * each backed by a MasterTradeDataSource. On each change the whole position array goes to Sync,
 * which pairs each position's OrderId with a row's RowId. Unpaired positions get a new row from
 * CreateModel, and paired rows are refreshed by UpdateModel. Both fill the data source with the
 * position's market, the position itself and its current price.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Extensions;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.Markets;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
	public class MasterTradeRowStrategy : RowStrategyBase
	{
		public MasterTradeRowStrategy(IPriceProvider priceProvider, IMarketsService marketsService, IOpenPositionListFactory dataSourceFactory)
			: base(priceProvider, marketsService, dataSourceFactory) {
		}

		/// <summary>
		/// Returns true unconditionally, so this strategy always reports that all rows may be
		/// expanded.
		/// </summary>
		public override bool CanExpandAll {
			get { return true; }
		}

		public override void OnOpenPositionChanged(OpenPosition[] positions, ObservableCollectionEx<DataRow> items)
		{
			UpdateItems(positions, items);
		}

		void UpdateItems(IEnumerable<OpenPosition> data, ObservableCollectionEx<DataRow> items) {
			items.Sync(data, p => p.OrderId, p => p.RowId, CreateModel, UpdateModel);
		}


		private void UpdateModel(DataRow row, OpenPosition openPosition) {
			// The as cast gives null when the row's data source is unset or of another type, and
			// the update is then skipped without error.
			var dataSource = row.DataSource as MasterTradeDataSource;
			if (dataSource != null)
				dataSource.SetData(GetMarket(openPosition.MarketId), openPosition, GetPrice(openPosition.MarketId));
		}

		private DataRow CreateModel(OpenPosition openPosition) {
			var row = GetDataRow(openPosition.OrderId);
			var ds = GetMasterTradeDataSource(row);
			row.DataSource = ds;
			ds.SetData(GetMarket(openPosition.MarketId), openPosition, GetPrice(openPosition.MarketId));
			return row;
		}
	}
}
