/*
 * Declares a CiPubSubEvent whose payload pairs ModelId with KpiTicket. Both are settable Guids
 * that default to Guid.Empty until the publisher assigns them.
 */
namespace GALVENO.UI.Events.Performance
{
    using System;
    using GALVENO.Services.CiPrism;

    public class KpiTicketAssignEvent : CiPubSubEvent<KpiTicketAssignEventArgs>
    {
    }

    public class KpiTicketAssignEventArgs
    {
        public Guid ModelId { get; set; }

        public Guid KpiTicket { get; set; }
    }
}
