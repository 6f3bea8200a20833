/*
 * Keeps a GDI+ Bitmap and a WPF WriteableBitmap sized for the screen's scale factors. It
 * reallocates them only when a requested size, scaled to device pixels, exceeds the current size
 * in either dimension, so the buffers grow but never shrink.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media.Imaging;
using GALVENO.UI.Core;

namespace SolnoTix.Charts.Views.Helpers
{
    internal class BitmapAdapter : BitmapAdapterBase
    {
        protected override void OnResize(int width, int height)
        {
            // E.g. width 300 at ScaleX 1.5 needs 450 device pixels; a 500-pixel-wide bitmap is
            // kept as is.
            if (width * Screen.ScaleX <= BitmapSize.Width
                && height * Screen.ScaleY <= BitmapSize.Height)
            {
                return;
            }
            RecreateBitmap(width, height);
        }

        protected override void RecreateBitmap(int width, int height)
        {
            // Each dimension takes the larger of the scaled request and the current size, so a
            // wider but shorter request keeps the current height.
            var newWidth = (int)Math.Max(width * Screen.ScaleX, BitmapSize.Width);
            var newHeight = (int)Math.Max(height * Screen.ScaleY, BitmapSize.Height);
            
            // The old GDI+ bitmap is disposed before it is replaced.
            Bitmap?.Dispose();

            Bitmap = new Bitmap(newWidth, newHeight, BitmapPixelFormat);
            ImageSource = new WriteableBitmap(newWidth, newHeight,
                Screen.DpiX, Screen.DpiY, ImageSourcePixelFormat, null);

            // Both rectangles are kept equal because Update copies the whole BitmapSize area into
            // ImageSourceSize.
            BitmapSize.Height = ImageSourceSize.Height = newHeight;
            BitmapSize.Width = ImageSourceSize.Width = newWidth;
        }
    }
}
