namespace GALVENO.Services
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// Version and build information of the running application.
    /// </summary>
    public interface IAppInfoProvider
    {
        /// <summary>
        /// Key of the application (terminal, studio ...).
        /// </summary>
        string ApplicationKey { get; }

        Version Version { get; }

        /// <summary>
        /// The version as shown to the user.
        /// </summary>
        string FullVersionText { get; }

        Color VersionLabelColor { get; }

        /// <summary>
        /// Source branch the build was made from.
        /// </summary>
        string Branch { get; }
    }
}
