/*
 * Response pairing the stop leg result and the limit leg result of an if-done order.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ApiIfDoneResponseDTO
    {
        [DataMember()]
        public ApiOrderResponseDTO Stop { get; set; }

        [DataMember()]
        public ApiOrderResponseDTO Limit { get; set; }
    }
}
