/*
 * Builds the branded WPF application object. The constructor loads a config, taken from a
 * Config.xml beside the executable when that file exists and parses, or else from the embedded
 * branding config. It then sets up the PathProvider with that brand and the "Portable" app
 * setting, runs the storage fixes for the brand, and only then initializes the shared
 * Configuration. Version, version-label color and icon are resolved lazily and cached in static
 * fields, so every instance shares them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using GALVENO.Services.Storage;
using GALVENO.Services.Storage.Branding;
using GALVENO.UI.Core;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using Color = System.Windows.Media.Color;
using Config = SolnoTix.Services.Config;

namespace SolnoTix.UI.Core
{
    public abstract class BrandedApplication : CiApplication, IBrandedApplication
    {
        /// <summary>
        /// Nullable, so that "not computed yet" differs from any real color; it is filled on the
        /// first read of VersionLabelColor.
        /// </summary>
        private static Color? _versionLabelColor;
        private static Icon _appIcon;

        protected PathProvider PathProvider { get; }

        /// <summary>
        /// A FakeVersion in the default config that parses as a version overrides the assembly
        /// version; otherwise the base version is used.
        /// </summary>
        public override Version Version => GetFakeVersion() ?? base.Version;
               
        public override Color VersionLabelColor
        {
            get
            {
                if (!_versionLabelColor.HasValue)
                {
                    _versionLabelColor = GetVersionColor();
                }
                return _versionLabelColor.Value;
            }
        }

        public static Icon AppIcon => _appIcon ?? (_appIcon = BrandingResources.Resources.icon);
        public IConfiguration Configuration { get; }
        /// <summary>
        /// Gives an empty string rather than null when no configuration is set.
        /// </summary>
        public string Broker => Configuration?.Brand ?? string.Empty;

        public override string Branch => Configuration.Branch;

        protected BrandedApplication()
        {
            var config = LoadConfig();
            // PathProvider needs the brand before StorageUtility.DoFixes runs, and
            // Config.Initialize comes last with the same config. Only the exact text "True" turns
            // portable mode on; "true" or a missing key leaves it off.
            PathProvider = new PathProvider
            {
                IsPortable = System.Configuration.ConfigurationManager.AppSettings.Get("Portable") == "True",
                Brand = config.Brand
            };
            StorageUtility.DoFixes(PathProvider.Brand, PathProvider.IsPortable);
            Configuration = Config.Initialize(config);
        }

        private static Config LoadConfig()
        {
            try
            {
                // Any failure while reading or parsing the local file is written to the console,
                // and the embedded config is used instead.
                var fakeConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml");
                if (File.Exists(fakeConfigPath))
                {
                    return Config.Create(File.ReadAllText(fakeConfigPath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fail load fake config {0}", ex);
            }

            return Config.Create(BrandingResources.Resources.Config);
        }

        private static Version GetFakeVersion()
        {
            Version version;
            // TryParse leaves version null when FakeVersion is null, empty or malformed, which
            // makes the Version getter fall back to the base version.
            Version.TryParse(Config.Default.FakeVersion, out version);
            return version;
        }

        private static Color GetVersionColor()
        {
            var resource = GetResourceStream(new Uri("pack://application:,,,/SolnoTix.UI;component/logo.png", UriKind.RelativeOrAbsolute));
            if (resource == null) return Colors.White;

            using (var bitmap = new Bitmap(resource.Stream))
            {
                // Samples the logo pixel at (30, 30): a brightness above 0.6 gives a black label
                // and anything darker gives white. A missing logo resource also gives white.
                return bitmap.GetPixel(30, 30).GetBrightness() > 0.6 ? Colors.Black : Colors.White;
            }
        }
    }
}
