/*
 * Holds two small request types: one asks for a two-factor code for a contact id, the other
 * carries a code to verify.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class Api2FaCodeRequestDTO
    {
        [DataMember()]
        public int ContactId { get; set; }
    }

    [DataContract()]
    public class ApiTokenVerificationRequestDTO
    {
        [DataMember()]
        public string Code { get; set; }
    }
}
