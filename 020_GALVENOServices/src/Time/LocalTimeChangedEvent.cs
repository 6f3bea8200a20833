namespace GALVENO.Services.Time
{
    using System;

    using GALVENO.Services.CiPrism;

    /// <summary>
    /// Published with the new local time when the application's time zone changes.
    /// </summary>
    public class LocalTimeChangedEvent : CiPubSubEvent<DateTime>
    {
    }
}
