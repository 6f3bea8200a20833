/*
 * Reply to a client communication, identified by its id, recording whether the client accepted it.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ClientMessageAcceptReplyDTO
    {
        [DataMember]
        public int ClientCommunicationId { get; set; }

        [DataMember]
        public bool Accepted { get; set; }
    }
}
