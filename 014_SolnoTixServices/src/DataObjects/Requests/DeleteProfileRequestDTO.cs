/*
 * Request naming, by integer id, the profile to delete.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class DeleteProfileRequestDTO
    {
        [DataMember()]
        public int Id { get; set; }
    }
}
