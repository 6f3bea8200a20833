using GALVENO.UI.Interfaces;
using Telerik.Windows.Controls;

namespace SolnoTix.UI.Business.Docking
{
    /// <summary>
    /// View Info
    /// </summary>
    public class ViewInfo : IViewInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewInfo"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        internal ViewInfo(RadPane item)
        {
            // The cast throws if the pane's title is not a string.
            Title = (string)item.Title;
            // The id is the docking serialization tag, so it matches the identity used for saved
            // layouts.
            Id = RadDocking.GetSerializationTag(item);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewInfo"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="id">The id.</param>
        public ViewInfo(string title, string id)
        {
            Title = title;
            Id = id;
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string Id { get; private set; }
    }
}
