/*
 * Data-contract shape of the feedback reply: a success flag, plus a response message that Submit
 * uses as the error text when Success is false.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.Feedback
{
    [DataContract]
    public class FeedbackSubmitResponseDTO
    {
        [DataMember]
        public bool Success
        {
            get; set;
        }
        [DataMember]
        public string Response
        {
            get;
            set;
        }
    }
}
