/*
 * Data contract whose only serialized member is an array of NewsDTO headlines.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ListNewsHeadlinesResponseDTO
    {
        [DataMember]
        public NewsDTO[] Headlines { get; set; }
    }
}
