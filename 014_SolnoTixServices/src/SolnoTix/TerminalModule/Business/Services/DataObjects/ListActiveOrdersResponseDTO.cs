/*
 * Response contract returning the active orders as an array.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ListActiveOrdersResponseDTO
    {
        [DataMember]
        public ApiActiveOrderDTO[] ActiveOrders { get; set; }
    }
}
