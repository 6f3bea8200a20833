/*
 * Model of an open position, filled from an ApiTradeOrderDTO by Init, which reports whether its
 * key fields changed. Setting TradeMargin sets Margin, and a null value clears Currency,
 * OpenTradeEquity and Margin together. The change-tracked values go through the inherited Set
 * helper with the matching property name. Currency also passes OnCurrencyChanged, which subclasses
 * can override.
 */
namespace SolnoTix.Services.Portfolio
{
    using System.Linq;

    using IxneDor.Helpers;

    using SolnoTix.Enums;
    using SolnoTix.Interfaces;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.TerminalModule.Business.Services.DataObjects;

    public class OpenPositionBase : OrderBase, IPositionDetails
    {
        public OrderDirection Direction { get; private set; }
        
        /// <summary>
        /// This type always reports itself as a position.
        /// </summary>
        public override bool IsPosition
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Set only by Init.
        /// </summary>
        public bool AutoRollover { get; private set; }

        private TradeMarginDTO _tradeMargin;

        public TradeMarginDTO TradeMargin
        {
            get
            {
                return _tradeMargin;
            }

            set
            {

                this._tradeMargin = value;
                // A null margin clears all three values. A non-null margin updates only Margin,
                // from MarginRequirementConverted, and leaves Currency and OpenTradeEquity as they
                // were.
                if (this._tradeMargin == null)
                {
                    this.Currency = null;
                    this.OpenTradeEquity = null;
                    this.Margin = null;
                }
                else
                {
                    this.Margin = this._tradeMargin.MarginRequirementConverted;
                }
            }
        }

        /// <summary>
        /// The name comes from a lambda over OpenPosition.OpenTradeEquity, so it follows a rename
        /// of that property.
        /// </summary>
        public static readonly string OpenTradeEquityPropertyName = PropertyName.For((OpenPosition p) => p.OpenTradeEquity);

        private decimal? _openTradeEquity;
        public decimal? OpenTradeEquity
        {
            get
            {
                return _openTradeEquity;
            }

            set
            {
                this.Set(ref this._openTradeEquity, value, OpenTradeEquityPropertyName);
            }
        }

        public static readonly string MarginPropertyName = PropertyName.For((OpenPosition p) => p.Margin);

        private decimal? _margin;
        public decimal? Margin
        {
            get
            {
                return _margin;
            }

            private set
            {
                this.Set(ref this._margin, value, MarginPropertyName);
            }
        }

        public static readonly string CurrencyPropertyName = PropertyName.For((OpenPosition p) => p.Currency);

        private string _currency;
        public string Currency
        {
            get
            {
                return this._currency;
            }

            internal set
            {
                // OnCurrencyChanged is passed to Set together with the property name.
                this.Set(ref this._currency, value, OnCurrencyChanged, CurrencyPropertyName);
            }
        }

        /// <summary>
        /// Overridable hook; it is empty here.
        /// </summary>
        protected virtual void OnCurrencyChanged()
        {
        }

        public ApiMarketInformationDTO Market
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true when any compared field differs from the dto. HasDifference must run first
        /// because the assignments below would make the fields equal. ProfileName, LastChangeDate
        /// and the IfDone data are assigned but not compared, so a change only there returns false.
        /// dto.Price must have a value and dto.IfDone must not be null.
        /// </summary>
        public virtual bool Init(ApiTradeOrderDTO dto)
        {
            var hasDiffrence = HasDifference(dto);

            this.OrderId = dto.OrderId;
            this.MarketId = dto.MarketId;

            this.Direction = dto.Direction;
            this.IsBuy = dto.Direction == OrderDirection.Buy;
            this.Amount = dto.Quantity;

            this.AutoRollover = dto.AutoRollover;
            this.TriggerPrice = dto.Price.Value;

            this.ProfileName = dto.AllocationProfileName;
            this.LastChangeDate = dto.LastChangedDateTimeUTC;

            // The ticket id is the order id as text, so 42 becomes "42".
            this.TicketId = dto.OrderId.ToString();

            this.IfDone = dto.IfDone;

            // An IfDone entry that has both a Stop and a Limit adds to both arrays.
            this.StopOrders = dto.IfDone.Where(e => e.Stop != null).Select(e => e.Stop).ToArray();
            this.LimitOrders = dto.IfDone.Where(e => e.Limit != null).Select(e => e.Limit).ToArray();

            return hasDiffrence;
        }

        /// <summary>
        /// Example: every field matches except Quantity, which is 10 against a stored 5, so the
        /// method returns true.
        /// </summary>
        private bool HasDifference(ApiTradeOrderDTO dto)
        {
            return !(this.OrderId == dto.OrderId && 
                    this.MarketId == dto.MarketId && 
                    this.Direction == dto.Direction && 
                    this.IsBuy == (dto.Direction == OrderDirection.Buy) &&
                    this.Amount == dto.Quantity && 
                    this.AutoRollover == dto.AutoRollover && 
                    this.TriggerPrice == dto.Price.Value);
        }
    }
}
