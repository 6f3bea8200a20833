using IxneDor.Interfaces.Localization;

namespace AT.Brand.Forex.Localization
{
    /// <summary>
    /// The forex brand's own texts (the disclaimer dialogs).
    /// </summary>
    public interface IForexLocalizationRegistry : ILocalizationRegistry
    {
    }
}
