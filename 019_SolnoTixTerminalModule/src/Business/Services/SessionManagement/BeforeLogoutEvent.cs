/*
 * Event type that Logout passes to CanChangeSession before a non-silent logout.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
    public class BeforeLogoutEvent: BeforeSessionChangingEvent
    {
    }
}
