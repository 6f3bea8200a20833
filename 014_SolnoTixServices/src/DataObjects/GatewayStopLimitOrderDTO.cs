/*
 * A gateway stop or limit order that adds expiry, trailing, trigger calculation, applicability and
 * guarantee details to the gateway order, and presents itself through IAttachedOrderDetails.
 * KnockoutLevel and IsKnockoutStop carry no DataMember attribute, so they are outside the data
 * contract and are set only in code.
 */
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects.Constants;
using SolnoTix.Services.Enums;
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public sealed class GatewayStopLimitOrderDTO : GatewayOrderDTO, IAttachedOrderDetails
    {
        [DataMember]
        public DateTime? ExpiryDateTimeUTC { get; set; }
        public decimal? KnockoutLevel { get; set; }
        public bool IsKnockout { get { return KnockoutLevel.HasValue; } }
        public bool IsKnockoutStop { get; set; }
        [DataMember]
        public decimal? TrailingDistance { get; set; }
        [DataMember]
        public int? TriggerLevelCalculationTypeId { get; set; }
        [DataMember]
        public decimal? TriggerLevelCalculationValue { get; set; }

        public OrderApplicability Applicability
        { 
            get { return _applicability.ToApplicability(); }
            set { _applicability = value.ToStringValue(); }
        }

        /// <summary>
        /// Serialized as a string; starts as good-till-cancelled on a constructed instance.
        /// </summary>
        [DataMember(Name = "Applicability")]
        private string _applicability = OrderApplicabilities.GoodTillCancelled;

        [DataMember]
        public bool Guaranteed { get; set; }

        public bool IsTrailing
        {
            get { return TrailingDistance.HasValue && TrailingDistance.Value > 0m; }
        }

        public decimal Amount
        {
            get { return Quantity; }
        }

        #region IAttachedOrderDetailsBase
        decimal IAttachedOrderDetailsBase.TriggerPrice
        {
            get
            {
                // A null trigger price reads as 0 through the interface.
                return TriggerPrice.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Always empty for gateway orders through this interface.
        /// </summary>
        string IAttachedOrderDetailsBase.TradeReference
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Reports false here, whatever the order's Type is.
        /// </summary>
        bool IAttachedOrderDetailsBase.IsStop
        {
            get { return false; }
        }
        #endregion
    }
}
