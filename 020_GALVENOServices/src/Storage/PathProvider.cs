namespace GALVENO.Services.Storage
{
    using System;
    using System.IO;

    /// <summary>
    /// Keeps the files under the user's application data folder, or, when portable, in a Data
    /// folder beside the executable: in the company folder, one folder per brand (the layout that
    /// StorageUtility.DoFixes moves older installations to).
    /// </summary>
    public class PathProvider : IPathProvider
    {
        /// <summary>
        /// The company folder that holds the brand folders.
        /// </summary>
        public const string CompanyFolderName = "ATPro";

        private const string PortableFolderName = "Data";
        private const string LogsFolderName = "Logs";
        private const string ScheduledPackageFolderName = "ScheduledPackage";

        /// <inheritdoc/>
        public string Brand { get; set; }

        /// <inheritdoc/>
        public bool IsPortable { get; set; }

        /// <summary>
        /// The folder that holds the company folder.
        /// </summary>
        public string RootPath
        {
            get
            {
                return this.IsPortable
                    ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PortableFolderName)
                    : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
        }

        /// <inheritdoc/>
        public string BrokerPath => Path.Combine(this.RootPath, CompanyFolderName, this.Brand ?? string.Empty);

        /// <inheritdoc/>
        public string LogsFolderPath => Path.Combine(this.BrokerPath, LogsFolderName);

        /// <inheritdoc/>
        public string ScheduledPackageFolderPath => Path.Combine(this.BrokerPath, ScheduledPackageFolderName);

        /// <inheritdoc/>
        public string GetBrokerRelativePath(string path)
        {
            var root = this.BrokerPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (path == null || !path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return path;
            }

            return path.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
