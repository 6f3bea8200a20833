/*
 * Carries the result of one order instruction: its status, prices, charges, quantity, attached
 * if-done responses and a nested one-cancels-other order of this same type. The order type crosses
 * the wire as an integer member named TypeId.
 */
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiOrderResponseDTO
    {
        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public int StatusReason { get; set; }
        [DataMember]
        public OrderStatus Status { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public decimal TriggerPrice { get; set; }
        [DataMember]
        public decimal CommissionCharge { get; set; }
        [DataMember]
        public ApiIfDoneResponseDTO[] IfDone { get; set; }
        [DataMember]
        public decimal GuaranteedPremium { get; set; }
        [DataMember]
        public ApiOrderResponseDTO OCO { get; set; }
        [DataMember(Name = "TypeId")]
        private int _typeId { get; set; }
        /// <summary>
        /// Plain casts in both directions, so an integer from the wire with no matching OrderType
        /// member reads back as that number cast to the enum.
        /// </summary>
        public OrderType Type
        {
            get { return (OrderType)_typeId; }
            set { _typeId = (int)value; }
        }
        [DataMember]
        public decimal Quantity { get; set; }
    }
}
