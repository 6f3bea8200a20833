/*
 * Publishes the current array of alerts when the alert list changes.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.TerminalModule.Business.Alerts;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class AlertListChangedEvent : CiPubSubEvent<Alert[]>
    {
    }
}
