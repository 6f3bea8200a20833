// Stand-in for Prism 4: Microsoft.Practices.Prism.Interactivity.InteractionRequest.Notification.
namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    /// <summary>
    /// What an interaction request carries to the view: a title and some content.
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        public object Content { get; set; }
    }
}
