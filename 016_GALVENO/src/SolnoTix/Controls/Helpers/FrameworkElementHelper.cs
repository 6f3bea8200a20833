using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SolnoTix.Controls.Helpers
{
    /// <summary>
    /// FrameworkElement Helpers
    /// </summary>
    public static class FrameworkElementHelper
    {
        /// <summary>
        /// Converts to image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Image ToImage(this FrameworkElement obj)
        {
            // Fractional sizes are cut off at 96 DPI; a zero width or height makes the bitmap
            // constructor throw.
            var bitmap = new RenderTargetBitmap((int)obj.ActualWidth, (int)obj.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(obj);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                // A GDI+ image loaded from a stream needs that stream to stay open, so it is
                // copied into a new bitmap before this one is disposed on return.
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
        }
    }
}
