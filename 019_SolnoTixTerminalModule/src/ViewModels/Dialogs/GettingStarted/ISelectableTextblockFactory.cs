namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    /// <summary>
    /// Builds the selectable texts of the getting started pages.
    /// </summary>
    public interface ISelectableTextblockFactory
    {
        /// <summary>
        /// A selectable text.
        /// </summary>
        SelectableTextBlock CreateSelectableTextBlock(string text);

        /// <summary>
        /// A selectable line of <paramref name="text1"/>, the small image <paramref name="imageName"/> and <paramref name="text2"/>.
        /// </summary>
        SelectableTextBlock CreateSelectableTextBlockWithImage(string text1, string text2, string imageName);
    }
}
