// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): an image put into a document.
namespace Telerik.Windows.Documents.Media
{
    using System.IO;

    /// <summary>
    /// The bytes of an image and its file extension.
    /// </summary>
    public class ImageSource
    {
        /// <summary>
        /// Copies the image from a stream (read from its start).
        /// </summary>
        public ImageSource(Stream stream, string extension)
        {
            stream.Position = 0;
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                this.Data = copy.ToArray();
            }

            this.Extension = extension;
        }

        /// <summary>
        /// The image's bytes.
        /// </summary>
        public byte[] Data { get; }

        /// <summary>
        /// The file extension (png, jpg...).
        /// </summary>
        public string Extension { get; }
    }
}
