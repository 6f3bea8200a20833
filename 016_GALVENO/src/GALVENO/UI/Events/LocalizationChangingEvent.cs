namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;

    /// <summary>
    /// Published before the language changes, with the language about to be used.
    /// </summary>
    public class LocalizationChangingEvent : CiPubSubEvent<LocalizationChangingEventArgs>
    {
    }
}
