using System.Globalization;
using System.Resources;

namespace CydaFen.DeveloperModule.Properties
{
    /// <summary>
    /// The studio's embedded resources (code package templates, the empty trade data database,
    /// the system workspaces), read from the "CydaFen.DeveloperModule.Properties.Resources"
    /// resources of this assembly, as a resx designer class reads them.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        /// <summary>
        /// Gets the resource manager of the studio's resources.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("CydaFen.DeveloperModule.Properties.Resources", typeof(Resources).Assembly);
                }

                return _resourceManager;
            }
        }

        /// <summary>
        /// Gets or sets the culture the resources are looked up for; null is the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets the empty trade data database that a new studio data folder starts from, or null
        /// when the assembly carries no packed database (the store is then built from its script).
        /// </summary>
        internal static byte[] TradeData_db
        {
            get
            {
                if (typeof(Resources).Assembly.GetManifestResourceInfo("CydaFen.DeveloperModule.Properties.Resources.resources") == null)
                {
                    return null;
                }

                return (byte[])ResourceManager.GetObject("TradeData_db", Culture);
            }
        }
    }
}
