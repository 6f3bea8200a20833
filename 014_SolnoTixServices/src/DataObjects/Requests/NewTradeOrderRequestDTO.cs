/*
 * Request for a new trade order built on OrderRequestDTO. It adds a quote id, if-done orders, ids
 * of positions to close, an origin reference, an allocation profile and a price tolerance.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class NewTradeOrderRequestDTO : OrderRequestDTO
    {
        [DataMember()]
        public int? QuoteId { get; set; }

        [DataMember()]
        public GatewayIfDoneDTO[] IfDone { get; set; }

        private OriginInfo _originInfo;


        [DataMember()]
        public int[] Close { get; set; }

        public OriginInfo OriginInfo
        {
            get
            {
                return _originInfo;
            }
            set
            {
                _originInfo = value;
                // Keeps the serialized Reference in step with OriginInfo, which has no
                // [DataMember] itself. Setting OriginInfo to null sends Reference as an empty
                // string.
                _reference = value?.GetReference() ?? string.Empty;
            }
        }

        [DataMember(Name = "Reference")]
        private string _reference;

        [DataMember()]
        public int? AllocationProfileId { get; set; }


        [DataMember()]
        public int? PriceTolerance { get; set; }

        public NewTradeOrderRequestDTO()
        {
            // IfDone starts as a shared zero-length array rather than null; sharing is harmless
            // because the array has no elements to change.
            IfDone = Empty;
        }

        private static readonly GatewayIfDoneDTO[] Empty = new GatewayIfDoneDTO[0];

        /// <summary>
        /// Copies the audit id, bid and offer from a price quote. A null price throws a
        /// NullReferenceException on the first access.
        /// </summary>
        public void SetPrice(PriceDTO price)
        {
            AuditId = price.AuditId;
            BidPrice = price.Bid;
            OfferPrice = price.Offer;
        }
    }
}
