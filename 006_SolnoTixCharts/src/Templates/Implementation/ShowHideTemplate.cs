/*
 * Holds the visibility switches for chart parts: crosshair, quotes panel, current-rate line, grid
 * lines, status line, toolbar, high/low zone and horizontal-line price level. Most switches store
 * into a backing field through ObjectBase.Set. ShowCurrentRateLine is a plain auto-property and
 * does not pass through Set.
 */
using IxneDor.Core;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class ShowHideTemplate : ObjectBase, IShowHideTemplate
    {
        private bool _showCrossHair;
        private bool _showQuotesPanel;

        private bool _showGridLines;
        private bool _showStatusLine;
        private bool _showChartToolbar;
        private bool _showHighLowZone;
        private bool _showHorizontalLinePriceLevel;

        public bool ShowCrossHair
        {
            get { return _showCrossHair; }
            set
            {
                Set(ref _showCrossHair, value);
            }
        }

        public bool ShowQuotesPanel
        {
            get { return _showQuotesPanel; }
            set
            {
                Set(ref _showQuotesPanel, value);
            }
        }

        public bool ShowCurrentRateLine { get; set; }

        public bool ShowGridLines
        {
            get { return _showGridLines; }
            set
            {
                Set(ref _showGridLines, value);
            }
        }

        public bool ShowStatusLine
        {
            get { return _showStatusLine; }
            set
            {
                Set(ref _showStatusLine, value);
            }
        }

        public bool ShowChartToolbar
        {
            get { return _showChartToolbar; }
            set
            {
                Set(ref _showChartToolbar, value);
            }
        }

        public bool ShowHighLowZone
        {
            get { return _showHighLowZone; }
            set
            {
                Set(ref _showHighLowZone, value);
            }
        }

        public bool ShowHorizontalLinePriceLevel
        {
            get { return _showHorizontalLinePriceLevel; }
            set
            {
                Set(ref _showHorizontalLinePriceLevel, value);
            }
        }


        /// <summary>
        /// ShowCrossHair and ShowQuotesPanel are not assigned here and start false. ShowHighLowZone
        /// is explicitly off and the remaining switches are on. TrackIsDirty comes last, so these
        /// defaults are applied before tracking is enabled.
        /// </summary>
        public ShowHideTemplate()
        {
            ShowCurrentRateLine = true;
            ShowGridLines = true;
            ShowStatusLine = true;
            ShowChartToolbar = true;
            ShowHighLowZone = false;
            ShowHorizontalLinePriceLevel = true;
            TrackIsDirty = true;
        }

       
    }
}
