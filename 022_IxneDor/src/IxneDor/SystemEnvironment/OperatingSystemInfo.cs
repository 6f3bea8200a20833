using System;

namespace IxneDor.SystemEnvironment
{
    /// <summary>
    /// The operating system the application runs on.
    /// </summary>
    public class OperatingSystemInfo
    {
        /// <summary>
        /// Gets or sets the product name of the system, for example "Microsoft Windows NT".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the full version text of the system.
        /// </summary>
        public string VersionString { get; set; }

        /// <summary>
        /// Gets or sets the version number of the system.
        /// </summary>
        public string WindowsVersion { get; set; }

        /// <summary>
        /// Gets or sets the architecture, "x64" or "x86".
        /// </summary>
        public string Architecture { get; set; }

        /// <summary>
        /// Gets or sets the installed service pack; empty when there is none.
        /// </summary>
        public string ServicePack { get; set; }

        /// <summary>
        /// Reads the information of the running system.
        /// </summary>
        public static OperatingSystemInfo GetCurrent()
        {
            var os = Environment.OSVersion;
            return new OperatingSystemInfo
            {
                Name = os.Platform == PlatformID.Win32NT ? "Microsoft Windows NT" : os.Platform.ToString(),
                VersionString = os.VersionString,
                WindowsVersion = os.Version.ToString(),
                Architecture = Environment.Is64BitOperatingSystem ? "x64" : "x86",
                ServicePack = os.ServicePack
            };
        }
    }
}
