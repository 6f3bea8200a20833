namespace IxneDor.Interfaces
{
    /// <summary>
    /// Creates, lists, copies, moves and deletes directories.
    /// </summary>
    public interface IDirectoryManager
    {
        /// <summary>Returns whether the directory exists.</summary>
        bool Exists(string path);

        /// <summary>Returns whether the directory holds any file or directory.</summary>
        bool HasItems(string path);

        /// <summary>Creates the directory and its parents.</summary>
        void CreateDirectory(string path);

        /// <summary>Creates a new empty directory under the temporary folder and returns its path.</summary>
        string CreateTemporaryDirectory();

        /// <summary>Deletes the directory, with its content when <paramref name="recursive"/> is set.</summary>
        void Delete(string path, bool recursive);

        /// <summary>Returns the paths of the files in the directory.</summary>
        string[] GetFiles(string path);

        /// <summary>Returns the paths of the files in the directory that match the pattern.</summary>
        string[] GetFiles(string path, string searchPattern);

        /// <summary>Moves the directory.</summary>
        void Move(string sourceDirName, string destDirName);

        /// <summary>Copies the directory with its files and subdirectories, replacing existing files when <paramref name="overwrite"/> is set.</summary>
        void Copy(string sourceDirName, string destDirName, bool overwrite);
    }
}
