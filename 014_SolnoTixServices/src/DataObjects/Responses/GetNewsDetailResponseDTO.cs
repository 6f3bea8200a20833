/*
 * Wraps the detail of one news item.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetNewsDetailResponseDTO
    {
        [DataMember]
        public NewsDetailDTO NewsDetail { get; set; }
    }
}
