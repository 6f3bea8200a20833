// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the sizes a ribbon group can take.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The size a ribbon group is shown at.
    /// </summary>
    public enum RibbonGroupVariant
    {
        /// <summary>Large buttons with text.</summary>
        Large,

        /// <summary>Medium buttons with text.</summary>
        Medium,

        /// <summary>Small buttons without text.</summary>
        Small,

        /// <summary>The group collapsed to one button.</summary>
        Collapsed,
    }
}
