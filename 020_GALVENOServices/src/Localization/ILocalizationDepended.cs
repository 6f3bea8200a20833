namespace GALVENO.Services.Localization
{
    using System;

    /// <summary>
    /// An object whose texts its owner refreshes when the language changes.
    /// </summary>
    public interface ILocalizationDepended
    {
        /// <summary>
        /// Reads the texts again in the current language.
        /// </summary>
        void OnLocalizationChangedEvent(EventArgs obj);
    }
}
