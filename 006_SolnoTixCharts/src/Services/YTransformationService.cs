/*
 * Maps price values to Y pixels and back for one chart frame. On each
 * PrepareForDrawingRequestedEvent it first updates the X service for the same version, so the
 * visible index range is current, then picks a value range: the visible data, a one-to-one pip
 * scale or a frozen range. From that range it derives the average, a pixels-per-value factor and a
 * drawing offset, which both conversions share. The main frame is found by comparing this instance
 * with the one registered in the default frame's container.
 */
using IxneDor.Helpers;
using SolnoTix.Algo;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using JetBrains.Annotations;
using LightInject;
using Prism.Events;
using System;

namespace SolnoTix.Charts.Services
{
    public class YTransformationService : IYTransformationService, IDisposable
    {
        /// <summary>
        /// The value range fills 80% of the height; DrawingOffsetRatio leaves 10% above it and,
        /// with no center offset, 10% below.
        /// </summary>
        protected const decimal VisibleAreaRatio = 0.8m;

        private const decimal DrawingOffsetRatio = 0.1m;

        /// <summary>
        /// Range widths below this count as zero amplitude.
        /// </summary>
        private const double Tolerance = 0.00000001;
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IFrameHolder _frameHolder;

        private readonly IFrameService _frameService;

        protected readonly ISizeService ChartSizeService;
        private readonly IValueRangeService _dataService;
        protected readonly IXTransformationService XTransformationService;
        protected readonly IModelTracker ModelTracker;

        private decimal _average;
        private decimal _drawingOffset;
        private bool _isZeroAmplitude;

        private MinMax _minMax;

        private bool? _isMainFrame;
        private decimal _pixelsPerAmplitude;

        public YTransformationService(
            [NotNull] ISizeService chartSizeService,
            IDisplaySettingsService displaySettingsService,
            IXTransformationService xTransformationService,
            IValueRangeService dataService,
            IEventAggregator eventAggregator,
            IFrameService frameService,
            IFrameHolder frameHolder,
            IModelTracker modelTracker
            )
        {
            if (chartSizeService == null)
            {
                throw new ArgumentNullException("chartSizeService");
            }

            if (displaySettingsService == null)
            {
                throw new ArgumentNullException("displaySettingsService");
            }

            if (xTransformationService == null)
            {
                throw new ArgumentNullException("xTransformationService");
            }

            if (dataService == null)
            {
                throw new ArgumentNullException("dataService");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (frameService == null)
            {
                throw new ArgumentNullException("frameService");
            }

            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }

            if (frameHolder == null)
            {
                throw new ArgumentNullException("frameHolder");
            }

            ModelTracker = modelTracker;
            ChartSizeService = chartSizeService;
            _displaySettingsService = displaySettingsService;
            XTransformationService = xTransformationService;
            _dataService = dataService;
            _eventAggregator = eventAggregator;
            _frameService = frameService;
            _frameHolder = frameHolder;

            _eventAggregator.GetEvent<PrepareForDrawingRequestedEvent>()
                .Subscribe(OnPrepareForDrawing);
        }

        /// <summary>
        /// Resolved on first read and cached in _isMainFrame, so it is not re-evaluated afterwards.
        /// </summary>
        private bool IsMainFrame
        {
            get
            {
                if (_isMainFrame == null)
                {
                    _isMainFrame = ReferenceEquals(this, _frameService.GetDefault().Container.GetInstance<IYTransformationService>());
                }

                return _isMainFrame.Value;
            }
        }

        /// <summary>
        /// Trend frames ignore the per-frame zoom and use Chart.DefaultZoomY.
        /// </summary>
        private decimal CorrectZoomY
        {
            get
            {
                return _frameHolder.Frame.Type == FrameType.Trend ? Chart.DefaultZoomY : _displaySettingsService.GetZoomY(_frameHolder.Frame.Id);
            }
        }

        /// <summary>
        /// Example: height 500, Delta() 10, Average() 105, zoom 1 and no center offset give inner
        /// height 400, 40 pixels per unit and offset 50 + 200 = 250, so 110 maps to 50 and 100 maps
        /// to 450. With zero amplitude every value maps to one Y. On overflow it returns the
        /// decimal limit matching the sign of value.
        /// </summary>
        public decimal GetYByValue(decimal value)
        {
            try
            {
                return ((_drawingOffset - ((_isZeroAmplitude ? 1.0m : value) - _average) * _pixelsPerAmplitude).Normalize());
            }
            catch (OverflowException)
            {
                return value > 0 ? decimal.MaxValue : decimal.MinValue;
            }
        }

