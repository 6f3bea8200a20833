using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using Microsoft.Win32;

namespace IxneDor.SystemEnvironment
{
    /// <summary>
    /// What the application knows of the machine it runs on: the system, the installed .NET
    /// Framework versions and the paths it uses. Written to the log folder at start.
    /// </summary>
    public class EnvironmentInfo
    {
        private const string FrameworkSetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";
        private static readonly Lazy<EnvironmentInfo> Current = new Lazy<EnvironmentInfo>(Create);

        /// <summary>
        /// Initializes an empty instance, for serializers.
        /// </summary>
        public EnvironmentInfo()
        {
            this.FrameworksVersions = new List<FrameworkVersionInfo>();
            this.Paths = new List<NameValuePair>();
        }

        /// <summary>
        /// Gets or sets the operating system.
        /// </summary>
        public OperatingSystemInfo OSVersion { get; set; }

        /// <summary>
        /// Gets or sets the .NET Framework versions installed.
        /// </summary>
        public List<FrameworkVersionInfo> FrameworksVersions { get; set; }

        /// <summary>
        /// Gets or sets the named paths the application uses.
        /// </summary>
        public List<NameValuePair> Paths { get; set; }

        /// <summary>
        /// Returns the information of this machine, read once per process.
        /// </summary>
        public static EnvironmentInfo GetCurrent()
        {
            return Current.Value;
        }

        private static EnvironmentInfo Create()
        {
            var info = new EnvironmentInfo { OSVersion = OperatingSystemInfo.GetCurrent() };
            info.FrameworksVersions.AddRange(ReadFrameworkVersions().Select(e => new FrameworkVersionInfo { Version = e }));
            info.Paths.Add(new NameValuePair("Application Directory", AppDomain.CurrentDomain.BaseDirectory));
            return info;
        }

        /// <summary>
        /// Reads the versions from the framework setup keys of the registry; none where there is no registry.
        /// </summary>
        private static IEnumerable<string> ReadFrameworkVersions()
        {
            var versions = new List<string>();
            try
            {
                using (var ndp = Registry.LocalMachine.OpenSubKey(FrameworkSetupKey))
                {
                    if (ndp == null)
                    {
                        return versions;
                    }

                    foreach (var name in ndp.GetSubKeyNames().Where(e => e.StartsWith("v", StringComparison.Ordinal)))
                    {
                        using (var key = ndp.OpenSubKey(name))
                        {
                            AddVersion(versions, key);
                            using (var full = key?.OpenSubKey("Full"))
                            {
                                AddVersion(versions, full);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // No readable registry: the list stays as far as it was read.
            }

            return versions;
        }

        private static void AddVersion(List<string> versions, RegistryKey key)
        {
            var version = key?.GetValue("Version") as string;
            if (!string.IsNullOrEmpty(version))
            {
                versions.Add(version);
            }
        }
    }
}
