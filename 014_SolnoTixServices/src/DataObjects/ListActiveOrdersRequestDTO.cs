/*
 * Request contract with two nullable integers, a trading account id and a maximum result count.
 */
namespace SolnoTix.Services.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ListActiveOrdersRequestDTO
    {
        [DataMember]
        public int? TradingAccountId { get; set; }

        [DataMember]
        public int? MaxResults { get; set; }
    }
}
