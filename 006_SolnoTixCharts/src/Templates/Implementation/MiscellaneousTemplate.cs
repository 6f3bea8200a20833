/*
 * Keeps chart behaviour options (auto scroll, Y-axis auto sizing and its bounds, one-to-one
 * scaling, right margin), with every setter routed through ObjectBase.Set onto a backing field.
 */
using IxneDor.Core;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class MiscellaneousTemplate : ObjectBase, IMiscellaneousTemplate
    {
        private bool _isAutoScroll;
        private bool _isAutoSizeYAxis;
        private bool _isScaleOneToOne;
        private AutoSizeYMinMaxBounds _autoSizeYMinMaxBounds;
        private int _rightMargin;

        public bool IsAutoScroll
        {
            get { return _isAutoScroll; }
            set
            {
                Set(ref _isAutoScroll, value);
            }
        }

        public bool IsAutoSizeYAxis
        {
            get { return _isAutoSizeYAxis; }
            set
            {
                Set(ref _isAutoSizeYAxis, value);
            }
        }

        public bool IsScaleOneToOne
        {
            get { return _isScaleOneToOne; }
            set
            {
                Set(ref _isScaleOneToOne, value);
            }
        }

        public AutoSizeYMinMaxBounds AutoSizeYMinMaxBounds
        {
            get { return _autoSizeYMinMaxBounds; }
            set
            {
                Set(ref _autoSizeYMinMaxBounds, value);
            }
        }

        public int RightMargin
        {
            get { return _rightMargin; }
            set
            {
                Set(ref _rightMargin, value);
            }
        }

        /// <summary>
        /// AutoSizeYMinMaxBounds and RightMargin are not assigned here, so they start at the enum's
        /// default value and at 0. TrackIsDirty is enabled after the three assignments above, so
        /// those defaults are applied before tracking starts.
        /// </summary>
        public MiscellaneousTemplate()
        {
            IsAutoScroll = true;
            IsAutoSizeYAxis = true;
            IsScaleOneToOne = false;
            TrackIsDirty = true;
        }
    }
}
