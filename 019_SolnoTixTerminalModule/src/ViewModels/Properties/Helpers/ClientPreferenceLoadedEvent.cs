using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    /// <summary>
    /// An event to indicate that user's preferences has been loaded.
    /// </summary>
    public class ClientPreferenceLoadedEvent : PubSubEvent<IClientPreferenceSettings>
    {
    }
}
