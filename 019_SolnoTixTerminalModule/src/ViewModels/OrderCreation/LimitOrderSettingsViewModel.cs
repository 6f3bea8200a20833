/*
 * Limit-order variant of the attached order settings. It turns trailing off and computes distance
 * and trigger price as mirror images for buy and sell. Its defaults come from the market's minimum
 * distance and the trigger bounds.
 */
using System.Windows;
using IxneDor;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
	public class LimitOrderSettingsViewModel : AttachedOrderSettingsViewModel
	{
		private const string LimitKey = "StopAndLimit_Limit";

		public override bool IsTrailingVisible
		{
			get { return false; }
		}

		public override Visibility IsGuaranteedVisibility
		{
			get
			{
				// When guaranteed is visible the element is Hidden, which keeps its layout space
				// without drawing it; otherwise it is Collapsed.
				return IsGuaranteedVisible ? Visibility.Hidden : Visibility.Collapsed;
			}
		}

		public override Visibility TrailingDistanceVisibility
		{
			get
			{
				// Reads the base IsTrailingVisible, not this class's override, which always
				// returns false.
				return base.IsTrailingVisible ? Visibility.Hidden : Visibility.Collapsed;
			}
		}

		public override string Name
		{
			get
			{
				return GetString(LimitKey, false);
			}
		}

		protected override decimal EffectiveMinDistance
		{
			get
			{
				// A null minimum distance counts as zero.
				return MinDistance ?? 0;
			}
		}

		protected override bool IsStop
		{
			get { return false; }
		}

		public override bool IsBuy
		{
			get { return base.IsBuy; }
			set
			{
				// A buy shows the maximum price field, and a sell shows the minimum price field.
				base.IsBuy = value;
				IsMaxPriceVisible = value;
				IsMinPriceVisible = !value;
			}
		}

		public LimitOrderSettingsViewModel(ApiMarketInformationDTO market,
		                                   IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry,
		                                   ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
		                                   PriceDTO quote, decimal? parentTriggerPrice,
		                                   bool isEntryOrder,
		                                   ISessionManager sessionManager, ITradingCalculationsService calculationsService)
			: base(market, dataFormatter, localizationRegistry, propertyRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, sessionManager, calculationsService)
		{
		}

		protected override decimal GetDistanceAway()
		{
			// Nulls count as zero. Example: for a buy with price 1.2050 and trigger 1.2000 the
			// distance is 0.0050. For a sell with trigger 1.2100 and price 1.2050 the distance is
			// also 0.0050.
			if (IsBuy)
				return (PriceForDistanceAway ?? 0) - (TriggerPrice ?? 0);
			else // sell
				return (TriggerPrice ?? 0) - (PriceForDistanceAway ?? 0);
		}

		protected override decimal GetTriggerPrice()
		{
			// The inverse of GetDistanceAway. Example: for a buy, 1.2050 minus 0.0050 gives a
			// trigger of 1.2000. For a sell, 1.2050 plus 0.0050 gives 1.2100.
			if (IsBuy)
				return (PriceForDistanceAway ?? 0) - (DistanceAway ?? 0);
			else // sell 
				return (PriceForDistanceAway ?? 0) + (DistanceAway ?? 0);
		}

		protected override void SetDefaultValues()
		{
			// A null or zero distance is replaced by the market's minimum distance, or 0 when the
			// market has none.
			if (DistanceAway == null || DistanceAway == 0) DistanceAway = Market.MinDistance ?? 0;
			// A buy starts at the highest allowed trigger price and a sell at the lowest.
			TriggerPrice = IsBuy ? MaxTriggerPrice : MinTriggerPrice;
		}
	}
}
