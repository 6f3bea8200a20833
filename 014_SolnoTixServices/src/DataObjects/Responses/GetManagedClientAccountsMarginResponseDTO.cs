/*
 * Wraps the margin details of each managed client account.
 */
using System.Runtime.Serialization;

using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetManagedClientAccountsMarginResponseDTO
    {
        [DataMember]
        public ManagedClientAccountMarginDTO[] ClientAccountsMargin { get; set; }
    }
}
