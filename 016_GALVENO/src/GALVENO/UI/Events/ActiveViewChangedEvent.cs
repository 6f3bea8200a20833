/*
 * Declares a CiPubSubEvent type whose payload is an untyped object; it adds no members.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;

    public class ActiveViewChangedEvent : CiPubSubEvent<object>
    {
    }
}
