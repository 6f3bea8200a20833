// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the text span.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A run of text.
    /// </summary>
    public class Span : Inline
    {
        /// <summary>
        /// Creates an empty span.
        /// </summary>
        public Span()
        {
        }

        /// <summary>
        /// Creates a span of text.
        /// </summary>
        public Span(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// The text.
        /// </summary>
        public string Text { get; set; }
    }
}
