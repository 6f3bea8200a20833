namespace GALVENO.Services.Storage
{
    using System.IO;

    /// <summary>
    /// One file stored in a package.
    /// </summary>
    public interface IPackagePart
    {
        /// <summary>
        /// Gets the part's path inside the package (its part URI, starting with '/').
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Opens the part's content.
        /// </summary>
        Stream GetStream();
    }
}
