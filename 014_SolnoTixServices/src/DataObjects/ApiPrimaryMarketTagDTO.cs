/*
 * A market tag that holds child tags, serialized under the lowercase member name children.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiPrimaryMarketTagDTO : ApiMarketTagDTO
    {
        public ApiPrimaryMarketTagDTO()
        {
            // Starts with an empty array, so a newly constructed tag reports zero children rather
            // than null.
            Children=new ApiMarketTagDTO[0];
       }

        [DataMember(Name="children")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "SanitizeObject requires arrays (not enumerable)")]
        public ApiMarketTagDTO[] Children { get; set; }
    }
}
