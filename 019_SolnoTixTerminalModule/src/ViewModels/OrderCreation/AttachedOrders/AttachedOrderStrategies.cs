/*
 * These strategies keep attached stop and limit orders in step with their parent order. The base
 * class subscribes to the parent's PropertyChanged and to the attached models' CollectionChanged.
 * Each subclass's UpdateValues copies the parent's reference price and side onto both legs of
 * every model; the knockout strategy also copies the level and close price.
 * OnParentPropertyChanged updates only what a single property change touches, and
 * SetDefaultTriggerPrice fills a leg's trigger price before raising its prices-changed
 * notification.
 */
using System.ComponentModel;
using System.Collections.Specialized;
using SolnoTix;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
	public abstract class AttachedOrderStrategyBase : IAttachedOrderStrategy
	{
		protected IAttachedOrdersViewModel AttachedOrder;
		protected IOrderViewModelBase Parent { get; private set; }

		public virtual void SetDefaultTriggerPrice(IAttachedOrder order)
		{
			order.RaisePicesChanged();
		}


		public void Initialize(IOrderViewModelBase parent, IAttachedOrdersViewModel attachedOrder)
		{
			parent.PropertyChanged += OnParentPropertyChanged;
			AttachedOrder = attachedOrder;
			attachedOrder.Models.CollectionChanged += Models_CollectionChanged;

			// Parent is assigned before UpdateValues because every subclass reads it there; the
			// first push covers models that already exist.
			Parent = parent;
			UpdateValues();
		}

		private void Models_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Any add, remove or reset recomputes all models, so a new model gets the current
			// parent values.
			UpdateValues();
		}   

		protected abstract void UpdateValues();

		protected virtual void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Each helper writes the same value to the stop and limit legs of every model; with no
		/// models nothing changes.
		/// </summary>
		protected void SetParentTriggerPriceForEstimatedPnl(decimal? price)
		{
			foreach (var item in AttachedOrder.Models)
			{
				item.StopModel.ParentTriggerPriceForEstimatedPnl = price;
				item.LimitModel.ParentTriggerPriceForEstimatedPnl = price;
			}
		}

		protected void SetParentTriggerPriceForPoints(decimal? price)
		{
			foreach (var item in AttachedOrder.Models)
			{
				item.StopModel.ParentTrigerPriceForPoints = price;
				item.LimitModel.ParentTrigerPriceForPoints = price;
			}
		}

		protected void SetIsBuy(bool isBuy)
		{
			foreach (var item in AttachedOrder.Models)
			{
				item.StopModel.IsBuyForEstimatedPnl = isBuy;
				item.LimitModel.IsBuyForEstimatedPnl = isBuy;
			}
		}

		protected void SetIsUpdateOrder(bool isUpdate)
		{
			foreach (var item in AttachedOrder.Models)
			{
				item.StopModel.IsUpdateOrder = isUpdate;
				item.LimitModel.IsUpdateOrder = isUpdate;
			}
		}
	}

	public class KoAttachedOrderStrategy : AttachedOrderStrategyBase
	{
		public override void SetDefaultTriggerPrice(IAttachedOrder order)
		{
			if (Parent.Market.KnockoutInfo.IsUp())
			{
				order.TriggerPrice = order.IsStop ? order.MinTriggerKoPrice : order.MaxTriggerKoPrice;
			}
			else
			{
				order.TriggerPrice = order.IsStop ? order.MinTriggerKoPrice : order.MaxTriggerKoPrice;
			}

			base.SetDefaultTriggerPrice(order);
		}

		protected override void UpdateValues()
		{
			UpdateKoLevel(Parent.KnockoutLevel);

			// With a knockout level the reference for PnL and points is the knockout open price;
			// without one it is the parent's trigger price.
			var estimatedPrice = Parent.KnockoutLevel.HasValue ? Parent.KnockoutOpenPrice : Parent.TriggerPrice;

			SetParentTriggerPriceForEstimatedPnl(estimatedPrice);
			SetParentTriggerPriceForPoints(estimatedPrice);
			SetIsBuy(Parent.IsBuy);
			SetIsUpdateOrder(Parent.IsUpdateOrder);
			SetParentKnockoutClosePrice(Parent.KnockoutClosePrice);
		}

		protected override void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "KnockoutOpenPrice")
			{
				// For an update order an open price change leaves the existing reference
				// untouched.
				if (!Parent.IsUpdateOrder)
				{
					SetParentTriggerPriceForEstimatedPnl(Parent.KnockoutOpenPrice);
					SetParentTriggerPriceForPoints(Parent.KnockoutOpenPrice);
				}
				return;
			}

			if (e.PropertyName == "KnockoutClosePrice")
			{
				SetParentKnockoutClosePrice(Parent.KnockoutClosePrice);
				return;
			}

			if (e.PropertyName == "IsBuy")
			{
				SetIsBuy(Parent.IsBuy);
				return;
			}

			if(e.PropertyName == "IsUpdateOrder")
			{
				SetIsUpdateOrder(Parent.IsUpdateOrder);
				return;	
			}

			// Once a knockout level is set, trigger price changes no longer move the reference,
			// which then follows the open price.
			if (e.PropertyName == "TriggerPrice" && !Parent.KnockoutLevel.HasValue)
			{
				SetParentTriggerPriceForEstimatedPnl(Parent.TriggerPrice);
				SetParentTriggerPriceForPoints(Parent.TriggerPrice);
				return;
			}

			if (e.PropertyName == "KnockoutLevel")
			{
				UpdateKoLevel(Parent.KnockoutLevel);

				// Without a level the reference price is the trigger price again. With one it is the
				// knockout open price, on the terms of a change of that price above; an open price
				// not computed yet leaves the reference as it is.
				if (!Parent.KnockoutLevel.HasValue || (Parent.KnockoutOpenPrice.HasValue && !Parent.IsUpdateOrder))
				{
					var price = Parent.KnockoutLevel.HasValue ? Parent.KnockoutOpenPrice : Parent.TriggerPrice;
					SetParentTriggerPriceForEstimatedPnl(price);
					SetParentTriggerPriceForPoints(price);
				}
				return;
			}
		}

		private void SetParentKnockoutClosePrice(decimal? price)
		{
			foreach (var item in AttachedOrder.Models)
			{
				item.StopModel.KnockoutClosePrice = price;
				item.LimitModel.KnockoutClosePrice = price;
			}
		}

		private void UpdateKoLevel(decimal? koLevel)
		{
			foreach (var item in AttachedOrder.Models)
			{
				item.StopModel.KnockoutLevel = koLevel;
				item.LimitModel.KnockoutLevel = koLevel;
			}
		}
	}

	public class AttachedOrderStrategy : AttachedOrderStrategyBase
	{
		public override void SetDefaultTriggerPrice(IAttachedOrder order)
		{
			// Stop legs use the maximum allowed trigger for a buy and the minimum for a sell;
			// limit legs do the reverse.
			if (order.IsStop)
			{
				order.TriggerPrice = order.IsBuy ? order.MaxTriggerPrice : order.MinTriggerPrice;
			}
			else
			{
				order.TriggerPrice = order.IsBuy ? order.MinTriggerPrice : order.MaxTriggerPrice;
			}

			base.SetDefaultTriggerPrice(order);
		}

		protected override void UpdateValues()
		{
			SetParentTriggerPriceForEstimatedPnl(Parent.TriggerPrice);
			SetParentTriggerPriceForPoints(Parent.TriggerPrice);
			SetIsBuy(Parent.IsBuy);
		}

		protected override void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only trigger price and side matter here; other parent properties are ignored.
			if (e.PropertyName == "TriggerPrice")
			{
				SetParentTriggerPriceForEstimatedPnl(Parent.TriggerPrice);
				SetParentTriggerPriceForPoints(Parent.TriggerPrice);
				return;
			}

			if (e.PropertyName == "IsBuy")
			{
				SetIsBuy(Parent.IsBuy);
				return;
			}
		}
	}
}
