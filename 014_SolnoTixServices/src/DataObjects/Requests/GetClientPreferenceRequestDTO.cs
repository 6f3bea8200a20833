/*
 * Request asking for one client preference by its string key.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class GetClientPreferenceRequestDTO
    {
        [DataMember()]
        public string Key { get; set; }
    }
}
