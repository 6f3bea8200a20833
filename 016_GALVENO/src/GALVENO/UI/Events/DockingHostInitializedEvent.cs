/*
 * Declares a CiPubSubEvent type whose payload is an IDockingHost instance; it adds no members.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.UI.Core;
    using GALVENO.Services.CiPrism;
    using GALVENO.UI.Docking;

    public class DockingHostInitializedEvent : CiPubSubEvent<IDockingHost>
    {
    }
}
