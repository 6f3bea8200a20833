/*
 * Works out a reference price and side for attached orders by netting the market's open positions
 * with the pending parent order. Whenever the parent's trigger price, side or amount changes, or
 * the attached models change, the entries go through an OrderProcessor. The weighted result is
 * then pushed onto both legs of every model.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IxneDor.Collections;
using SolnoTix;
using SolnoTix.Services.Portfolio;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
	public class AssociatedAttachedOrderStrategy : AttachedOrderStrategyBase
	{
		private readonly IPortfolioService _portfolioService;
		private readonly OrderProcessor _orderProcessor = new OrderProcessor();

		public AssociatedAttachedOrderStrategy(IPortfolioService portfolioService)
		{
			_portfolioService = portfolioService;
		}

		public override void SetDefaultTriggerPrice(IAttachedOrder order)
		{
			order.TriggerPrice = null;
			order.EstimatedPnl = null;
			order.Points = null;

			base.SetDefaultTriggerPrice(order);
		}

		protected override void UpdateValues()
		{
			var info = ComputeWeightedPrice();

			// When netting leaves nothing, OrderProcessor returns a zero-quantity result, so
			// points fall back to the parent's trigger price while estimated PnL receives that
			// result's zero price.
			SetParentTriggerPriceForPoints(info.Quantity == 0  ? Parent.TriggerPrice : info.Price);
			SetParentTriggerPriceForEstimatedPnl(info.Price);
			SetIsBuy(info.IsBuy);
		}

		protected override void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "TriggerPrice" || e.PropertyName == "IsBuy" || e.PropertyName == "Amount")
			{
				UpdateValues();
			}
		}

		private PositionInfo ComputeWeightedPrice()
		{
			var positions = _portfolioService.GetOpenPositionByMarketId(Parent.Market.MarketId).Select(e => new PositionInfo(e));

			if (Parent.Amount.HasValue)
			{
				if (Parent.TriggerPrice.HasValue)
				{
					// OrderId int.MaxValue sorts the pending order after every open position, so
					// netting treats it as the newest entry; it is only added when both amount and
					// trigger price are set.
					positions = positions.Concat(new PositionInfo(int.MaxValue, Parent.IsBuy, Parent.Amount.GetValueOrDefault(), Parent.TriggerPrice.GetValueOrDefault()));
				}
			}

			return _orderProcessor.Process(positions);
		}
	}
}
