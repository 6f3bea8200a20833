/*
 * Declares public publish/subscribe events: typed argument classes for handler changes, context
 * menu requests and cursor moves, a long for drawing preparation, and an object for zoom settings.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Charts.Events.Arguments;

namespace SolnoTix.Charts.Events
{    
    public class ChangeEventHandlerEvent : CiPubSubEvent<ChangeEventHandlerEventArgs> { }
    public class ContextMenuRequestedEvent : CiPubSubEvent<ContextMenuRequestedEventArgs> { }
    public class PrepareForDrawingRequestedEvent : CiPubSubEvent<long> { }
    public class ZoomSettingsChangedEvent : CiPubSubEvent<object> { }
    public class CursorPositionChangedEvent : CiPubSubEvent<CursorPositionChangedEventArgs> { }
}
