// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a VB project.
namespace ActiproSoftware.Text.Languages.VB.Implementation
{
    using ActiproSoftware.Text.Languages.DotNet.Reflection;

    /// <summary>
    /// A VB project the VB language resolves types against.
    /// </summary>
    public class VBProjectAssembly : ProjectAssembly
    {
        /// <summary>
        /// Creates the project.
        /// </summary>
        public VBProjectAssembly(string name)
            : base(name)
        {
        }
    }
}
