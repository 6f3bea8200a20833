/*
 * Base for pairing a GDI+ drawing surface with a WPF image source. Drawing happens on Bitmap;
 * Update copies its pixels into ImageSource for display. Resize records the logical size and
 * leaves it to the subclass to decide whether to reallocate. Both buffers are created by the
 * subclass in RecreateBitmap, so Update needs at least one Resize first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SolnoTix.Charts.Views.Helpers
{
    internal abstract class BitmapAdapterBase
    {
        /// <summary>
        /// Format32bppArgb and Bgra32 share the same byte order in memory, so pixels can be copied
        /// without conversion.
        /// </summary>
        protected const System.Drawing.Imaging.PixelFormat BitmapPixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        protected static System.Windows.Media.PixelFormat ImageSourcePixelFormat = PixelFormats.Bgra32;
        protected Int32Rect ImageSourceSize;
        protected Rectangle BitmapSize;

        public WriteableBitmap ImageSource { get; protected set; }
        public Bitmap Bitmap { get; protected set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public void Update()
        {
            try
            {
                // LockBits exposes the GDI+ pixels as a raw buffer; Scan0 and Stride feed
                // WritePixels directly.
                BitmapData iSource = Bitmap.LockBits(BitmapSize, ImageLockMode.ReadWrite, Bitmap.PixelFormat);
                ImageSource.Lock();
                // Buffer size is stride times rows, e.g. 1000 pixels wide at 4 bytes gives stride
                // 4000, and 600 rows give 2,400,000 bytes.
                ImageSource.WritePixels(ImageSourceSize, iSource.Scan0, iSource.Stride * BitmapSize.Height, iSource.Stride);
                ImageSource.Unlock();
                Bitmap.UnlockBits(iSource);
            }
            catch (InvalidOperationException)
            {
                // On InvalidOperationException from the copy, both buffers are rebuilt at the last
                // recorded logical size.
                RecreateBitmap(Width, Height);
            }
        }

        public void Resize(int width, int height)
        {
            // An unchanged size returns early, so repeated layout passes cause no reallocation
            // checks.
            if (width == Width && height == Height)
            {
                return;
            }
            
            Height = height;
            Width = width;
            
            OnResize(width, height);
        }

        protected abstract void OnResize(int width, int height);
        
        protected abstract void RecreateBitmap(int width, int height);
    }
}
