/*
 * Describes a stop or limit order attached to a trade. It extends the base order contract with
 * trigger, expiry, trailing, guarantee and knockout details. Some values cross the wire as strings
 * and are exposed as typed properties: the applicability string maps to OrderApplicability, and
 * the last-changed time string is converted to a DateTime each time it is set. The explicit
 * IAttachedOrderDetailsBase members present the order to shared code in non-nullable form.
 */
using IxneDor.Comparer;
using IxneDor.Helpers;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects.Constants;
using SolnoTix.Services.Enums;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public sealed class ApiStopLimitOrderDTO : ApiOrderDTO, IAttachedOrderDetails
    {
        private string _lastChangedDateTimeUTCString;
        [DataMember]
        public bool Guaranteed { get; set; }
        [DataMember]
        public bool Associated { get; set; }
        [DataMember]
        public decimal? TriggerPrice { get; set; }
        [DataMember]
        public DateTime? ExpiryDateTimeUTC { get; set; }
        [DataMember]
        public decimal? TrailingDistance { get; set; }

        /// <summary>
        /// True only for a positive trailing distance; null, zero or negative values give false.
        /// </summary>
        public bool IsTrailing
        {
            get { return TrailingDistance.HasValue && TrailingDistance.Value > 0m; }
        }

        [IgnoreCompare]
        [DataMember(IsRequired = false, EmitDefaultValue=false, Name="LastChangedDateTimeUTC")]
        public string LastChangedDateTimeUTCString
        {
            get { return _lastChangedDateTimeUTCString; }
            // Setting the string also refreshes LastChangedDateTimeUTC through
            // DateTimeHelper.FromEpochDate. Setting LastChangedDateTimeUTC directly does not
            // update the string.
            set
            {
                _lastChangedDateTimeUTCString = value;
                LastChangedDateTimeUTC = DateTimeHelper.FromEpochDate( value );
            }
        }
        public DateTime LastChangedDateTimeUTC { get; set; }

        public OrderApplicability Applicability
        {
            get { return _applicability.ToApplicability(); }
            set { _applicability = value.ToStringValue(); }
        }

        /// <summary>
        /// Starts as good-till-cancelled on a constructed instance.
        /// </summary>
        [DataMember(Name = "Applicability")]
        private string _applicability = OrderApplicabilities.GoodTillCancelled;

        /// <summary>
        /// A null level makes IsKnockout false.
        /// </summary>
        [DataMember(Name="KnockOutLevel")]
        public decimal? KnockoutLevel { get; set; }

        public bool IsKnockout { get { return KnockoutLevel.HasValue; } }

        public bool IsKnockoutStop { get; set; }

        #region IAttachedOrderDetailsBase
        decimal IAttachedOrderDetailsBase.TriggerPrice
        {
            get
            {
                // A null trigger price reads as 0 through this interface.
                return TriggerPrice.GetValueOrDefault();
            }
        }

        decimal IAttachedOrderDetailsBase.Amount
        {
            get { return Quantity; }
        }

        bool IAttachedOrderDetailsBase.IsStop
        {
            get { return Type == OrderType.Stop; }
        }

        string IAttachedOrderDetailsBase.TradeReference
        {
            get { return Reference; }
        }
        #endregion
    }
}
