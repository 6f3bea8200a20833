namespace GALVENO.Services.Localization
{
    using System;

    using GALVENO.Services.CiPrism;

    /// <summary>
    /// Published when the current language changes, so that shown texts are read again.
    /// </summary>
    public class LocalizationChangedEvent : CiPubSubEvent<EventArgs>
    {
    }
}
