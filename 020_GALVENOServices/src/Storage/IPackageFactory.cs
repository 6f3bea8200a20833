namespace GALVENO.Services.Storage
{
    /// <summary>
    /// Opens and creates package files.
    /// </summary>
    public interface IPackageFactory
    {
        /// <summary>
        /// Opens an existing package for reading.
        /// </summary>
        IPackage OpenRead(string fileName);

        /// <summary>
        /// Creates a new package, replacing any file of that name.
        /// </summary>
        IPackage Create(string fileName);

        /// <summary>
        /// Opens the package, or creates it when the file does not exist.
        /// </summary>
        IPackage CreateOrOpen(string fileName);
    }
}
