namespace GALVENO.Services.Storage
{
    using IxneDor.Interfaces;

    /// <summary>
    /// Folders shared by every user of the brand: each one under the Common folder.
    /// </summary>
    public class CommonPathBuilder : PathBuilder
    {
        public CommonPathBuilder(IFileSystem fileSystem, IPathProvider pathProvider)
            : base(fileSystem, pathProvider)
        {
        }

        /// <inheritdoc/>
        protected override string GetSubfolderPath(FolderType folderType)
        {
            return folderType == FolderType.Common
                ? FolderType.Common.ToString()
                : this.FileSystem.Path.Combine(FolderType.Common.ToString(), base.GetSubfolderPath(folderType));
        }
    }
}
