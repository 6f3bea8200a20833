/*
 * Trade history row extended with the code and name of its trading account.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ManagedTradeHistoryDTO : ApiTradeHistoryDTO
    {
        [DataMember]
        public string TradingAccountCode { get; set; }

        [DataMember]
        public string TradingAccountName { get; set; }

        /// <summary>
        /// Copies only market id and name, direction, price and currency; every other field keeps
        /// its current value.
        /// </summary>
        public void Update(ApiTradeHistoryDTO dto)
        {
            this.MarketId = dto.MarketId;
            this.MarketName = dto.MarketName;
            this.Direction = dto.Direction;
            this.Price = dto.Price;
            this.Currency = dto.Currency;
        }
    }
}
