/*
 * Response contract wrapping a single open position.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class GetOpenPositionResponseDTO
    {
        [DataMember]
        public ApiOpenPositionDTO OpenPosition { get; set; }
    }
}
