/*
 * Holds the allocation profiles returned in one response as an array; nothing initialises it, so
 * it is null until set or deserialized.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class AllocationProfilesResponseDTO
    {
        [DataMember]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public AllocationProfileDTO[] AllocationProfiles { get; set; }
    }
}
