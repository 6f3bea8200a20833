/*
 * Request carrying a token string and a code string, both sent as plain serialized members.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ApiVerify2FaRequestDTO
    {
        [DataMember()]
        public string Token { get; set; }

        [DataMember()]
        public string Code { get; set; }
    }
}
