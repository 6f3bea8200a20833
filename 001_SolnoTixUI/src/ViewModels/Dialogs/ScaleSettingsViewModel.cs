/*
 * Backs the chart's vertical scale dialog. The constructor reads the current top and bottom values
 * from the Y transformation at pixel 0 and at the ruler height, rounded to five decimals, and
 * derives a spinner step from their range. Initialize must be called with the chart template
 * before submit, because OnSubmit writes the one-to-one flag into it. On submit, the Y zoom is
 * either matched to the X zoom or set to the pixel positions of the entered Max and Min.
 */
using System;
using System.Globalization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
    public class ScaleSettingsViewModel : DialogViewModel
    {
        private const string ScaleSettingsKey = "InstrumentChart_Scale_Settings";

        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly IYTransformationService _yTransformationService;
        private readonly IZoomService _zoomService;
        private readonly IFrameHolder _frameHolder;

        private IChartTemplate _chartTemplate;

        private decimal _max;
        private bool _isFixOneToOneEnabled;
        private decimal _min;
        private double _smallChange;

        protected override string KeyTitle
        {
            get { return ScaleSettingsKey; }
        }

        public bool IsFixOneToOneEnabled
        {
            get { return _isFixOneToOneEnabled; }
            set { Set(ref _isFixOneToOneEnabled, value, nameof(IsFixOneToOneEnabled)); }
        }

        /// <summary>
        /// Minimal Y Value
        /// </summary>
        public decimal Min
        {
            get { return _min; }
            set { Set(ref _min, value, nameof(Min)); }
        }

        /// <summary>
        /// Maximal Y Value
        /// </summary>
        public decimal Max
        {
            get { return _max; }
            set { Set(ref _max, value, nameof(Max)); }
        }

        public double SmallChange
        {
            get { return _smallChange; }
            set { Set(ref _smallChange, value, nameof(SmallChange)); }
        }

        public override ViewType ViewType
        {
            get { return DialogViews.ScaleSettings; }
        }

        public ScaleSettingsViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IYTransformationService yTransformationService,
            IDisplaySettingsService displaySettingsService,
            IYRulerSizeService sizeService,
            IZoomService zoomService,
            IFrameHolder frameHolder)
            : base (localizationRegistry, eventAggregator)
        {
            _yTransformationService = yTransformationService;
            _displaySettingsService = displaySettingsService;
            _zoomService = zoomService;
            _frameHolder = frameHolder;

            // Pixel 0 is the top of the ruler, so it gives the maximum value, and the ruler height
            // gives the minimum.
            Max = Math.Round(_yTransformationService.GetValueByY(0), 5);
            Min = Math.Round(
                _yTransformationService.GetValueByY((decimal)sizeService.GetHeight()), 5);

            InitializeNumberFormats();
        }

        public void Initialize(IChartTemplate chartTemplate)
        {
            // Writes the field directly, so no change notification is raised for the initial flag.
            _isFixOneToOneEnabled = chartTemplate.AppearanceTemplates.Miscellaneous.IsScaleOneToOne;
            _chartTemplate = chartTemplate;
        }

        /// <summary>
        /// The step starts at 1 and is scaled by powers of ten from the digit count of the range
        /// text. Below 10, the fractional digits count, less one, divide the step. Otherwise the
        /// integer digits count, less two, multiply it. For example, a range printed as 0.0345 has
        /// 4 fractional digits and gives 0.001. A range printed as 2500 has 4 integer digits and
        /// gives 100.
        /// </summary>
        private void InitializeNumberFormats()
        {
            SmallChange = 1;

            var range = Max - Min;
            // A zero range has no digits to measure, so the step stays 1.
            if (range == 0) return;

            var rangeParts = Convert.ToString(range, CultureInfo.CurrentCulture).Split(
                new[] { CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator }, StringSplitOptions.None);
            var mkLess   = range < 10;
            var absPart  = mkLess ? (rangeParts.Length > 1 ? rangeParts[1] : string.Empty) : rangeParts[0];
            var absLimit = absPart.Length - (mkLess ? 1 : 2);

            for (var i = 0; i < absLimit; i++)
                SmallChange = mkLess
                              ? Math.Round(SmallChange / 10, 5)
                              : Math.Round(SmallChange * 10, 5);
        }

        protected override void OnSubmit()
        {
            _chartTemplate.AppearanceTemplates.Miscellaneous.IsScaleOneToOne = IsFixOneToOneEnabled;

            if (IsFixOneToOneEnabled)
            {
                var zoomX = _displaySettingsService.GetZoomX();
                _displaySettingsService.SetZoomY(zoomX, _frameHolder.Frame.Id);
            }
            else
            {
                // Larger values sit higher on screen with a smaller Y, so Max gives the minimal Y
                // and Min gives the maximal Y.
                var minimal = _yTransformationService.GetYByValue(Max);
                var maximal = _yTransformationService.GetYByValue(Min);

                _zoomService.ZoomY(_frameHolder.Frame.Id, minimal, maximal);
            }

            // The base submit runs only after the template flag and the zoom have been applied.
            base.OnSubmit();
        }
    }
}
