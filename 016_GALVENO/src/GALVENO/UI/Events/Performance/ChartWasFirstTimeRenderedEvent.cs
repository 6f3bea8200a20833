/*
 * Declares a CiPubSubEvent type with an untyped object payload and no members of its own.
 */
namespace GALVENO.UI.Events.Performance
{
    using GALVENO.Services.CiPrism;

    public class ChartWasFirstTimeRenderedEvent : CiPubSubEvent<object>
    {
    }
}
