/*
 * Shared shape for trade order responses: a status, a numeric status reason, the affected orders
 * and the actions. The XmlInclude attributes let the XML serializer handle the two listed derived
 * types wherever this base type is declared.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    [XmlInclude(typeof(ApiTradeOrderResponseDTO))]
    [XmlInclude(typeof(ApiManagedInstructionResponseDTO))]
    public class ApiTradeOrderResponseDTOBase
    {
        [DataMember]
        public InstructionStatus Status { get; set; }

        [DataMember]
        public int StatusReason { get; set; }

        [DataMember]
        public ApiOrderResponseDTO[] Orders { get; set; }

        [DataMember]
        public ApiOrderActionResponseDTO[] Actions { get; set; }
    }
}
