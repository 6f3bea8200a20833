// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the assemblies a project refers to.
namespace ActiproSoftware.Text.Languages.DotNet.Reflection
{
    /// <summary>
    /// Names of the assemblies a project refers to.
    /// </summary>
    public interface IAssemblyReferenceCollection
    {
        /// <summary>
        /// Adds an assembly by name.
        /// </summary>
        void Add(string assemblyName);

        /// <summary>
        /// Adds mscorlib.
        /// </summary>
        void AddMsCorLib();
    }
}
