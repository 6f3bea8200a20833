namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for the ahow/hide features.
    /// </summary>
    public interface IShowHideTemplate
    {
        /// <summary>
        /// Gets a value indicating whether to show cross hair.
        /// </summary>
        bool ShowCrossHair
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the quotes panel.
        /// </summary>
        bool ShowQuotesPanel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the current rate line.
        /// </summary>
        bool ShowCurrentRateLine
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the grid lines.
        /// </summary>
        bool ShowGridLines
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the status line.
        /// </summary>
        bool ShowStatusLine
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the chart toolbar.
        /// </summary>
        bool ShowChartToolbar
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the highest and the lowest zones.
        /// </summary>
        bool ShowHighLowZone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show the horizontal line price level
        /// </summary>
        bool ShowHorizontalLinePriceLevel
        {
            get;
            set;
        }
    }
}
