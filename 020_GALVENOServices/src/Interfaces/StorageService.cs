/*
 * Turns a key and folder type into a path through the path builder, then reads and writes through
 * the file system abstraction rather than System.IO directly. Objects go through XmlSerializer as
 * text and reuse SaveText and LoadText, so they share the path rules and the null-on-missing
 * behavior. Because PathBuilder can be set, swapping it sends every later call to other folders.
 * The file name checks use the platform's list of invalid file name characters.
 */
namespace GALVENO.Services.Interfaces
{
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    using GALVENO.Services.Storage;
    using IxneDor.Interfaces;

    /// <summary>
    /// Files in the folders of the given path builder, through the file system abstraction.
    /// </summary>
    public class StorageService : IStorageService
    {
        /// <summary>
        /// Read once and shared by IsValidFileName and RemoveInvalidCharacters.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();

        public StorageService(IPathBuilder pathBuilder, IFileSystem fileSystem)
        {
            this.PathBuilder = pathBuilder;
            this.FileSystem = fileSystem;
        }

        /// <inheritdoc/>
        public IPathBuilder PathBuilder { get; set; }

        protected IFileSystem FileSystem { get; }

        /// <inheritdoc/>
        public string LoadText(string key, FolderType folderType)
        {
            var path = this.GetPath(key, folderType);
            // A missing file gives null instead of an exception; Load relies on this.
            return this.FileSystem.File.Exists(path) ? this.FileSystem.File.ReadAllText(path) : null;
        }

        /// <inheritdoc/>
        public void SaveText(string key, FolderType folderType, string text)
        {
            this.FileSystem.File.WriteAllText(this.GetPath(key, folderType), text);
        }

        /// <inheritdoc/>
        public void AppendText(string key, FolderType folderType, string text)
        {
            this.FileSystem.File.AppendAllText(this.GetPath(key, folderType), text);
        }

        /// <inheritdoc/>
        public void Save<T>(string key, FolderType folderType, T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                // The XML is built in memory first, so a serialization error throws before the
                // file is touched.
                this.SaveText(key, folderType, writer.ToString());
            }
        }

        /// <inheritdoc/>
        public T Load<T>(string key, FolderType folderType)
        {
            var text = this.LoadText(key, folderType);
            // A missing file and an empty one both give default(T), such as null for a class or 0
            // for an int.
            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }

            using (var reader = new StringReader(text))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <inheritdoc/>
        public bool FileExists(string key, FolderType folderType)
        {
            return this.FileSystem.File.Exists(this.GetPath(key, folderType));
        }

        /// <inheritdoc/>
        public void DeleteFile(string key, FolderType folderType)
        {
            var path = this.GetPath(key, folderType);
            // The existence check makes deleting a missing file a no-op.
            if (this.FileSystem.File.Exists(path))
            {
                this.FileSystem.File.Delete(path);
            }
        }

        /// <inheritdoc/>
        public string[] ListFiles(FolderType folderType, string searchPattern, bool namesOnly)
        {
            // The folder comes straight from the path builder, not through GetPath. With
            // namesOnly, each full path is cut to its file name, for example C:\x\a.xml becomes
            // a.xml.
            var files = this.FileSystem.Directory.GetFiles(this.PathBuilder.GetFolderPath(folderType), searchPattern);
            return namesOnly ? files.Select(Path.GetFileName).ToArray() : files.ToArray();
        }

        /// <inheritdoc/>
        public bool IsValidFileName(string name)
        {
            // A whitespace-only name such as "  " is rejected, as is any name holding a character
            // from the invalid list.
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(InvalidFileNameChars) < 0;
        }

        /// <inheritdoc/>
        public bool ValidateFileName(string name, FolderType folderType)
        {
            if (!this.IsValidFileName(name))
            {
                return false;
            }

            // The result is discarded: the call is made only for its exceptions, so a valid name
            // that makes an overlong or malformed path throws instead of returning false.
            Path.GetFullPath(this.GetPath(name, folderType));
            return true;
        }

        /// <inheritdoc/>
        public string RemoveInvalidCharacters(string name)
        {
            // Null passes through as null. A name made only of invalid characters becomes an empty
            // string, which IsValidFileName then rejects.
            return name == null ? null : new string(name.Where(c => !InvalidFileNameChars.Contains(c)).ToArray());
        }

        /// <summary>
        /// The full path of the key in the folder.
        /// </summary>
        protected string GetPath(string key, FolderType folderType)
        {
            // Through the System.IO-based FileSystem, combining with a rooted key drops the folder
            // part, which is how a full path is used as it is.
            return this.FileSystem.Path.Combine(this.PathBuilder.GetFolderPath(folderType), key);
        }
    }
}
