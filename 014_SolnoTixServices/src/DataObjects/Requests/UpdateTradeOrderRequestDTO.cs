/*
 * Update form of a trade order, built from an ApiOrderDTO. The constructor copies the core order
 * fields. When if-done orders are present, it maps each one to the gateway shape through two
 * ConvertAttach overloads: the outer one pairs a limit leg and a stop leg, and the inner one
 * copies a single stop/limit order.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using IxneDor.Collections;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class UpdateTradeOrderRequestDTO : NewTradeOrderRequestDTO
    {
        /// <summary>
        /// The implicit base constructor runs first and sets IfDone to an empty array. Quote,
        /// prices, currency and origin are left unset here.
        /// </summary>
        public UpdateTradeOrderRequestDTO(ApiOrderDTO dto)
        {
            OrderId = dto.OrderId;
            Quantity = dto.Quantity;
            Direction = dto.Direction;
            MarketId = dto.MarketId;
            AutoRollover = dto.AutoRollover;
            TradingAccountId = dto.TradingAccountId;
            
            // When there are no if-done orders, IfDone keeps the empty array from the base
            // constructor.
            if(dto.IfDone.IsNotEmpty())
            {
                IfDone = dto.IfDone.Select(ConvertAttach).ToArray();
            }
        }

        public UpdateTradeOrderRequestDTO()
        {
        }

        [DataMember()]
        public int OrderId { get; set; }

        /// <summary>
        /// Both legs go through the static overload below, which handles a missing leg.
        /// </summary>
        private GatewayIfDoneDTO ConvertAttach(
            ApiIfDoneDTO arg)
        {
            return new GatewayIfDoneDTO()
            {
                Limit = ConvertAttach(arg.Limit),
                Stop = ConvertAttach(arg.Stop)
            };
        }

        private static GatewayStopLimitOrderDTO ConvertAttach(
            ApiStopLimitOrderDTO dto)
        {
            // A missing leg maps to null, so an if-done with only a stop yields Limit = null.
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
                    TradingAccountId = dto.TradingAccountId
                };
            }

            return null;

        }
    }
}
