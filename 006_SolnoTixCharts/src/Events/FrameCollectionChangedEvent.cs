/*
 * Declares internal publish/subscribe events whose payloads are an IFrame array, an untyped object
 * and an int.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Events
{    
    internal class FrameCollectionChangedEvent : CiPubSubEvent<IFrame[]> { }
    internal class RedrawRequestedEvent : CiPubSubEvent<object> { }
    internal class SurfaceMovedEvent : CiPubSubEvent<int> { }
}
