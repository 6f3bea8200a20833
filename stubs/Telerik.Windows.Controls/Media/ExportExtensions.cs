// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the export of an element as an image.
namespace Telerik.Windows.Media.Imaging
{
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Renders elements to images.
    /// </summary>
    public static class ExportExtensions
    {
        /// <summary>
        /// Renders the element at its laid-out size and writes it with the encoder.
        /// </summary>
        public static void ExportToImage(this FrameworkElement element, Stream stream, BitmapEncoder encoder)
        {
            var bitmap = new RenderTargetBitmap((int)System.Math.Ceiling(element.ActualWidth), (int)System.Math.Ceiling(element.ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}
