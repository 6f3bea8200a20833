/*
 * Pairs two order responses, one under Stop and one under Limit; either may be null when not set.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using SolnoTix.Services.DataObjects;

    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiIfDoneResponseDTO
    {
        [DataMember]
        public ApiOrderResponseDTO Stop { get; set; }

        [DataMember]
        public ApiOrderResponseDTO Limit { get; set; }
    }
}
