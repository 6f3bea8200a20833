/*
 * Serves the file, directory and path interfaces by passing each call to the matching System.IO
 * method, so code written against the interfaces reaches the real disk. The File, Directory and
 * Path properties all return this same object, and a caller picks its group of operations through
 * them. Each member is an explicit interface implementation, so it can be called only through its
 * interface; that is how IFileManager.Exists and IDirectoryManager.Exists live side by side in one
 * class. Directory copying is the only member with logic of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxneDor.Interfaces;

namespace GALVENO.Services.Interfaces
{
    /// <summary>
    /// The file system of the machine, through System.IO.
    /// </summary>
    public class FileSystem : IFileSystem, IFileManager, IDirectoryManager, IPathManager
    {
        /// <inheritdoc />
        public IFileManager File => this;

        /// <inheritdoc />
        public IDirectoryManager Directory => this;

        /// <inheritdoc />
        public IPathManager Path => this;

        bool IFileManager.Exists(string path) => System.IO.File.Exists(path);

        string IFileManager.ReadAllText(string path) => System.IO.File.ReadAllText(path);

        IEnumerable<string> IFileManager.ReadLines(string path) => System.IO.File.ReadLines(path);

        void IFileManager.WriteAllText(string path, string contents) => System.IO.File.WriteAllText(path, contents);

        void IFileManager.WriteAllLines(string path, IEnumerable<string> contents) => System.IO.File.WriteAllLines(path, contents);

        void IFileManager.AppendAllText(string path, string contents) => System.IO.File.AppendAllText(path, contents);

        Stream IFileManager.OpenWrite(string path) => System.IO.File.OpenWrite(path);

        void IFileManager.Delete(string path) => System.IO.File.Delete(path);

        void IFileManager.Copy(string sourceFileName, string destFileName) => System.IO.File.Copy(sourceFileName, destFileName);

        void IFileManager.Copy(string sourceFileName, string destFileName, bool overwrite) => System.IO.File.Copy(sourceFileName, destFileName, overwrite);

        void IFileManager.Move(string sourceFileName, string destFileName) => System.IO.File.Move(sourceFileName, destFileName);

        bool IDirectoryManager.Exists(string path) => System.IO.Directory.Exists(path);

        /// <summary>
        /// EnumerateFileSystemEntries yields entries lazily, so Any stops at the first file or
        /// subfolder instead of listing the whole folder; a folder that does not exist throws from
        /// System.IO rather than giving false.
        /// </summary>
        bool IDirectoryManager.HasItems(string path) => System.IO.Directory.EnumerateFileSystemEntries(path).Any();

        void IDirectoryManager.CreateDirectory(string path) => System.IO.Directory.CreateDirectory(path);

        string IDirectoryManager.CreateTemporaryDirectory()
        {
            // The "N" format gives 32 hex digits without hyphens, making a fresh folder name under
            // the user's temp path. The folder is created before returning, so the caller gets a
            // folder that already exists.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(path);
            return path;
        }

        void IDirectoryManager.Delete(string path, bool recursive) => System.IO.Directory.Delete(path, recursive);

        string[] IDirectoryManager.GetFiles(string path) => System.IO.Directory.GetFiles(path);

        string[] IDirectoryManager.GetFiles(string path, string searchPattern) => System.IO.Directory.GetFiles(path, searchPattern);

        void IDirectoryManager.Move(string sourceDirName, string destDirName) => System.IO.Directory.Move(sourceDirName, destDirName);

        void IDirectoryManager.Copy(string sourceDirName, string destDirName, bool overwrite)
        {
            // CreateDirectory does nothing when the destination exists, so copying into an
            // existing folder merges into it; with overwrite false, File.Copy throws on the first
            // file name already present.
            System.IO.Directory.CreateDirectory(destDirName);
            foreach (var file in System.IO.Directory.GetFiles(sourceDirName))
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(destDirName, System.IO.Path.GetFileName(file)), overwrite);
            }

            // Each subfolder is copied under its own name by a recursive call, for example
            // src\a\b.txt becomes dest\a\b.txt. The cast is needed because the method is explicit
            // and cannot be called on this directly.
            foreach (var directory in System.IO.Directory.GetDirectories(sourceDirName))
            {
                ((IDirectoryManager)this).Copy(directory, System.IO.Path.Combine(destDirName, System.IO.Path.GetFileName(directory)), overwrite);
            }
        }

        string IPathManager.Combine(params string[] paths) => System.IO.Path.Combine(paths);

        string IPathManager.GetDirectoryName(string path) => System.IO.Path.GetDirectoryName(path);

        string IPathManager.GetFileName(string path) => System.IO.Path.GetFileName(path);
    }
}
