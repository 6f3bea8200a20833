// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a syntax language.
namespace ActiproSoftware.Text
{
    using ActiproSoftware.Text.Utility;

    /// <summary>
    /// A language of a document, with its services.
    /// </summary>
    public interface ISyntaxLanguage : IServiceLocator
    {
        /// <summary>
        /// Sets the line commenter of the language.
        /// </summary>
        void RegisterLineCommenter(ILineCommenter commenter);

        /// <summary>
        /// The registered navigable symbol provider, or null when the language has none.
        /// </summary>
        INavigableSymbolProvider GetNavigableSymbolProvider();
    }
}
