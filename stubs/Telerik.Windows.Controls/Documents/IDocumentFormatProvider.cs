// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document format provider.
namespace Telerik.Windows.Documents.FormatProviders
{
    using System.IO;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Reads or writes documents in a file format.
    /// </summary>
    public interface IDocumentFormatProvider
    {
        /// <summary>
        /// Writes the document.
        /// </summary>
        void Export(RadDocument document, Stream output);
    }
}
