/*
 * Trade-history entry that also names its trading account by code and name. Update copies only
 * market, direction, price and currency from another entry; ids, quantities, dates, flags and
 * account fields keep their current values.
 */
using System.Runtime.Serialization;

namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    [DataContract]
    public class ManagedTradeHistoryDTO : ApiTradeHistoryDTO
    {
        [DataMember]
        public string TradingAccountCode { get; set; }

        [DataMember]
        public string TradingAccountName { get; set; }

        public void Update(ApiTradeHistoryDTO dto)
        {
            MarketId = dto.MarketId;
            MarketName = dto.MarketName;
            Direction = dto.Direction;
            Price = dto.Price;            
            Currency = dto.Currency;
        }
    }
}
