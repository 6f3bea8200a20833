// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a folder of code snippets.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt
{
    /// <summary>
    /// A folder of code snippets offered by a snippet provider.
    /// </summary>
    public interface ICodeSnippetFolder
    {
    }
}
