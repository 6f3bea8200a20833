// Stand-in for Telerik UI for WPF (Telerik.Windows.Documents): the writer of Word .docx files, here a
// plain WordprocessingML package with one paragraph per document paragraph (tabs kept).
namespace Telerik.Windows.Documents.FormatProviders.OpenXml.Docx
{
    using System;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Xml.Linq;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Writes documents as .docx.
    /// </summary>
    public class DocxFormatProvider : IDocumentFormatProvider
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// Writes the document.
        /// </summary>
        public void Export(RadDocument document, Stream output)
        {
            using (var buffer = new MemoryStream())
            {
                using (var package = Package.Open(buffer, FileMode.Create))
                {
                    var uri = new Uri("/word/document.xml", UriKind.Relative);
                    var part = package.CreatePart(uri, "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                    // Only the plain text of paragraphs goes into the package, so formatting,
                    // tables, images, styles and other parts that the Telerik provider writes are
                    // all missing from these files.
                    var body = new XElement(W + "body", document.GetParagraphTexts().Select(Paragraph));
                    using (var stream = part.GetStream())
                    {
                        new XDocument(new XElement(W + "document", new XAttribute(XNamespace.Xmlns + "w", W), body)).Save(stream);
                    }

                    package.CreateRelationship(uri, TargetMode.Internal, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
                }

                buffer.WriteTo(output);
            }
        }

        private static XElement Paragraph(string text)
        {
            var run = new XElement(W + "r");
            var pieces = text.Split('\t');
            for (var i = 0; i < pieces.Length; i++)
            {
                if (i > 0)
                {
                    run.Add(new XElement(W + "tab"));
                }

                run.Add(new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), pieces[i]));
            }

            return new XElement(W + "p", run);
        }
    }
}
