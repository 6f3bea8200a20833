/*
 * Declares a CiPubSubEvent type whose payload is an IAnalytics instance; it adds no members.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;
    using GALVENO.UI.Interfaces;

    public class AnalyticsHappenedEvent : CiPubSubEvent<IAnalytics>
    {
    }
}
