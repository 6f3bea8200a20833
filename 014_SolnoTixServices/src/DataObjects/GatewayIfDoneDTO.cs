/*
 * Pairs an optional stop and limit order attached to a gateway order.
 */
using SolnoTix.Interfaces;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class GatewayIfDoneDTO : IIfDone
    {
        #region IIfDone
        [DataMember]
        public GatewayStopLimitOrderDTO Stop { get; set; }
        [DataMember]
        public GatewayStopLimitOrderDTO Limit { get; set; }
        #endregion

        /// <summary>
        /// Explicit interface members hand the concrete gateway orders to IIfDone callers as
        /// IAttachedOrderDetails, while the serialized properties keep their concrete type.
        /// </summary>
        IAttachedOrderDetails IIfDone.Stop { get { return Stop; } }
        IAttachedOrderDetails IIfDone.Limit { get { return Limit; } }
    }
}
