/*
 * Shared geometry for Gann objects, which are stored not as two points but as a start point, a Run
 * in whole bar widths and a Scale in pips of price per bar. GetEndPoint turns these into a screen
 * end point, and SetStartPoint and SetEndPoint go the other way when a handle is dragged,
 * rewriting Run and Scale from screen positions. The factor-1 end point calculation caches the
 * base start and end on the instance, and every other factor is scaled from that cache, so a
 * factor-1 call must come first.
 */
using System;
using System.Drawing;
using IxneDor.Helpers;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Base class for Gann objects.
    /// </summary>
    public abstract class GannObjectBase : ChartLine, IAlertHolder
    {
        /// <summary>
        /// Screen positions from the most recent GetEndPoint call with factor 1; calls with any
        /// other factor read them.
        /// </summary>
        private PointF _baseStartPoint;
        private PointF _baseEndPoint;

        /// <summary>
        /// Both handles use the pointer cursor; the object starts with a new start point, zero Run
        /// and Scale, and a new alert.
        /// </summary>
        protected GannObjectBase()
        {
            StartPoint = new ChartPoint();
            StartPointPart = new ChartObjectPart(this, false, CursorType.Pointer);
            EndPointPart = new ChartObjectPart(this, false, CursorType.Pointer);
            Alert = new AlertInfo();
        }

        /// <summary>
        /// Gets the start point part. 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart StartPointPart { get; private set; }

        /// <summary>
        /// Gets the end point part.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart EndPointPart { get; private set; }

        /// <summary>
        /// Gets or sets the first point.
        /// </summary>
        /// <value>
        /// The first point.
        /// </value>
        public ChartPoint StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the run.
        /// </summary>
        /// <value>
        /// The run.
        /// </value>
        public int Run { get; set; }

        /// <summary>
        /// Gets or sets the scale.
        /// </summary>
        /// <value>
        /// The scale.
        /// </value>
        public decimal Scale { get; set; }
        
        /// <summary>
        /// Gets or sets the alert.
        /// </summary>
        /// <value>
        /// The alert.
        /// </value>
        public AlertInfo Alert { get; set; }

        public PointF GetStartPoint(IXTransformationService xTransformationService, IPeriodService periodService,
            IYTransformationService yTransformationService)
        {
            return StartPoint.ToPoint(xTransformationService, periodService, yTransformationService);
        }

        public PointF GetEndPoint(IXTransformationService xTransformationService, IPeriodService periodService,
            IYTransformationService yTransformationService, int priceDecimalPlaces, decimal factor)
        {
            // Only factor 1 computes from the stored data, and only it refreshes the cache.
            if (factor == 1)
            {
                var scale = Scale * factor;
                _baseStartPoint = GetStartPoint(xTransformationService, periodService, yTransformationService);
                const int basePipsScale = 100;
                // dy is the screen height of one Scale step: Scale goes through ToRate, is
                // evaluated at 100 times its size, and the pixel difference from value 0 is
                // divided back by 100.
                var dy = (float) (yTransformationService.GetYByValue(0) - yTransformationService.GetYByValue(scale.ToRate(priceDecimalPlaces)*basePipsScale))/basePipsScale;
                // End X lies Run bar widths past the start (Run 5 × 8 px = 40 px); end Y moves by
                // dy per bar, or by a single dy when Run is 0.
                _baseEndPoint = new PointF
                    {
                        X = (_baseStartPoint.X + Run * (float) xTransformationService.GetEffectiveItemWidth()),
                        Y = _baseStartPoint.Y - (Run != 0 ? dy * Run : dy)
                    };
                return _baseEndPoint;
            }
            // Other factors keep the base end X and scale only the Y offset from the start: with
            // start Y 300, base end Y 260 and factor 0.5, the result is Y 280.
            return new PointF
                { 
                    X = _baseEndPoint.X,
                    Y = (_baseEndPoint.Y - _baseStartPoint.Y) * (float)factor + _baseStartPoint.Y
                };
            
        }

        public PointF GetEndPoint(IXTransformationService xTransformationService, IPeriodService periodService,
            IYTransformationService yTransformationService, int priceDecimalPlaces)
        {
            return GetEndPoint(xTransformationService, periodService, yTransformationService, priceDecimalPlaces, 1);
        }

        public void SetStartPoint(PointF point, IXTransformationService xTransformationService,
            IPeriodService periodService, IYTransformationService yTransformationService, int priceDecimalPlaces)
        {
            // The end point is captured before StartPoint changes, because GetEndPoint derives it
            // from StartPoint, Run and Scale.
            var endPoint = GetEndPoint(xTransformationService, periodService, yTransformationService, priceDecimalPlaces);
            var width = (float) xTransformationService.GetEffectiveItemWidth();
            // A start less than one whole bar before the end (a run of 0 or below) is pushed to
            // one bar width before it; with end X 200, width 10 and start X 195 the run is 0, so
            // the start becomes 190.
            if (CalcRun(point.X, endPoint.X, width) <= 0)
            {
                point.X = endPoint.X - width;
            }
            StartPoint.FromPointF(point, xTransformationService, periodService, yTransformationService);
            // Reapplying the saved end point re-derives Run and Scale against the new start.
            SetEndPoint(endPoint, xTransformationService, periodService, yTransformationService, priceDecimalPlaces);
        }

        public void SetEndPoint(PointF point, IXTransformationService xTransformationService, IPeriodService periodService,
            IYTransformationService yTransformationService, int priceDecimalPlaces)
        {
            var startPoint = GetStartPoint(xTransformationService, periodService, yTransformationService);
            point.X += (float)xTransformationService.GetEffectiveItemWidth()/2; // Move point to center. 
            // Run counts whole bar widths, truncated toward zero; with start X 100, shifted point
            // X 143 and width 10, it is 4.
            Run = CalcRun(startPoint.X, point.X, (double)xTransformationService.GetEffectiveItemWidth());
            var dy = (yTransformationService.GetValueByY((decimal) point.Y) - yTransformationService.GetValueByY((decimal) startPoint.Y));
            // Scale is the value change per bar, or the whole change when Run is 0, and is then
            // stored in pips through ToPips; a change of 0.0020 over a Run of 4 gives 0.0005
            // before conversion.
            var scale = (Run != 0) ? dy / Run : dy;
            Scale = scale.ToPips(priceDecimalPlaces);
        }

        protected Line ToLine(IXTransformationService xTransformationService, IPeriodService periodService,
            IYTransformationService yTransformationService, int priceDecimalPlaces, decimal factor)
        {
            var startScreenPoint = GetStartPoint(xTransformationService, periodService, yTransformationService);
            var endScreenPoint = GetEndPoint(xTransformationService, periodService, yTransformationService, priceDecimalPlaces, factor);
            // Both screen points are truncated to whole pixels.
            return new Line(Point.Truncate(startScreenPoint), Point.Truncate(endScreenPoint));
        }

        /// <summary>
        /// The int cast drops the fraction toward zero, so -0.5 widths gives 0, and a second X at
        /// least one full width left of the first gives a negative run.
        /// </summary>
        private static int CalcRun(double firstX, double secondX, double width)
        {
            return (int) ((secondX - firstX) / width);
        }

        /// <summary>
        /// Derived objects return their main line together with the direction it extends in.
        /// </summary>
        public abstract Tuple<Line, LineExtendings> ToLine(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService, int priceDecimalPlaces);
        public abstract IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate);
    }
}
