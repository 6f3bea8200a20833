namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a miscellaneous template.
    /// </summary>
    public interface IMiscellaneousTemplate
    {
        /// <summary>
        /// Gets a value indicating whether auto scroll mode is turned on or not.
        /// </summary>
        bool IsAutoScroll
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether auto scroll the y-axis mode is turned on or not.
        /// </summary>
        bool IsAutoSizeYAxis
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether the 1:1 scale mode is turned on or not.
        /// </summary>
        bool IsScaleOneToOne
        {
            get;
            set;
        }

        /// <summary>
        /// Gets <see cref="AutoSizeYMinMaxBounds">preferred Y-limits</see> behavior.
        /// </summary>
        AutoSizeYMinMaxBounds AutoSizeYMinMaxBounds
        {
            // Read-only, unlike the other miscellaneous settings.
            get;
        }

        /// <summary>
        /// Gets right margin size.
        /// </summary>
        int RightMargin
        {
            // Writable; the size of the empty area kept to the right of the last bar.
            get;
            set;
        }
    }
}
