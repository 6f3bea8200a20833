using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    /// <summary>
    /// An open position as the open-position calls return it. The client reads its positions from
    /// the streams, not from these replies, so no field of it is read here; the serializer skips
    /// the members it has no property for.
    /// </summary>
    [DataContract]
    public class ApiOpenPositionDTO
    {
    }
}
