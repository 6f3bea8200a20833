namespace GALVENO.Services.Interfaces
{
    using GALVENO.Services.Storage;

    /// <summary>
    /// Reads and writes files by name in the folders of a path builder. A key is the file name
    /// inside the folder (a full path is used as it is).
    /// </summary>
    public interface IStorageService
    {
        /// <summary>
        /// The builder that gives the folders; it can be switched (for instance to the shared folders).
        /// </summary>
        IPathBuilder PathBuilder { get; set; }

        /// <summary>
        /// The text of the file, or null when there is no such file.
        /// </summary>
        string LoadText(string key, FolderType folderType);

        /// <summary>
        /// Writes the text, replacing the file.
        /// </summary>
        void SaveText(string key, FolderType folderType, string text);

        /// <summary>
        /// Adds the text at the end of the file, creating it if needed.
        /// </summary>
        void AppendText(string key, FolderType folderType, string text);

        /// <summary>
        /// Stores the object as XML.
        /// </summary>
        void Save<T>(string key, FolderType folderType, T value);

        /// <summary>
        /// The object read back from XML, or the default when there is no such file.
        /// </summary>
        T Load<T>(string key, FolderType folderType);

        bool FileExists(string key, FolderType folderType);

        /// <summary>
        /// Deletes the file if it exists.
        /// </summary>
        void DeleteFile(string key, FolderType folderType);

        /// <summary>
        /// The files of the folder that match the pattern: their file names (the keys) when
        /// namesOnly, otherwise their full paths.
        /// </summary>
        string[] ListFiles(FolderType folderType, string searchPattern, bool namesOnly);

        /// <summary>
        /// True for a non-empty name without characters that a file name can't hold.
        /// </summary>
        bool IsValidFileName(string name);

        /// <summary>
        /// True when the name is valid and makes a valid path in the folder; throws as
        /// Path.GetFullPath does for a path that is too long or malformed.
        /// </summary>
        bool ValidateFileName(string name, FolderType folderType);

        /// <summary>
        /// The name without the characters a file name can't hold.
        /// </summary>
        string RemoveInvalidCharacters(string name);
    }
}
