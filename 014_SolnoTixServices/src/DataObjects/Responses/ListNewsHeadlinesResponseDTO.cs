/*
 * Wraps a list of news headlines.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ListNewsHeadlinesResponseDTO
    {
        [DataMember]
        public NewsDTO[] Headlines { get; set; }
    }
}
