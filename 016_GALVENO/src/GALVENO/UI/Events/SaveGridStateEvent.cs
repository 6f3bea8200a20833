/*
 * Declares a CiPubSubEvent type whose payload is a GridState; it adds no members.
 */
namespace GALVENO.UI.Events
{
    using GALVENO.Services.CiPrism;
    using SolnoTix.Controls;

    public class SaveGridStateEvent : CiPubSubEvent<GridState>
    {
    }
}
