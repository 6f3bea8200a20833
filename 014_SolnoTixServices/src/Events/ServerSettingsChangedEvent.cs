/*
 * Pub/sub event that carries the changed server settings object.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Settings;

namespace SolnoTix.Services.Events
{
    public class ServerSettingsChangedEvent : CiPubSubEvent<IServerSettings>
    {}
}
