/*
 * Request for a new stop or limit order, layered on OrderRequestDTO. It can be filled by hand or
 * copied from an ApiStopLimitOrderDTO. When copied, a linked OCO order is built through the same
 * constructor, so a chain of OCO orders is converted level by level.
 */
using System;
using System.Runtime.Serialization;

using Applicability = SolnoTix.Enums.OrderApplicability;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class NewStopLimitOrderRequestDTO : OrderRequestDTO
    {
        /// <summary>
        /// Applicability is stored as a string and defaults to good-till-cancelled when nothing
        /// sets it; the typed Applicability property converts in both directions.
        /// </summary>
        [DataMember(Name = "Applicability")]
        private string _applicability = Constants.OrderApplicabilities.GoodTillCancelled;

        public NewStopLimitOrderRequestDTO()
        {
        }

        /// <summary>
        /// Currency, bid and offer prices, AuditId, OrderId and AllocationProfileId are not copied
        /// here. OrderId stays 0 unless the update subclass sets it.
        /// </summary>
        public NewStopLimitOrderRequestDTO(ApiStopLimitOrderDTO dto)
        {
            Applicability = dto.Applicability;
            Quantity = dto.Quantity;
            Direction = dto.Direction;
            MarketId = dto.MarketId;
            AutoRollover = dto.AutoRollover;
            Guaranteed = dto.Guaranteed;
            IfDone = dto.IfDone;
            TradingAccountId = dto.TradingAccountId;
            ExpiryDateTimeUTC = dto.ExpiryDateTimeUTC;
            PositionMethodId = dto.PositionMethodId;

            // A missing trigger price leaves TriggerPrice at decimal's default of 0 instead of
            // throwing.
            if (dto.TriggerPrice.HasValue)
            {
                TriggerPrice = dto.TriggerPrice.Value;
            }

            // The recursion ends at the first OCO order whose own OcoOrder is null.
            if (dto.OcoOrder != null)
            {
                OcoOrder = new NewStopLimitOrderRequestDTO(dto.OcoOrder);
            }
        }

        public Applicability Applicability
        {
            get { return _applicability.ToApplicability(); }
            set { _applicability = value.ToStringValue(); }
        }

        [DataMember()]
        public DateTime? ExpiryDateTimeUTC { get; set; }
        
        [DataMember()]
        public int OrderId { get; set; }
        
        [DataMember()]
        public ApiIfDoneDTO[] IfDone { get; set; }

        [DataMember()]
        public NewStopLimitOrderRequestDTO OcoOrder { get; set; }

        [DataMember()]
        public Boolean Guaranteed { get; set; }

        [DataMember()]
        public decimal TriggerPrice { get; set; }

        [DataMember()]
        public int? AllocationProfileId { get; set; }
    }
}
