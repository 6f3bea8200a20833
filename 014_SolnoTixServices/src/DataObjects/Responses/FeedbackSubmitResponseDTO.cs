/*
 * Data contract reporting whether a feedback submission succeeded, alongside a response string.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class FeedbackSubmitResponseDTO
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Response { get; set; }
    }
}
