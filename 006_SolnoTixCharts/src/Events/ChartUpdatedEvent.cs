/*
 * Declares three publish/subscribe event types, each carrying an untyped object payload and adding
 * no members of its own.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Charts.Events
{
    public class DrawCandlesLayerEvent : CiPubSubEvent<object> { }
    public class InvalidateChartAreasEvent : CiPubSubEvent<object> { }
    public class YCentralOffsetChangedEvent : CiPubSubEvent<object> { }
}
