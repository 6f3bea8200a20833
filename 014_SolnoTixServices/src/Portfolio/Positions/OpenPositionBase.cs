/*
 * Holds the state of an open position. It is filled from a trade order DTO and later updated by
 * the PnL processors. Initialize copies the order fields, builds the stop and limit lists from the
 * if-done and associated orders, picks a knockout level and reports whether any key field changed.
 * The TradeMargin setter derives Margin and, when it is cleared, also clears OpenTradeEquity. The
 * observable values are written through the inherited Set helper.
 */
using System.Linq;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;


namespace SolnoTix.Services.Portfolio.Positions
{
    /// <summary>
    /// Class holding data on an open position
    /// </summary>
    public abstract class OpenPositionBase : OrderBase, IPositionDetails
    {
        public OrderDirection Direction { get; private set; }

        public override bool IsPosition { get { return true; } }

        public bool AutoRollover { get; private set; }

        public int CurrencyId { get; private set; }

        private string _currency;

        /// <summary>
        /// Currency code of the position; a new value runs OnCurrencyChanged so subclasses can react.
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            // Passing OnCurrencyChanged to Set lets OpenPosition push the new code to its managed
            // positions.
            internal set { Set(ref _currency, value, OnCurrencyChanged, nameof(Currency)); }
        }

        /// <summary>
        /// Called after Currency has changed.
        /// </summary>
        protected virtual void OnCurrencyChanged()
        {
        }

        private TradeMarginDTO _tradeMargin;

        public TradeMarginDTO TradeMargin
        {
            get
            {
                return _tradeMargin;
            }
            set
            {
                _tradeMargin = value;
                // Clearing the margin also clears the equity. A non-null margin leaves
                // OpenTradeEquity to the processor that set it.
                if (_tradeMargin == null)
                {
                    OpenTradeEquity = null;
                    Margin = null;
                    return;
                }

                // Margin takes the converted requirement, not the raw one.
                Margin = _tradeMargin.MarginRequirementConverted;
            }
        }

        private Money _openTradeEquity;

        public Money OpenTradeEquity
        {
            get
            { return _openTradeEquity; }
            set
            {
                Set(ref _openTradeEquity, value, nameof(OpenTradeEquity));
            }
        }

        private decimal? _margin;

        public decimal? Margin
        {
            get
            { return _margin; }
            private set { Set(ref _margin, value, nameof(Margin)); }
        }

        /// <summary>
        /// The PnL processors skip a position while this is null or has no BetPer, so it must be
        /// set before any PnL or pip/point value appears.
        /// </summary>
        public ApiMarketInformationDTO Market { get; set; }

        private Money _pipPointPnl;

        public Money PipPointPnl
        {
            get { return _pipPointPnl; }
            set { Set(ref _pipPointPnl, value, nameof(PipPointPnl)); }
        }

        public bool Initialize(ApiTradeOrderDTO dto)
        {
            // The comparison is taken before the fields are overwritten, so the result reflects
            // the incoming change.
            var different = HasDifference(dto);

            OrderId = dto.OrderId;
            MarketId = dto.MarketId;
            Direction = dto.Direction;
            IsBuy = dto.Direction == OrderDirection.Buy;
            Amount = dto.Quantity;
            AutoRollover = dto.AutoRollover;
            // A missing price becomes 0 here.
            TriggerPrice = dto.Price.GetValueOrDefault();
            CurrencyId = dto.CurrencyId;
            ProfileName = dto.AllocationProfileName;
            LastChangeDate = dto.LastChangedDateTimeUTC;
            ExecutedDate = dto.ExecutedDateTimeUTC;
            TicketId = dto.OrderId.ToString();
            IfDone = dto.IfDone;
            // Both lists draw on if-done and associated orders together. For example, one if-done
            // entry with a stop and a limit plus one associated entry with only a limit give one
            // stop and two limits.
            StopOrders = dto.IfDone.Concat(dto.AssociatedOrders).Where(e => e.Stop != null).Select(e => e.Stop).ToArray();
            LimitOrders = dto.IfDone.Concat(dto.AssociatedOrders).Where(e => e.Limit != null).Select(e => e.Limit).ToArray();
            AssociatedOrders = dto.AssociatedOrders;
            // Only the if-done entries are searched, and the first knockout stop wins. The level
            // stays null when there is none.
            KnockoutLevel = dto.IfDone?.FirstOrDefault(f => f.Stop != null && f.Stop.IsKnockout)?.Stop.KnockoutLevel;
            PositionMethodId = dto.PositionMethodId;
            return different;
        }

        private bool HasDifference(ApiTradeOrderDTO dto)
        {
            // The currency id and position method id are compared here as well, which
            // ManagedPosition's own check does not do.
            return OrderId != dto.OrderId
                || MarketId != dto.MarketId
                || Direction != dto.Direction
                || IsBuy != (dto.Direction == OrderDirection.Buy)
                || Amount != dto.Quantity
                || AutoRollover != dto.AutoRollover
                || TriggerPrice != dto.Price.Value
                || CurrencyId != dto.CurrencyId
                || PositionMethodId != dto.PositionMethodId;
        }
    }
}
