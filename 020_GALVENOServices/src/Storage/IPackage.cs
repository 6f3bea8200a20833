namespace GALVENO.Services.Storage
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// A zip package of files, read part by part or filled by appending.
    /// </summary>
    public interface IPackage : IDisposable
    {
        /// <summary>
        /// Returns the text of the part at the path, or null when the package has no such part.
        /// </summary>
        string GetPartValue(string path);

        /// <summary>
        /// Returns the parts the predicate accepts.
        /// </summary>
        IEnumerable<IPackagePart> GetParts(Func<IPackagePart, bool> predicate);

        /// <summary>
        /// Stores the text as a part at the destination path.
        /// </summary>
        void AppendText(string destinationPath, string content);

        /// <summary>
        /// Stores the file's content as a part at the destination path.
        /// </summary>
        void AppendFile(string destinationPath, string sourcePath);

        /// <summary>
        /// Stores the stream's content as a part at the destination path.
        /// </summary>
        void AppendStream(string destinationPath, Stream stream);
    }
}
