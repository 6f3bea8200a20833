namespace GALVENO.Services.Storage
{
    using System;
    using System.IO;

    /// <summary>
    /// Keeps the files under the user's application data folder, in a folder named after the brand,
    /// or, when portable, in a Data folder beside the executable.
    /// </summary>
    public class PathProvider : IPathProvider
    {
        private const string PortableFolderName = "Data";
        private const string LogsFolderName = "Logs";
        private const string ScheduledPackageFolderName = "ScheduledPackage";

        /// <inheritdoc/>
        public string Brand { get; set; }

        /// <inheritdoc/>
        public bool IsPortable { get; set; }

        /// <inheritdoc/>
        public string BrokerPath
        {
            get
            {
                return this.IsPortable
                    ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PortableFolderName, this.Brand ?? string.Empty)
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), this.Brand ?? string.Empty);
            }
        }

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
