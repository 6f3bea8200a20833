/*
 * Request asking for several client preferences at once; its Key member is an array of keys.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class GetClientPreferencesRequestDto
    {
        [DataMember()]
        public string[] Key { get; set; }
    }
}