        /// <summary>
        /// Inverse of GetYByValue over the same snapshot; with zero amplitude y is ignored and one
        /// fixed value comes back.
        /// </summary>
        public decimal GetValueByY(decimal y)
        {
            try
            {
                return _average + (_drawingOffset - (_isZeroAmplitude ? 1 : y)) / _pixelsPerAmplitude;
            }
            catch (OverflowException)
            {
                return y > 0 ? decimal.MaxValue : decimal.MinValue;
            }
        }

        public MinMax GetMinMaxValue()
        {
            return _minMax;
        }

        /// <summary>
        /// Unless the model asks for one-to-one scale with a market and without auto-size, the
        /// visible data range is returned as is. One-to-one example: height 500 gives 400, bars 8
        /// pixels apart and a pip size of 0.0001 give delta 400 / 2 / 8 * 0.0001 = 0.0025. That
        /// makes 50 pips over 400 pixels, so one pip spans one bar width.
        /// </summary>
        protected virtual MinMax GetMinMax()
        {
            int start = XTransformationService.GetStartItemIndex();
            int count = XTransformationService.GetVisibleItemCount();

            MinMax lineSourceValueRange = _dataService.GetMinMaxValue(start, count);

            if (ModelTracker.Model == null || !ModelTracker.Model.IsScaleOneToOne || ModelTracker.Model.Market == null || ModelTracker.Model.IsAutoSizeYAxis)
            {
                return lineSourceValueRange;
            }

            int width = Math.Abs(XTransformationService.GetXByIndex(0) - XTransformationService.GetXByIndex(1));
            decimal height = ChartSizeService.GetHeight() * VisibleAreaRatio;
            decimal avg = lineSourceValueRange.Average();
            decimal delta = height / 2 / width * ModelTracker.Model.Market.PriceDecimalPlaces.ToPipSize();

            return new MinMax(avg - delta, avg + delta);
        }

        /// <summary>
        /// The X call must come first because GetMinMax reads its start index and visible count.
        /// The version check there makes whichever X update runs second do nothing.
        /// </summary>
        private void OnPrepareForDrawing(long version)
        {
            XTransformationService.OnPrepareForDrawing(version);

            SetMinMax();

            _average = _minMax.Average();

            double delta = _minMax.Delta();
            int height = ChartSizeService.GetHeight();
            decimal innerHeight = height * VisibleAreaRatio;

            _isZeroAmplitude = Math.Abs(delta) < Tolerance;

            // Zero amplitude uses a factor of 1 instead of dividing by the near-zero width.
            _pixelsPerAmplitude = _isZeroAmplitude ? 1.0m : ((double)innerHeight / delta * (double)CorrectZoomY).ToDecimal();

            decimal centerOffsetY = _displaySettingsService.GetCorrectCenterOffsetY(_frameHolder.Frame.Id);

            _drawingOffset = height * DrawingOffsetRatio + innerHeight / 2 - centerOffsetY;

            if (_minMax != MinMax.Empty && XTransformationService.GetVisibleItemCount() > 0 && IsMainFrame)
            {
                // DockedBalloon bar labels must be repositioned each time when custom Y period or Min/Max values were changed (so that they are always visible)
                ModelTracker.Model.MoveBalloonsToDefaultPosition();
            }
        }

        /// <summary>
        /// Auto-size, one-to-one scale and frames other than the main one all compute from data.
        /// Only the main frame with manual scaling uses the frozen range. If that range is empty or
        /// has near-zero width, the data range is computed and passed to SetAutoSizeYAxis with the
        /// auto-size flag unchanged.
        /// </summary>
        private void SetMinMax()
        {
            if (_displaySettingsService.GetAutoSizeYAxis()
                || !_displaySettingsService.GetAutoSizeYAxis() && ModelTracker.Model != null && ModelTracker.Model.IsScaleOneToOne
                || !IsMainFrame
                )
            {
                _minMax = GetMinMax();
                return;
            }
            _minMax = _displaySettingsService.GetFrozenMinMaxValue();
            if (_minMax == MinMax.Empty || Math.Abs(_minMax.Delta()) < Tolerance)
            {
                _minMax = GetMinMax();
                _displaySettingsService.SetAutoSizeYAxis(_displaySettingsService.GetAutoSizeYAxis(), _minMax);
            }

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribing stops later draw preparations from updating this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _eventAggregator.GetEvent<PrepareForDrawingRequestedEvent>()
                    .Unsubscribe(OnPrepareForDrawing);
            }
        }
    }
}
