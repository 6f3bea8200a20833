namespace GALVENO.Services.Storage
{
    using System.Reflection;

    /// <summary>
    /// Creates path builders that share one file system and path provider.
    /// </summary>
    public interface IPathBuilderFactory
    {
        IPathBuilder CreatePathBuilder();

        /// <summary>
        /// A builder for the files of that assembly.
        /// </summary>
        IPathBuilder CreatePathBuilder(Assembly assembly);

        /// <summary>
        /// A builder of the folders shared by every user.
        /// </summary>
        IPathBuilder CreateCommonPathBuilder();
    }
}
