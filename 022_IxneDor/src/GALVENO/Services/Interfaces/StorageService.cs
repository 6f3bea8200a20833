using System;
using System.IO;
using System.Linq;
using GALVENO.Services.Storage;
using IxneDor.CSV;
using IxneDor.Interfaces;

namespace GALVENO.Services.Interfaces
{
    /// <summary>
    /// Keeps named text files under the directories that the path builder gives for each folder type.
    /// </summary>
    public class StorageService : IStorageService
    {
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Initializes the storage on the path builder and the file system.
        /// </summary>
        public StorageService(IPathBuilder pathBuilder, IFileSystem fileSystem)
        {
            this.PathBuilder = pathBuilder ?? throw new ArgumentNullException(nameof(pathBuilder));
            this._fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <inheritdoc />
        public IPathBuilder PathBuilder { get; set; }

        /// <summary>
        /// Writes the CSV file to the path.
        /// </summary>
        public static void WriteCsv(CsvFile file, string path)
        {
            using (var writer = new CsvWriter())
            {
                writer.WriteCsv(file, path);
            }
        }

        /// <inheritdoc />
        public string LoadText(string name, FolderType folder)
        {
            var path = this.GetFilePath(name, folder);
            return this._fileSystem.File.Exists(path) ? this._fileSystem.File.ReadAllText(path) : null;
        }

        /// <inheritdoc />
        public void SaveText(string name, FolderType folder, string text)
        {
            this._fileSystem.File.WriteAllText(this.GetFilePathForWriting(name, folder), text);
        }

        /// <inheritdoc />
        public void AppendText(string name, FolderType folder, string text)
        {
            this._fileSystem.File.AppendAllText(this.GetFilePathForWriting(name, folder), text);
        }

        /// <inheritdoc />
        public void DeleteFile(string name, FolderType folder)
        {
            var path = this.GetFilePath(name, folder);
            if (this._fileSystem.File.Exists(path))
            {
                this._fileSystem.File.Delete(path);
            }
        }

        /// <inheritdoc />
        public bool FileExists(string name, FolderType folder)
        {
            return this._fileSystem.File.Exists(this.GetFilePath(name, folder));
        }

        /// <inheritdoc />
        public string[] ListFiles(FolderType folder, string searchPattern, bool recursive)
        {
            var folderPath = this.PathBuilder.GetFolderPath(folder);
            if (!this._fileSystem.Directory.Exists(folderPath))
            {
                return new string[0];
            }

            var prefix = folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length + 1;
            return Directory
                .GetFiles(folderPath, searchPattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Select(e => e.Substring(prefix))
                .ToArray();
        }

        /// <inheritdoc />
        public bool IsValidFileName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <inheritdoc />
        public bool ValidateFileName(string name, FolderType folder)
        {
            return this.IsValidFileName(name) && !this.FileExists(name, folder);
        }

        private string GetFilePath(string name, FolderType folder)
        {
            return this._fileSystem.Path.Combine(this.PathBuilder.GetFolderPath(folder), name);
        }

        private string GetFilePathForWriting(string name, FolderType folder)
        {
            var path = this.GetFilePath(name, folder);
            this._fileSystem.Directory.CreateDirectory(this._fileSystem.Path.GetDirectoryName(path));
            return path;
        }
    }
}
