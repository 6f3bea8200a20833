/*
 * Wraps the client communication messages, serialized under the camel-case name
 * clientCommunicationMessages.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ClientMessagesResponseDTO
    {
        [DataMember(Name = "clientCommunicationMessages")]
        public ClientMessageDTO[] ClientCommunicationMessages { get; set; }
    }
}
