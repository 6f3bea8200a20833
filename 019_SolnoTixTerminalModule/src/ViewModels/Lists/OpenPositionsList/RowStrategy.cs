/*
 * Keeps an observable list of DataRow items matched to open positions by order id, with a
 * PositionDataSource behind each row. Sync compares each position's OrderId with the rows' RowId
 * values. Unmatched positions get a new row from CreateModel, and matched rows are refreshed in
 * place by UpdateModel. Each row's data holds the market, the position and the price looked up by
 * the position's MarketId.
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
	public class RowStrategy: RowStrategyBase
	{
		public RowStrategy(IPriceProvider priceProvider, IMarketsService marketsService, IOpenPositionListFactory dataSourceFactory)
			: base(priceProvider, marketsService, dataSourceFactory) {
		}

		public override void OnOpenPositionChanged(OpenPosition[] positions, ObservableCollectionEx<DataRow> items)
		{
			UpdateItems(positions, items);
		}

		void UpdateItems(IEnumerable<OpenPosition> data, ObservableCollectionEx<DataRow> items) {
			items.Sync(data, p => p.OrderId, p => p.RowId, CreateModel, UpdateModel);
		}

		private void UpdateModel(DataRow row, OpenPosition position) {
			// A row whose data source is not a PositionDataSource yields null here and keeps its
			// old data.
			var ds = row.DataSource as PositionDataSource;
			if (ds != null)
				ds.SetData(GetMarket(position.MarketId), position, GetPrice(position.MarketId));
		}

		private DataRow CreateModel(OpenPosition openPosition) {
			var dataRow = GetDataRow(openPosition.OrderId);
			var ds = GetPositionDataSource(dataRow);
			// The data source is attached to the row before SetData, so the row already refers to
			// it when it is filled.
			dataRow.DataSource = ds;
			ds.SetData(GetMarket(openPosition.MarketId), openPosition, GetPrice(openPosition.MarketId));
			return dataRow;
		}
	}
}
