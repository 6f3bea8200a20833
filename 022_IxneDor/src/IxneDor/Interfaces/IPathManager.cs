namespace IxneDor.Interfaces
{
    /// <summary>
    /// Combines and splits paths.
    /// </summary>
    public interface IPathManager
    {
        /// <summary>Combines the parts into one path.</summary>
        string Combine(params string[] paths);

        /// <summary>Returns the directory part of the path.</summary>
        string GetDirectoryName(string path);

        /// <summary>Returns the file name and extension of the path.</summary>
        string GetFileName(string path);
    }
}
