// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a C# project.
namespace ActiproSoftware.Text.Languages.CSharp.Implementation
{
    using ActiproSoftware.Text.Languages.DotNet.Reflection;

    /// <summary>
    /// A C# project the C# language resolves types against.
    /// </summary>
    public class CSharpProjectAssembly : ProjectAssembly
    {
        /// <summary>
        /// Creates the project.
        /// </summary>
        public CSharpProjectAssembly(string name)
            : base(name)
        {
        }
    }
}
