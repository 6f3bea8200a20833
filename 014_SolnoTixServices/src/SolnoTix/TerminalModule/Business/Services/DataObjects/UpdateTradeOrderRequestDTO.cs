/*
 * Builds a trade-order update request from an existing order, copying its core fields and
 * converting each attached if-done pair into gateway form. Conversion goes through two private
 * ConvertAttach overloads: one maps an if-done pair by converting its Limit and Stop, the other
 * copies a stop-limit order field by field and returns null for null.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Linq;
    using System.Runtime.Serialization;
    using IxneDor.Collections;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Requests;

    [DataContract]
    public class UpdateTradeOrderRequestDTO : NewTradeOrderRequestDTO
    {
        public UpdateTradeOrderRequestDTO(ApiOrderDTO dto)
        {
			// Throws NullReferenceException if dto is null.
			OrderId = dto.OrderId;
			Quantity = dto.Quantity;
			Direction = dto.Direction;
			MarketId = dto.MarketId;
			AutoRollover = dto.AutoRollover;
			TradingAccountId = dto.TradingAccountId;
			// Leaves IfDone untouched when the source has no attachments; otherwise each pair is
			// converted, keeping its order.
			if (dto.IfDone.IsNotEmpty())
			{
				IfDone = dto.IfDone.Select(ConvertAttach).ToArray();
			}
        }

        public UpdateTradeOrderRequestDTO()
        {
        }

        [DataMember]
        public int OrderId { get; set; }

        /// <summary>
        /// Example: a pair with a Limit but no Stop gives a gateway pair whose Stop is null.
        /// </summary>
        private GatewayIfDoneDTO ConvertAttach(ApiIfDoneDTO arg)
        {
            return new GatewayIfDoneDTO()
                {
                    Limit = ConvertAttach(arg.Limit), 
                    Stop = ConvertAttach(arg.Stop)
                };
        }

        private GatewayStopLimitOrderDTO ConvertAttach(ApiStopLimitOrderDTO dto)
        {
            if (dto != null)
            {
                return new GatewayStopLimitOrderDTO()
                    {
                        Applicability = dto.Applicability,
                        Guaranteed = dto.Guaranteed,
                        Quantity = dto.Quantity,
                        Direction = dto.Direction,
                        TriggerPrice = dto.TriggerPrice,
                        ExpiryDateTimeUTC = dto.ExpiryDateTimeUTC,
                        MarketId = dto.MarketId,                        
                        Type = dto.Type,                        
                        CurrencyId = dto.CurrencyId,
                        OrderId = dto.OrderId,
                        Status = dto.Status,
                        TradingAccountId = dto.TradingAccountId,
                    };
            }

            return null;
        }
    }
}
