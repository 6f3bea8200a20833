namespace IxneDor.IO
{
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// GZip decompression of embedded resources and shipped files.
    /// </summary>
    public static class GZip
    {
        /// <summary>
        /// The unpacked content of a gzip stream, as a readable stream positioned at its start.
        /// </summary>
        public static Stream Decompress(Stream compressed)
        {
            var result = new MemoryStream();
            using (var gzip = new GZipStream(compressed, CompressionMode.Decompress))
                gzip.CopyTo(result);

            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Unpacks a gzip stream into the file, replacing the file when it exists.
        /// </summary>
        public static void Decompress(Stream compressed, string fileName)
        {
            using (var gzip = new GZipStream(compressed, CompressionMode.Decompress, true))
            using (var file = File.Create(fileName))
                gzip.CopyTo(file);
        }
    }
}
