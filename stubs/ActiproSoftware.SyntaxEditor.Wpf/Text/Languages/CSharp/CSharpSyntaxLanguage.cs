// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the C# language.
namespace ActiproSoftware.Text.Languages.CSharp.Implementation
{
    using ActiproSoftware.Text.Implementation;

    /// <summary>
    /// The C# language.
    /// </summary>
    public class CSharpSyntaxLanguage : SyntaxLanguage
    {
        /// <summary>
        /// Creates the language.
        /// </summary>
        public CSharpSyntaxLanguage()
            : base("C#")
        {
        }
    }
}
