// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the localization manager.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Gives the controls their localized strings; a derived manager set as Manager supplies them.
    /// </summary>
    public class LocalizationManager
    {
        /// <summary>
        /// The manager the controls ask.
        /// </summary>
        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        /// <summary>
        /// The localized string of a key, or null when there is none.
        /// </summary>
        public virtual string GetStringOverride(string key) => null;
    }
}
