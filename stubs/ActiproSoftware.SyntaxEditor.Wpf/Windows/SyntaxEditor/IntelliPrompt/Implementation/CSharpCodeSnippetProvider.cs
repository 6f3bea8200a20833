// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the CSharp code snippet service.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation
{
    /// <summary>
    /// Offers CSharp code snippets.
    /// </summary>
    public class CSharpCodeSnippetProvider : CodeSnippetProvider
    {
    }
}
