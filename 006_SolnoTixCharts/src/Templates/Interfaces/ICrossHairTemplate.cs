namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for the <see cref="IBalloonTemplate">balloon</see> for the charts crosshairs.
    /// </summary>
    public interface ICrossHairTemplate : IBalloonTemplate
    {
        /// <summary>
        /// Gets a value indicating whether the horizontal cursor line is visible or not.
        /// </summary>
        bool ShowHorizontalLineCursor
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the horizontal line label is visible or not.
        /// </summary>
        bool ShowHorizontalLineLabel
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the vertical line label is visible or not.
        /// </summary>
        bool ShowVerticalLineLabel
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the vertical cursor line is visible or not.
        /// </summary>
        bool ShowVerticalLineCursor
        {
            get;
        }

        /// <summary>
        /// Gets a border width.
        /// </summary>
        int BorderWidth
        {
            get;
            // Writable, unlike the other crosshair settings.
            set;
        }
    }
}
