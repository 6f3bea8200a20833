namespace GALVENO.Services.Storage
{
    /// <summary>
    /// Gives the folder of each FolderType; builders differ in where they put them (global, per
    /// user, per client account).
    /// </summary>
    public interface IPathBuilder
    {
        /// <summary>
        /// The full path of the folder, created if it does not exist yet.
        /// </summary>
        string GetFolderPath(FolderType folderType);
    }
}
