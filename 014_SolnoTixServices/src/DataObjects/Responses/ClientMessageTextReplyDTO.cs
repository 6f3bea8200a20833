/*
 * Reply to a client communication, identified by its id, carrying a free-text answer in
 * OtherResponse.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ClientMessageTextReplyDTO
    {
        [DataMember]
        public int ClientCommunicationId { get; set; }

        [DataMember]
        public string OtherResponse { get; set; }
    }
}
