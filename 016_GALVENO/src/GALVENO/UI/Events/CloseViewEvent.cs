/*
 * Declares a CiPubSubEvent type whose payload is the DockableViewModel concerned; it adds no
 * members.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;
    using GALVENO.UI.ViewModels.Panels;

    public class CloseViewEvent : CiPubSubEvent<DockableViewModel>
    {
    }
}
