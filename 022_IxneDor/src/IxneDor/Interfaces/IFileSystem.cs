namespace IxneDor.Interfaces
{
    /// <summary>
    /// Gives access to files, directories and paths.
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        /// Gets the file operations.
        /// </summary>
        IFileManager File { get; }

        /// <summary>
        /// Gets the directory operations.
        /// </summary>
        IDirectoryManager Directory { get; }

        /// <summary>
        /// Gets the path operations.
        /// </summary>
        IPathManager Path { get; }
    }
}
