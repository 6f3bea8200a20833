/*
 * Adds a serialized culture Code to the common lookup fields.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiCultureLookupDTO : ApiLookupDTO
    {
        [DataMember]
        public string Code { get; set; }
    }
}
