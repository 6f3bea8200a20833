namespace GALVENO.Services.Storage
{
    using System.Reflection;

    using IxneDor.Interfaces;

    /// <summary>
    /// The global folders: each FolderType is a subfolder of the brand folder, named after the
    /// FolderType. A builder made for an assembly puts them in that application's folder (named
    /// after the brand when the assembly carries AssemblyBrandedSettingsFolderAttribute, else after
    /// the assembly). Derived builders put the subfolders elsewhere by overriding GetSubfolderPath.
    /// </summary>
    public class PathBuilder : IPathBuilder
    {
        public PathBuilder(IFileSystem fileSystem, IPathProvider pathProvider)
            : this(fileSystem, pathProvider, null)
        {
        }

        /// <summary>
        /// The assembly, when given, is the one whose files the builder places.
        /// </summary>
        public PathBuilder(IFileSystem fileSystem, IPathProvider pathProvider, Assembly assembly)
        {
            this.FileSystem = fileSystem;
            this.PathProvider = pathProvider;
            this.Assembly = assembly;
        }

        protected IFileSystem FileSystem { get; }

        protected IPathProvider PathProvider { get; }

        protected Assembly Assembly { get; }

        /// <inheritdoc/>
        public string GetFolderPath(FolderType folderType)
        {
            var root = this.GetApplicationPath();
            var path = folderType == FolderType.Root
                ? root
                : this.FileSystem.Path.Combine(root, this.GetSubfolderPath(folderType));
            if (!this.FileSystem.Directory.Exists(path))
            {
                this.FileSystem.Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// The brand folder, or the application's folder in it.
        /// </summary>
        protected string GetApplicationPath()
        {
            if (this.Assembly == null)
            {
                return this.PathProvider.BrokerPath;
            }

            var folder = this.Assembly.GetCustomAttribute<AssemblyBrandedSettingsFolderAttribute>() != null
                ? this.PathProvider.Brand
                : this.Assembly.GetName().Name;
            return this.FileSystem.Path.Combine(this.PathProvider.BrokerPath, folder);
        }

        /// <summary>
        /// The folder's path relative to the brand (or application) folder.
        /// </summary>
        protected virtual string GetSubfolderPath(FolderType folderType)
        {
            switch (folderType)
            {
                case FolderType.Logs:
                    return FolderType.Logs.ToString();
                case FolderType.ErrorLogs:
                case FolderType.Crash:
                case FolderType.Diagnostic:
                case FolderType.FixMessageLog:
                    return this.FileSystem.Path.Combine(FolderType.Logs.ToString(), folderType.ToString());
                case FolderType.TempGeneral:
                case FolderType.TempTimestampedFiles:
                    return this.FileSystem.Path.Combine(FolderType.Temp.ToString(), folderType.ToString());
                case FolderType.WorkspaceBackups:
                case FolderType.DesktopWorkspaces:
                    return this.FileSystem.Path.Combine(FolderType.Workspaces.ToString(), folderType.ToString());
                case FolderType.CustomIndicators:
                case FolderType.CustomStrategies:
                    return this.FileSystem.Path.Combine(FolderType.Custom.ToString(), folderType.ToString());
                case FolderType.BrokerIndicators:
                case FolderType.BrokerResources:
                    return this.FileSystem.Path.Combine(FolderType.BrokerData.ToString(), folderType.ToString());
                default:
                    return folderType.ToString();
            }
        }
    }
}
