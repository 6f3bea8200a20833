/*
 * Opens or creates packaging files by path and wraps each one in the Package adapter; creating a
 * package also makes its directory when that directory is missing.
 */
using System.IO;
using IxneDor.Interfaces;

namespace GALVENO.Services.Storage
{
    public class PackageFactory : IPackageFactory
    {
        private readonly IFileSystem _fileSystem;
        public PackageFactory(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }
        public IPackage OpenRead(string fileName)
        {
            return new Package(System.IO.Packaging.Package.Open(fileName, FileMode.Open, FileAccess.Read));
        }

        public IPackage Create(string fileName)
        {
            try
            {
                // FileMode.Create overwrites an existing file. If the folder is missing, the catch
                // creates it through the injected file system and retries once; a second failure
                // propagates.
                return new Package(System.IO.Packaging.Package.Open(fileName, FileMode.Create));
            }
            catch (DirectoryNotFoundException)
            {
                //creating all necessary dirs
                _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(fileName));
                return new Package(System.IO.Packaging.Package.Open(fileName, FileMode.Create));
            }
        }

        public IPackage CreateOrOpen(string fileName)
        {
            // Uses the Open overload's defaults: open or create, read-write.
            return new Package(System.IO.Packaging.Package.Open(fileName));
        }
        
    }
}
