// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the project whose references the language resolves against.
namespace ActiproSoftware.Text.Languages.DotNet.Reflection
{
    /// <summary>
    /// A project with its assembly references.
    /// </summary>
    public interface IProjectAssembly
    {
        /// <summary>
        /// The referenced assemblies.
        /// </summary>
        IAssemblyReferenceCollection AssemblyReferences { get; }
    }
}
