/*
 * Identifies an account holder by party id and name, serialized under lowercase member names.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class AccountHolderDTO
    {
        [DataMember(Name = "partyId")]
        public int PartyId {get; set;}

        [DataMember(Name="name")]
        public string Name {get; set;}
    }
}
