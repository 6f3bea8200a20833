// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the service offering code snippets in a language.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation
{
    /// <summary>
    /// Offers the snippets of its root folder; registered as a language service.
    /// </summary>
    public class CodeSnippetProvider
    {
        /// <summary>
        /// The folder whose snippets are offered.
        /// </summary>
        public ICodeSnippetFolder RootFolder { get; set; }
    }
}
