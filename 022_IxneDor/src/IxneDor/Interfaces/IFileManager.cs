using System.Collections.Generic;
using System.IO;

namespace IxneDor.Interfaces
{
    /// <summary>
    /// Reads, writes, copies, moves and deletes files.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>Returns whether the file exists.</summary>
        bool Exists(string path);

        /// <summary>Reads the whole file as text.</summary>
        string ReadAllText(string path);

        /// <summary>Reads the lines of the file one by one.</summary>
        IEnumerable<string> ReadLines(string path);

        /// <summary>Writes the text to the file, replacing what it held.</summary>
        void WriteAllText(string path, string contents);

        /// <summary>Writes the lines to the file, replacing what it held.</summary>
        void WriteAllLines(string path, IEnumerable<string> contents);

        /// <summary>Appends the text to the file, creating it when missing.</summary>
        void AppendAllText(string path, string contents);

        /// <summary>Opens the file for writing, creating it when missing.</summary>
        Stream OpenWrite(string path);

        /// <summary>Deletes the file; a missing file is no error.</summary>
        void Delete(string path);

        /// <summary>Copies the file; an existing target is an error.</summary>
        void Copy(string sourceFileName, string destFileName);

        /// <summary>Copies the file, replacing an existing target when <paramref name="overwrite"/> is set.</summary>
        void Copy(string sourceFileName, string destFileName, bool overwrite);

        /// <summary>Moves the file.</summary>
        void Move(string sourceFileName, string destFileName);
    }
}
