/*
 * Adds the managed trading account id to the shared trade order response contract.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiManagedInstructionResponseDTO : ApiTradeOrderResponseDTOBase
    {
        [DataMember]
        public int ManagedTradingAccountId { get; set; }
    }
}
