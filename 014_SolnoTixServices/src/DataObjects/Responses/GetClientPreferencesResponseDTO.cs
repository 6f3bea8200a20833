/*
 * Wraps a list of client preferences, serialized under the camel-case name clientPreferences.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetClientPreferencesResponseDto
    {
        [DataMember(Name = "clientPreferences")]
        public ClientPreferenceDTO[] ClientPreferences { get; set; }
    }
}
