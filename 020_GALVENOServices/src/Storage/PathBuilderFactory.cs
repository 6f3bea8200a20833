/*
 * Produces path builders that all share the file system and path provider injected here; callers
 * pick a plain builder, one tied to a given assembly, or a common builder.
 */
using System.Reflection;
using IxneDor.Interfaces;

namespace GALVENO.Services.Storage
{
    public class PathBuilderFactory : IPathBuilderFactory
    {
        private readonly IFileSystem _fileSystem;
        private readonly IPathProvider _pathProvider;

        public PathBuilderFactory(IFileSystem fileSystem, IPathProvider pathProvider)
        {
            _fileSystem = fileSystem;
            _pathProvider = pathProvider;
        }

        public IPathBuilder CreatePathBuilder()
        {
            return new PathBuilder(_fileSystem, _pathProvider);
        }

        /// <summary>
        /// The assembly is passed through to the builder unchanged.
        /// </summary>
        public IPathBuilder CreatePathBuilder(Assembly assembly)
        {
            return new PathBuilder(_fileSystem, _pathProvider, assembly);
        }

        public IPathBuilder CreateCommonPathBuilder()
        {
            return new CommonPathBuilder(_fileSystem, _pathProvider);
        }
    }
}
