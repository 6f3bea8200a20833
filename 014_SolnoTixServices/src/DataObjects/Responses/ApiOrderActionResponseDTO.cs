/*
 * Reports one action taken on an order, linking the actioned and actioning orders with the
 * quantity and the profit and loss involved.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiOrderActionResponseDTO
    {
        [DataMember]
        public int ActionedOrderId { get; set; }
        [DataMember]
        public int ActioningOrderId { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public decimal ProfitAndLoss { get; set; }
        [DataMember]
        public string ProfitAndLossCurrency { get; set; }

        [DataMember]
        public int OrderActionTypeId { get; set; }
        /// <summary>
        /// Wraps the serialized integer OrderActionTypeId as an enum by plain casts, so setting
        /// either one is reflected by the other.
        /// </summary>
        public OrderActionType OrderActionType
        {
            get { return (OrderActionType)OrderActionTypeId; }
            set { OrderActionTypeId = (int)value; }
        }
    }
}
