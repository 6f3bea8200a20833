/*
 * Shows one row of the order history by copying a stop/limit order record and its market into
 * properties. Each raw value has a formatted text property beside it, and the raw setter
 * recomputes that text through the data formatter or the localization registry. Because of this,
 * assigning a property to itself re-renders its text, and RefreshFields uses this after settings
 * or language changes. For knockout markets, the constructor computes knockout prices. The Ko*
 * properties then choose between knockout formatting and the plain formatted strings.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
	using System;
	using SolnoTix;
	using SolnoTix.Enums;
	using SolnoTix.Interfaces;
	using GALVENO.UI.ViewModels;
	using SolnoTix.Interfaces;
	using SolnoTix.Services.DataObjects;
	using SolnoTix.Services.Enums;
	using SolnoTix.Services.Localization;
	using SolnoTix.Services.Server.Clients;

	public class OrderHistoryViewModel : ViewModelBase
	{
		/// <summary>
		/// Resource keys looked up through the current localization provider.
		/// </summary>
		private const string SellKey = "ClosedOrders_BuySellColumn_Sell";
		private const string BuyKey = "ClosedOrders_BuySellColumn_Buy";

		private const string StopKey = "ClosedOrders_OrderType_Stop";
		private const string LimitKey = "ClosedOrders_OrderType_Limit";
		private const string TradeKey = "ClosedOrders_OrderType_Trade";

		private readonly IDataFormatter _dataFormatter;
		private readonly ITraderLocalizationRegistry _localizationRegistry;
		/// <summary>
		/// May be null when no market was found; the constructor and the Ko* getters branch on
		/// that.
		/// </summary>
		private readonly ApiMarketInformationDTO _market;

		private int _orderId;
		private int _marketId;
		private string _marketName;
		private bool _isBuy;
		private string _buySell;
		private decimal _amount;
		private string _amountValue;
		private decimal? _price;
		private string _priceValue;
		private decimal _triggerPrice;
		private string _triggerPriceValue;
		private decimal? _knockoutTriggerPrice;
		private decimal? _knockoutPrice;
		private OrderType _orderType;
		private string _orderTypeName;
		private OrderApplicability _applicability;
		private string _applicabilityName;
		private string _currency;
		private OrderStatus _status;
		private string _statusName;
		private DateTime _changedDate;
		private string _ticketId;

		public int OrderId
		{
			get { return _orderId; }
			set { Set(ref _orderId, value); }
		}

		public int MarketId
		{
			get { return _marketId; }
			set { Set(ref _marketId, value); }
		}

		public string MarketName
		{
			get { return _marketName; }
			set { Set(ref _marketName, value); }
		}

		public bool IsBuy
		{
			get { return _isBuy; }
			set
			{
				Set(ref _isBuy, value);
				// The text is looked up on every assignment, not only on a change, so reassigning
				// IsBuy picks up a new language.
				BuySell = _localizationRegistry.CurrentProvider.GetString(value ? BuyKey : SellKey, false);
			}
		}

		public string BuySell
		{
			get { return _buySell; }
			private set { Set(ref _buySell, value); }
		}

		public decimal Amount
		{
			get { return _amount; }
			set
			{
				Set(ref _amount, value);
				// Recomputed on every assignment, so a changed amount format shows after a
				// reassignment.
				AmountValue = this._dataFormatter.FormatAmount(value);
			}
		}

		public string AmountValue
		{
			get { return _amountValue; }
			private set { Set(ref _amountValue, value); }
		}

		public decimal? Price
		{
			get { return _price; }
			set
			{
				Set(ref _price, value);
				// A null price is formatted as 0, so PriceValue still receives the formatter's
				// text for zero rather than an empty string.
				this.PriceValue = this._dataFormatter.FormatPrice(value ?? 0, this._market);
			}
		}

		public string PriceValue
		{
			get { return _priceValue; }
			private set { Set(ref _priceValue, value); }
		}

		public string KoPriceValue
		{
	        get
	        {
	            // Falls back to PriceValue when there is no market, when the market is not a
	            // knockout market, or when no knockout price was computed.
	            if (this._market == null || !this._market.IsKnockout || !this.KnockoutPrice.HasValue)
	            {
	                return this.PriceValue;
	            }

	            return this._market.FormattedKnockoutPrice(this.KnockoutPrice.Value);
	        }
		}

        public decimal TriggerPrice
        {
            get { return _triggerPrice; }
            set
            {
                Set(ref _triggerPrice, value);
                TriggerPriceValue = this._dataFormatter.FormatPrice(value, this._market);
            }
        }

        public string TriggerPriceValue
        {
            get { return _triggerPriceValue; }
            private set { Set(ref _triggerPriceValue, value); }
        } 

		public string KoTriggerPriceValue
		{
			get
			{
				// Uses the same fallback rules as KoPriceValue, applied to the trigger price.
				if (this._market == null || this._market.IsKnockout == false || this.KnockoutTriggerPrice.HasValue == false)
				{
					return this.TriggerPriceValue;
				}

				return this._market.FormattedKnockoutPrice(this.KnockoutTriggerPrice);
			}
		}

		public decimal? KnockoutTriggerPrice
		{
			get { return _knockoutTriggerPrice; }
			set { Set(ref _knockoutTriggerPrice, value); }
		}

		public decimal? KnockoutPrice
		{
			get { return _knockoutPrice; }
			set { Set(ref _knockoutPrice, value); }
		}

		public OrderType OrderType
		{
			get { return _orderType; }
			set
			{
				// The change check is done by hand, but the name below is refreshed on every
				// assignment, so localization still updates when the value is unchanged.
				if (_orderType != value)
				{
					_orderType = value;
					OnPropertyChanged();
				}
				// An order type other than Limit, Stop or Trade throws from GetOrderTypeKey, both
				// here and through RefreshFields.
				OrderTypeName = _localizationRegistry.CurrentProvider.GetString(GetOrderTypeKey(_orderType), false);
			}
		}

		public string OrderTypeName
		{
			get { return _orderTypeName; }
			set { Set(ref _orderTypeName, value); }
		}

		public OrderApplicability Applicability
		{
			get { return _applicability; }
			set
			{
				if (_applicability != value)
				{
					_applicability = value;
					OnPropertyChanged();
				}
				// The lookup uses the enum's integer value.
				ApplicabilityName = _localizationRegistry.GetLookupText(SystemLookupType.OrderApplicability, (int)_applicability);
			}
		}

		public string ApplicabilityName
		{
			get { return _applicabilityName; }
			private set { Set(ref _applicabilityName, value); }
		}

		public string Currency
		{
			get { return _currency; }
			set { Set(ref _currency, value); }
		}

		public OrderStatus Status
		{
			get { return _status; }
			set
			{
				if (_status != value)
				{
					_status = value;
					OnPropertyChanged();
				}

				StatusName = _localizationRegistry.GetLookupText(SystemLookupType.OrderStatus, (int)value);
			}
		}

		public string StatusName
		{
			get { return _statusName; }
			private set { Set(ref _statusName, value); }
		}

		public DateTime ChangedDate
		{
			get { return _changedDate; }
			set { Set(ref _changedDate, value); }
		}

		public string TicketId
		{
			get { return _ticketId; }
			set { Set(ref _ticketId, value); }
		}

		/// <summary>
		/// The three fields are assigned first because the property setters below read them to
		/// build their display text.
		/// </summary>
		internal OrderHistoryViewModel(IDataFormatter dataFormatter, ITraderLocalizationRegistry localizationRegistry, ApiMarketInformationDTO market, ApiStopLimitOrderHistoryDTO order)
		{
			this._dataFormatter = dataFormatter;
			_localizationRegistry = localizationRegistry;
			_market = market;

			// The knockout-level market name is used only when the order has a level and the
			// market is known; otherwise the order's own market name is used.
			this.MarketName = order.KnockoutLevel.HasValue && market != null ? market.GetMarketNameWithKnockoutLevel(order.KnockoutLevel.Value) : order.MarketName;
			OrderId = order.OrderId;
			MarketId = order.MarketId;
			Amount = order.OriginalQuantity;
			Price = order.Price;
			TriggerPrice = order.TriggerPrice;

			if (market != null)
			{
				// For a knockout market IsBuy is always false, so the row shows the Sell text
				// whatever the order's direction.
				IsBuy = this._market.IsKnockout == false && order.Direction == OrderDirection.Buy;

				if (_market.IsKnockout)
				{
					if (order.KnockoutLevel.HasValue)
					{
						if (order.Price.HasValue)
						{
							// KnockoutPrice needs both a level and a price. The trigger price is
							// not nullable, so KnockoutTriggerPrice is computed whenever a level
							// exists.
							KnockoutPrice = Calculator.ComputeKnockoutPrice(market, order.KnockoutLevel.Value, order.Price.Value);
						}

						KnockoutTriggerPrice = Calculator.ComputeKnockoutPrice(market, order.KnockoutLevel.Value, order.TriggerPrice);
					}
				}
			}
			else
			{
				// Without market information, the order direction alone decides IsBuy.
				IsBuy = order.Direction == OrderDirection.Buy;
			}

			OrderType = order.TypeId;
			Applicability = order.OrderApplicabilityId;
			Currency = order.Currency;
			Status = order.StatusId;
			ChangedDate = order.LastChangedDateTimeUtc;
		}

		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);

			RefreshFields();
		}

		public void RefreshFields()
		{
			// Each self-assignment reruns that setter's formatting or lookup, so all display text
			// follows the current settings and language.
			IsBuy = IsBuy;
			Amount = Amount;
			Price = Price;
			TriggerPrice = TriggerPrice;
			KnockoutPrice = KnockoutPrice;
			KnockoutTriggerPrice = KnockoutTriggerPrice;
			// ChangedDate has no formatted counterpart, so a change notification is raised
			// directly to make bindings format it again.
			OnPropertyChanged("ChangedDate");
			OrderType = OrderType;
			Applicability = Applicability;
			Status = Status;
			TicketId = TicketId;
		}

		private static string GetOrderTypeKey(OrderType type)
		{
			switch (type)
			{
				case OrderType.Limit:
					return LimitKey;
				case OrderType.Stop:
					return StopKey;
				case OrderType.Trade:
					return TradeKey;
				default:
					// Any other OrderType value is rejected here.
					throw new ArgumentOutOfRangeException("type");
			}
		}
	}
}
