/*
 * Declares a CiPubSubEvent type whose payload is a ViewType value; it adds no members.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;
    using GALVENO.UI.Core;

    public class ViewOpenedEvent : CiPubSubEvent<ViewType>
    {
    }
}
