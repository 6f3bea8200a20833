/*
 * Localization registry for the terminal that loads its strings from this assembly's embedded
 * Localization.xml resource through XmlLocalizationLoader, mapped onto LocalizationObject.
 */
namespace SolnoTix.TerminalModule.Business.Localization
{
    using GALVENO.Services.Localization;



    using Prism.Events;



    /// <summary>
    /// Terminal's localization provider.
    /// </summary>
    public class TerminalLocalizationRegistry : LocalizationRegistry, ITerminalLocalizationRegistry
    {
        public TerminalLocalizationRegistry(IEventAggregator eventAggregator, ILocalizationService service)
            : base(eventAggregator, service, new XmlLocalizationLoader(typeof(TerminalLocalizationRegistry).Assembly, ".Business.Localization.Localization.xml", typeof(LocalizationObject)))
        {
        }
    }
}
