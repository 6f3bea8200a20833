/*
 * Returns a client account id together with a list of managed clients in one response.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetManagedClientsResponseDTO
    {
        [DataMember]
        public int ClientAccountId { get; set; }

        [DataMember]
        public ManagedClientDTO[] ManagedClients { get; set; }
    }
}
