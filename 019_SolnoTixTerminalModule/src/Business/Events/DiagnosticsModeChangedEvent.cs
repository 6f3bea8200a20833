/*
 * Signals a change of diagnostics mode with an untyped object payload.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class DiagnosticsModeChangedEvent : CiPubSubEvent<object>
    {
    }
}
