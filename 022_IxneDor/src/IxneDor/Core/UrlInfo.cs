using System;

namespace IxneDor.Core
{
    /// <summary>
    /// A link: its address, the title it is shown under and an optional icon key.
    /// </summary>
    public class UrlInfo
    {
        /// <summary>
        /// Initializes a link with its address and title.
        /// </summary>
        public UrlInfo(string url, string title)
        {
            this.Url = url;
            this.Title = title;
        }

        /// <summary>
        /// Initializes a link with its address only, to be opened outside the application when
        /// <paramref name="isExternal"/> is set.
        /// </summary>
        public UrlInfo(string url, bool isExternal)
        {
            this.Url = url;
            this.IsExternal = isExternal;
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets or sets the key of the icon shown with the link.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets whether the link opens outside the application.
        /// </summary>
        public bool IsExternal { get; }

        /// <summary>
        /// Returns whether the text is a well-formed address of the kind.
        /// </summary>
        public static bool IsValidUri(string url, UriKind kind)
        {
            return !string.IsNullOrWhiteSpace(url) && Uri.TryCreate(url, kind, out _);
        }

        /// <summary>
        /// Returns the title, or the address when there is no title.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Title) ? this.Url : this.Title;
        }
    }
}
