/*
 * Holds an image's path and its file name. The name is taken once in the constructor; later Path
 * changes do not update FileName.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace SolnoTix.TerminalModule.ViewModels
{
    [ExcludeFromCodeCoverage]
    public class DiagnosticsImageViewModel
    {
        public DiagnosticsImageViewModel(string path)
        {
            Path = path;
            FileName = System.IO.Path.GetFileName(path);
        }

        public string Path { get; set; }
        public string FileName { get; set; }
    }
}
