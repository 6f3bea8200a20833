// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the arguments of a hyperlink click in a rich text box.
namespace Telerik.Windows.Documents.Model
{
    using System;

    /// <summary>
    /// Raised when a hyperlink of a document is clicked.
    /// </summary>
    public class HyperlinkClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the clicked link.
        /// </summary>
        public HyperlinkClickedEventArgs(string url)
        {
            this.URL = url;
        }

        /// <summary>
        /// Address of the clicked link.
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// True once a handler has acted on the click, so the box does not follow the link itself.
        /// </summary>
        public bool Handled { get; set; }
    }
}
