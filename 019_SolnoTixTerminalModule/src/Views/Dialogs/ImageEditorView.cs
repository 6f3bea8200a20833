using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using IxneDor.Interfaces;
using SolnoTix.Controls;
using SolnoTix.TerminalModule.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Dialogs;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window showing a screenshot to attach to the diagnostics e-mail; it loads the image from the
    /// model's file and writes it back as PNG when the model submits.
    /// </summary>
    public partial class ImageEditorView : CiWindow, IImageEditor
    {
        private readonly IFileSystem _fileSystem;
        private readonly Image _image = new Image { Stretch = Stretch.Uniform };

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageEditorView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        /// <param name="fileSystem">The file system the image is written through.</param>
        public ImageEditorView(ImageEditorViewModel model, IFileSystem fileSystem)
            : base(model)
        {
            InitializeComponent();
            _fileSystem = fileSystem;
            Content = _image;
            model.InitializeEditor(this);
        }

        /// <summary>
        /// Shows the image of the file.
        /// </summary>
        /// <param name="path">The image file.</param>
        public void SetImage(string path)
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(path, UriKind.Absolute);
            bitmap.EndInit();
            _image.Source = bitmap;
        }

        /// <summary>
        /// Writes the shown image to the file as PNG.
        /// </summary>
        /// <param name="path">The image file.</param>
        public void SaveImage(string path)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)_image.Source));
            using (Stream stream = _fileSystem.File.OpenWrite(path))
            {
                encoder.Save(stream);
                // OpenWrite does not truncate: a longer file replaced loses its old trailing bytes.
                stream.SetLength(stream.Position);
            }
        }
    }
}
