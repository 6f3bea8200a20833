/*
 * Declares a CiPubSubEvent type with an untyped object payload and no members of its own.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;
    
    public class WorkspaceListChangedEvent : CiPubSubEvent<object>
    {
    }
}
