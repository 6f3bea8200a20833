using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.Business.Localization
{
    /// <summary>
    /// The strings of the trading terminal module, in the current language.
    /// </summary>
    public interface ITerminalLocalizationRegistry : ILocalizationRegistry
    {
    }
}
