// Stand-in for Telerik UI for WPF (Telerik.Windows.Documents): the writer of PDF files, here plain
// A4 pages of Courier text, one line per document paragraph.
namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Writes documents as PDF.
    /// </summary>
    public class PdfFormatProvider : IDocumentFormatProvider
    {
        private const int LinesPerPage = 60;

        /// <summary>
        /// Writes the document.
        /// </summary>
        public void Export(RadDocument document, Stream output)
        {
            var lines = document.GetParagraphTexts().Select(t => t.Replace('\t', ' ')).ToList();
            var pages = Enumerable.Range(0, (lines.Count + LinesPerPage - 1) / LinesPerPage).Select(p => lines.Skip(p * LinesPerPage).Take(LinesPerPage).ToList()).DefaultIfEmpty(new List<string>()).ToList();
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td\n");
                foreach (var line in page)
                {
                    // Lines are not wrapped, so long paragraphs run past the right edge of the
                    // page, unlike the Telerik provider, which lays out the document.
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                }

                content.Append("ET");
                objects.Add($"<< /Length {Encoding.ASCII.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count} 0 R >>");
                kids.Add($"{objects.Count} 0 R");
            }

            objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }

            var xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF");
            var bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            output.Write(bytes, 0, bytes.Length);
        }

        private static string Escape(string text)
        {
            // Characters outside printable ASCII, such as accented letters, become '?' in this
            // stub, unlike the Telerik provider, which embeds fonts and keeps Unicode text.
            var ascii = new string(text.Select(c => c < 32 || c > 126 ? '?' : c).ToArray());
            return ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
    }
}
