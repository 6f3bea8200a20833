/*
 * Fills a row for a single open position, such as the child rows that MarketDataSource creates
 * under a market row. Its own child rows are the position's stop and limit orders, synced by order
 * id and refreshed through RefreshFields. The reverse command reverses only this position.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Enums;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
	public class PositionDataSource : PositionDataSourceBase<OpenPositionBase>, IPositionDataSource
	{
		private readonly IPropertyRegistry _propertyRegistry;

		public PositionDataSource(ILocalizationRegistry localizationRegistry,
			IDataFormatter dataFormatter, 
			ITradingService tradingService,
			ITerminalSettingsService settingsService,
			IDataRow row,
			IOrderCommands orderCommands,
			IInstrumentService instrumentService,
			IPortfolioService portfolioService,
			IPropertyRegistry propertyRegistry) 
			: base(localizationRegistry, dataFormatter, tradingService, settingsService, row, orderCommands, instrumentService, portfolioService)
		{
			_propertyRegistry = propertyRegistry;
			row.ReversePositionCommand = new DelegateCommandEx(OnReversePositionCommand, CanReversePositionCommand).WithKpi(KpiMetric.InvokeAspectCommand, CanInvokeAspectCommand);
		}

		/// <summary>
		/// Managed positions show their trading account and hide stops and limits; other positions
		/// keep them visible.
		/// </summary>
		public override void UpdateRow()
		{
			base.UpdateRow();
			Row.IsStopsAndLimitsVisible = true;
			if (!(Position is ManagedPosition position))
			{
				return;
			}
			Row.TradingAccountCode = position.TradingAccountCode;
			Row.TradingAccountName = position.TradingAccountName;
			Row.IsStopsAndLimitsVisible = false;
		}

		protected override IEnumerable<PositionAttachedOrderViewModel> GetAttachedOrders()
		{
			return Row.Items.Cast<PositionAttachedOrderViewModel>();
		}

		internal override void BuildItems()
		{
			// Stops come before limits, and both are matched to existing child rows by order id.
			var items = Position.StopOrders.Concat(Position.LimitOrders).ToArray();
			Row.Items.Sync(items, 
				p => p.OrderId, 
				p => ((PositionAttachedOrderViewModel)p).OrderId, 
				CreateAttachedOrder, 
				UpdateAttachedOrder);
		}

		/// <summary>
		/// Whether the row can expand follows the setting for showing a tree in open positions.
		/// </summary>
		protected override bool IsExpandable() => SettingsService.ShowTreeInOpenPositions;

		protected override void UpdateChildItems()
		{
			Row.Items.Cast<PositionAttachedOrderViewModel>().ForEach(e => e.RefreshFields());
		}

		/// <summary>
		/// Needs dealing permission, a non-knockout market and a normal market status.
		/// </summary>
		private bool CanReversePositionCommand()
		{
			if (!OrderCommands.CanDeal)
			{
				return false;
			}
			
			return !Market.IsKnockout && Row.IsMarketStatusNormal;
		}

		/// <summary>
		/// Does nothing when the row has no order id.
		/// </summary>
		private void OnReversePositionCommand()
        {
            if (Row.OrderId.HasValue)
			{
				TradingService.ReversePosition(Row.OrderId.Value);
			}
		}

		/// <summary>
		/// Same rule as the market row: true unless one-click trade mode and OCO trading are both
		/// enabled.
		/// </summary>
		private bool CanInvokeAspectCommand()
		{
			return !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode 
				|| !_propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled;
		}
	}
}
