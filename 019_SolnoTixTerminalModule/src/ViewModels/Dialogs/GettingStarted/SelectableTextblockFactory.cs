/*
 * Builds the description text blocks for the getting-started dialog. One method wraps plain text,
 * and the other builds one line of text, a 10×10 icon loaded from the getting-started images, and
 * more text.
 */
using System;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    public class SelectableTextblockFactory : ISelectableTextblockFactory
    {
        public SelectableTextBlock CreateSelectableTextBlock(string text)
        {
            return new SelectableTextBlock(){ Text = text };
        }

        public SelectableTextBlock CreateSelectableTextBlockWithImage(string text1, string text2, string imageName)
        {
            var bitmapImage = new BitmapImage(new Uri(string.Format("{0}{1}", GettingStartedPageNavigatorViewModel.ImageUriPrefix, imageName)));
            var image = new System.Windows.Controls.Image() { Source = bitmapImage, Width = 10, Height = 10, Visibility = System.Windows.Visibility.Visible };
            var container = new InlineUIContainer(image);

            // The inlines keep their order: text1, then the icon, then text2. Setting Inlines
            // replaces the single Text value used in the plain variant.
            return new SelectableTextBlock() { Inlines = { new Run(text1), container, new Run(text2) } };
        }
    }
}
