// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the HTML format provider.
namespace Telerik.Windows.Documents.FormatProviders.Html
{
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Reads and writes HTML: each table row or block element becomes a paragraph, cells separated by tabs.
    /// </summary>
    public class HtmlFormatProvider : IDocumentFormatProvider
    {
        /// <summary>
        /// Reads a document from HTML.
        /// </summary>
        public RadDocument Import(Stream input)
        {
            var html = new StreamReader(input).ReadToEnd();
            var section = new Section();
            foreach (Match row in Regex.Matches(html, @"<(tr|p|h\d|div)\b[^>]*>(.*?)</\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var cells = Regex.Matches(row.Groups[2].Value, @"<t[dh]\b[^>]*>(.*?)</t[dh]>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>().Select(c => c.Groups[1].Value).ToList();
                var text = cells.Count > 0 ? string.Join("\t", cells.Select(Text)) : Text(row.Groups[2].Value);
                var paragraph = new Paragraph();
                paragraph.Inlines.Add(new Span(text));
                section.Blocks.Add(paragraph);
            }

            var document = new RadDocument();
            document.Sections.Add(section);
            return document;
        }

        /// <summary>
        /// Writes the document as HTML paragraphs.
        /// </summary>
        public void Export(RadDocument document, Stream output)
        {
            var writer = new StreamWriter(output);
            writer.Write("<html><body>");
            foreach (var text in document.GetParagraphTexts())
            {
                writer.Write("<p>" + WebUtility.HtmlEncode(text) + "</p>");
            }

            writer.Write("</body></html>");
            writer.Flush();
        }

        private static string Text(string html) => WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)).Trim();
    }
}
