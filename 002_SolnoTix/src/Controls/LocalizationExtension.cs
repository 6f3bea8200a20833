/*
 * Supplies the base localization markup extension with its source, the application-wide
 * "Localization" resource, passing constructor arguments straight through.
 */
using System.Windows;

namespace SolnoTix.Controls {
    public class LocalizationExtension : LocalizationExtensionBase {
        private static object _source;
        public LocalizationExtension() {}
        public LocalizationExtension(string path) : base(path) {}
        public LocalizationExtension(string path, bool ignoreAutomationId, string converter) : base(path, ignoreAutomationId, converter) {}
        /// <summary>
        /// Looked up on first use and kept in a static field shared by every instance.
        /// </summary>
        protected override object Source => _source ?? (_source = Application.Current.FindResource("Localization"));
    }
}
