/*
 * Wraps an Open Packaging Conventions package. Parts can be read back as text or filtered, and new
 * parts are written from text, files or streams, each stored with an XML content type. Relative
 * file paths become part URIs through GetUri. Written bytes are tallied across appends, the
 * underlying package is flushed once the tally reaches the threshold, and the tally then restarts.
 * Disposing the wrapper disposes the package it was built from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using IxneDor.Helpers;

namespace GALVENO.Services.Storage
{
    public sealed class Package : IPackage, IDisposable
    {
        /// <summary>
        /// Appends of 4, 4 and 4 MB leave the tally at 8 MB after the second with no flush, and at
        /// 12 MB after the third, which flushes and resets it to zero.
        /// </summary>
        private const int FlushSize = 11 * 1024 * 1024;  // 11MB
        private long _size;
        private readonly System.IO.Packaging.Package _package;
        private IPackagePart[] _parts;

        internal Package(System.IO.Packaging.Package package)
        {
            _package = package;
        }

        /// <summary>
        /// Built once, on first access, from the parts present at that moment and then kept; parts
        /// created later by AppendStream are not added to it.
        /// </summary>
        private IEnumerable<IPackagePart> Parts => _parts ?? (_parts = _package.GetParts().Select(e => new PackagePart(e)).ToArray());

        public string GetPartValue(string path)
        {
            var part = Parts.FirstOrDefault(e => e.Path == path);
            return part != null ? GetStringValue(part) : null;
        }

        public IEnumerable<IPackagePart> GetParts(Func<IPackagePart, bool> predicate)
        {
            return Parts.Where(predicate);
        }
       

        public void AppendText(string destinationPath, string content)
        {
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(content);
                // Flush pushes the buffered text into the memory stream, and rewinding makes the
                // copy start at the first byte; disposing the writer closes the stream only after
                // AppendStream has copied it.
                writer.Flush();
                stream.Position = 0;
                AppendStream(destinationPath, stream);
            }
        }

        public void AppendFile(string destinationPath, string sourcePath)
        {
            using (var stream = File.OpenRead(sourcePath))
                AppendStream(destinationPath, stream);
        }

        public void AppendStream(string destinationPath, Stream stream)
        {
            _size += stream.Length;

            var uri = GetUri(destinationPath);
            var part = _package.CreatePart(uri, System.Net.Mime.MediaTypeNames.Text.Xml);
            stream.CopyTo(part.GetStream());

            if (_size < FlushSize)
                return;

            _size = 0;
            _package.Flush();
        }



        #region Utility methods

        public static Uri GetUri(string relativePath)
        {
            // Each segment is escaped on its own so the separators survive, e.g. "my dir" becomes
            // "my%20dir", before the result is turned into a part URI.
            var escapedPartNames = relativePath.Split(Path.DirectorySeparatorChar).Select(Uri.EscapeDataString);
            var partUriString = StringUtility.Join(escapedPartNames, Path.DirectorySeparatorChar.ToString());
            var uri = new Uri(partUriString, UriKind.Relative);
            return PackUriHelper.CreatePartUri(uri);
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// The explicit cast reaches the package's IDisposable implementation.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_package)?.Dispose();
        }


        #endregion


        private class PackagePart : IPackagePart
        {
            private readonly System.IO.Packaging.PackagePart _part;

            public PackagePart(System.IO.Packaging.PackagePart part)
            {
                // Part URIs are absolute within the package, so this path starts with a slash, and
                // GetPartValue compares against it exactly.
                Path = part.Uri.ToString();
                _part = part;
            }

            public string Path { get; }

            public Stream GetStream()
            {
                return _part.GetStream();
            }

            public override string ToString()
            {
                return Path;
            }
        }
        private static string GetStringValue(IPackagePart versionPart)
        {
            using (var reader = new StreamReader(versionPart.GetStream()))
                return reader.ReadToEnd();
        }
    }
}
