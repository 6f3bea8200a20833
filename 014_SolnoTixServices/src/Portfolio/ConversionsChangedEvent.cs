namespace SolnoTix.Services.Portfolio
{
    using System;

    using GALVENO.Services.CiPrism;
    using GALVENO.UI.Events;

    /// <summary>
    /// Represents a conversion changed event.
    /// </summary>
    public class ConversionsChangedEvent : CiPubSubEvent<EventArgs>
    {
    }
}
