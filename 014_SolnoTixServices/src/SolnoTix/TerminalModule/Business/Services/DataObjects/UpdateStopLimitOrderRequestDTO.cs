/*
 * Builds a stop-limit update request from an existing order, letting the base constructor copy the
 * order fields, then adding the order ids.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using SolnoTix.Services.DataObjects;
    using System.Runtime.Serialization;
    using SolnoTix.Services.DataObjects.Requests;

    [DataContract]
    public class UpdateStopLimitOrderRequestDTO : NewStopLimitOrderRequestDTO
    {
        public UpdateStopLimitOrderRequestDTO()
        {
        }
        
        public UpdateStopLimitOrderRequestDTO(ApiStopLimitOrderDTO dto)
            : base(dto)
        {
            OrderId = dto.OrderId;
            // OcoOrder must already be set by the base constructor here, or this line throws.
            if (dto.OcoOrder != null)
            {
                OcoOrder.OrderId = dto.OcoOrder.OrderId;
            }
        }
    }
}
