/*
 * Update form of a stop/limit order request: it is built exactly like a new one, then given the
 * existing order id.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class UpdateStopLimitOrderRequestDTO : NewStopLimitOrderRequestDTO
    {
        public UpdateStopLimitOrderRequestDTO()
        {
        }

        public UpdateStopLimitOrderRequestDTO(ApiStopLimitOrderDTO dto)
            : base(dto)
        {
            OrderId = dto.OrderId;
            // The base constructor created OcoOrder in this same case, so it is non-null here.
            // Only this first linked order receives its id.
            if (dto.OcoOrder != null)
            {
                OcoOrder.OrderId = dto.OcoOrder.OrderId;
            }
        }
    }
}
