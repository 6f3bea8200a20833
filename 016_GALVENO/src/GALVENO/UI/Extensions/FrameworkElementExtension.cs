/*
 * Bridges WPF elements to screen coordinates and to System.Drawing images. The screen bounds start
 * at the element's top-left corner, converted to screen coordinates, and use its actual rendered
 * size. The image is made by rendering the element to a bitmap, PNG-encoding it and decoding it as
 * a GDI+ image.
 */
namespace GALVENO.UI.Extensions
{
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using WinForms = System.Drawing;

    [ExcludeFromCodeCoverage]
    public static class FrameworkElementExtension
    {
        public static Rect GetScreenBounds(this FrameworkElement visual)
        {
            return new Rect(visual.PointToScreen(new Point( 0, 0)), new Size(visual.ActualWidth, visual.ActualHeight));
        }

        public static WinForms.Image ToImage(this FrameworkElement obj)
        {
            // Actual sizes are truncated to ints at 96 DPI, so an element 100.7 wide renders 100
            // pixels wide. A zero-sized element that has not been laid out yields an empty bitmap.
            var renderBitmap = new RenderTargetBitmap((int)obj.ActualWidth, (int)obj.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
            renderBitmap.Render(obj);
            var png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(renderBitmap));
            using (var memoryStream = new MemoryStream())
            {
                png.Save(memoryStream);
                // Copying into a new Bitmap lets the returned image outlive both the stream and
                // the decoded image, which are disposed on exit.
                using (var image = WinForms.Image.FromStream(memoryStream))
                {
                    return new WinForms.Bitmap(image);
                }

            }
        }
    }
}
