/*
 * Pairs an optional stop order and an optional limit order; the explicit interface getters return
 * the same objects typed as attached order details.
 */
using System.Runtime.Serialization;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiIfDoneDTO : IIfDone
    {
        [DataMember]
        public ApiStopLimitOrderDTO Stop { get; set; }

        [DataMember]
        public ApiStopLimitOrderDTO Limit { get; set; }

        IAttachedOrderDetails IIfDone.Stop { get { return Stop; } }

        IAttachedOrderDetails IIfDone.Limit { get { return Limit; } }
    }
}
