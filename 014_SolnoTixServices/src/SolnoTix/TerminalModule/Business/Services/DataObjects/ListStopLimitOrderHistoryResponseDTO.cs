/*
 * Response contract returning historical stop and limit orders as an array.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ListStopLimitOrderHistoryResponseDTO
    {
        [DataMember]
        public ApiStopLimitOrderHistoryDTO[] StopLimitOrderHistory { get; set; }
    }
}
