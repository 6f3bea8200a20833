namespace GALVENO.Services.Storage
{
    /// <summary>
    /// The root folders of the application's files for the brand in use.
    /// </summary>
    public interface IPathProvider
    {
        /// <summary>
        /// The brand whose folder holds the files.
        /// </summary>
        string Brand { get; }

        /// <summary>
        /// True when the files are kept beside the executable instead of in the user's profile.
        /// </summary>
        bool IsPortable { get; }

        /// <summary>
        /// The folder of the brand, the root of every other folder.
        /// </summary>
        string BrokerPath { get; }

        string LogsFolderPath { get; }

        /// <summary>
        /// Where a package waits to be imported at the next start.
        /// </summary>
        string ScheduledPackageFolderPath { get; }

        /// <summary>
        /// The path relative to BrokerPath; a path outside it is returned unchanged.
        /// </summary>
        string GetBrokerRelativePath(string path);
    }
}
