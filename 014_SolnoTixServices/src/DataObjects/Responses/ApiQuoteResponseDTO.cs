/*
 * Quote result: the quote id, with its status and status reason held as plain integers.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ApiQuoteResponseDTO
    {
        [DataMember()]
        public int QuoteId { get; set; }

        [DataMember()]
        public int Status { get; set; }

        [DataMember()]
        public int StatusReason { get; set; }
    }
}
