using System.Drawing;
using System.Globalization;
using System.Resources;

namespace SolnoTix.BrandingResources
{
    /// <summary>
    /// The brand's embedded resources (its configuration XML, theme name and application icon), read
    /// from the "SolnoTix.BrandingResources.Resources" resources of this assembly, as a resx designer
    /// class reads them. An assembly built without the brand's resources gives null for each.
    /// </summary>
    public static class Resources
    {
        private const string ResourcesName = "SolnoTix.BrandingResources.Resources";

        private static ResourceManager _resourceManager;

        /// <summary>
        /// Gets the resource manager of the brand's resources.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager(ResourcesName, typeof(Resources).Assembly);
                }

                return _resourceManager;
            }
        }

        /// <summary>
        /// Gets or sets the culture the resources are looked up for; null is the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets the brand's configuration XML (read by <c>Config.Create</c>).
        /// </summary>
        public static string Config => IsPacked ? ResourceManager.GetString("Config", Culture) : null;

        /// <summary>
        /// Gets the name of the brand's default theme.
        /// </summary>
        public static string Theme => IsPacked ? ResourceManager.GetString("Theme", Culture) : null;

        /// <summary>
        /// Gets the brand's application icon.
        /// </summary>
        public static Icon icon => IsPacked ? (Icon)ResourceManager.GetObject("icon", Culture) : null;

        private static bool IsPacked => typeof(Resources).Assembly.GetManifestResourceInfo(ResourcesName + ".resources") != null;
    }
}
