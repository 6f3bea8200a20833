/*
 * Empty data contract returned for a profile delete; it carries no members.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class DeleteProfileResponseDTO
    {
    }
}
