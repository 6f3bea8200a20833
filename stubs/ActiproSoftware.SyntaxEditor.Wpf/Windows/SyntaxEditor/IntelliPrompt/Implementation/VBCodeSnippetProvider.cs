// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the VB code snippet service.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation
{
    /// <summary>
    /// Offers VB code snippets.
    /// </summary>
    public class VBCodeSnippetProvider : CodeSnippetProvider
    {
    }
}
