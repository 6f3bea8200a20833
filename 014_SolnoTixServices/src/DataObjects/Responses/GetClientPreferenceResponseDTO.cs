/*
 * Wraps the single client preference returned by a lookup.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetClientPreferenceResponseDTO
    {
        [DataMember]
        public ClientPreferenceDTO ClientPreference { get; set; }
    }
}
