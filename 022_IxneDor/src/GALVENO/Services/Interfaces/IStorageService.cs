using GALVENO.Services.Storage;

namespace GALVENO.Services.Interfaces
{
    /// <summary>
    /// Keeps named text files in the application's folders; the path builder maps each folder
    /// type to a directory.
    /// </summary>
    public interface IStorageService
    {
        /// <summary>
        /// Gets or sets the path builder that gives the directory of each folder type.
        /// </summary>
        IPathBuilder PathBuilder { get; set; }

        /// <summary>
        /// Reads the file of the name in the folder; null when there is none.
        /// </summary>
        string LoadText(string name, FolderType folder);

        /// <summary>
        /// Writes the text to the file of the name in the folder, creating the folder when missing.
        /// </summary>
        void SaveText(string name, FolderType folder, string text);

        /// <summary>
        /// Appends the text to the file of the name in the folder, creating both when missing.
        /// </summary>
        void AppendText(string name, FolderType folder, string text);

        /// <summary>
        /// Deletes the file of the name in the folder; a missing file is no error.
        /// </summary>
        void DeleteFile(string name, FolderType folder);

        /// <summary>
        /// Returns whether the file of the name exists in the folder.
        /// </summary>
        bool FileExists(string name, FolderType folder);

        /// <summary>
        /// Returns the names (relative to the folder) of the files that match the pattern.
        /// </summary>
        string[] ListFiles(FolderType folder, string searchPattern, bool recursive);

        /// <summary>
        /// Returns whether the name can be a file name.
        /// </summary>
        bool IsValidFileName(string name);

        /// <summary>
        /// Returns whether the name can be used for a new file in the folder: a valid file name no file has yet.
        /// </summary>
        bool ValidateFileName(string name, FolderType folder);
    }
}
