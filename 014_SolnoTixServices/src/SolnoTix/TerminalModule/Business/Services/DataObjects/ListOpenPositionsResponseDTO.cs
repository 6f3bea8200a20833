/*
 * Response contract returning open positions as an array.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ListOpenPositionsResponseDTO
    {
        [DataMember]
        public ApiOpenPositionDTO[] OpenPositions { get; set; }
    }
}
