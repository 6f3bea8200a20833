/*
 * Collects the chart objects that fall inside a screen rectangle by visiting each object and
 * testing its projected geometry against Selection. Chart coordinates go through the X and Y
 * transformation services to screen points, which are truncated to integer Points. Those points
 * are then tested with Rectangle.Contains, or IntersectsWith for the two straight-line types.
 * Matches accumulate in one list shared across visits, so a caller sets Selection, visits the
 * objects, reads SelectedObjects and calls Reset before the next selection. Most overridden visits
 * require the whole object inside; horizontal and vertical lines need only intersect, and comments
 * need only their center inside.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
	/// <summary>
	/// Gets all <see cref="IChartObject"/>s that are in a given <see cref="Selection"/> as <see cref="Rectangle"/>.
	/// </summary>
	public class SelectedObjectsVisitor : SizeAwareVisitor, ISelectedObjectsVisitor
	{
		#region Member

		/// <summary>
		/// Shared by all visits and cleared only by Reset; visiting the same object twice without a
		/// Reset adds it twice.
		/// </summary>
		private readonly List<IChartObject> _selectedObjects = new List<IChartObject>();
		/// <summary>
		/// Used only to read the market's price decimal places when projecting Gann objects.
		/// </summary>
		private readonly IModelTracker _modelTracker;
		/// <summary>
		/// Used only as an argument to GannObjectBase.ToLine.
		/// </summary>
		private readonly IPeriodService _periodService;

		#endregion

		#region Properties

		/// <see cref="ISelectedObjectsVisitor.SelectedObjects"/>
		public IEnumerable<IChartObject> SelectedObjects
		{
			// Returns the live list, not a copy. A later visit or Reset changes what an earlier
			// caller sees, and adding during an enumeration makes the enumerator throw.
			get { return _selectedObjects; }
		}

		/// <see cref="ISelectedObjectsVisitor.Selection"/>
		public Rectangle Selection { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="modelTracker">The <see cref="IModelTracker"/>.</param>
		/// <param name="templateService">The <see cref="ITemplateService"/>.</param>
		/// <param name="xTransformationService">The <see cref="IXTransformationService"/>.</param>
		/// <param name="yTransformationService">The <see cref="IYTransformationService"/>.</param>
		/// <param name="sizeService">The <see cref="ISizeService"/>.</param>
        /// <param name="barService">The <see cref="IBarService"/>.</param>
        /// <param name="periodService">The <see cref="IPeriodService"/>.</param>
		/// <exception cref="ArgumentNullException">Argument was null.</exception>
        public SelectedObjectsVisitor(IModelTracker modelTracker, ITemplateService templateService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ISizeService sizeService, IBarService barService, IPeriodService periodService)
			: base(templateService, xTransformationService, yTransformationService, sizeService, barService)
		{
		    // Only the two dependencies stored in this class are checked here; the rest are handed
		    // to the base constructor.
		    if (modelTracker == null)
		        throw new ArgumentNullException("modelTracker");
            if (periodService == null)
		        throw new ArgumentNullException("periodService");
            _modelTracker = modelTracker;
            _periodService = periodService;
        }

		#endregion

		#region Public Methods

		/// <see cref="ISelectedObjectsVisitor.Reset"/>
		public void Reset()
		{
			// Must run between selections; otherwise objects from the previous rectangle remain in
			// SelectedObjects.
			_selectedObjects.Clear();
		}

		/// <see cref="SizeAwareVisitor.VisitFreeHand"/>
		public override void VisitFreeHand(FreeHand curve)
		{
			// The curve's whole bounding rectangle must lie inside Selection; Rectangle.Contains
			// returns false for a partial overlap.
			if (Selection.Contains(curve.GetRect(XTransformationService, YTransformationService)))
			{
				_selectedObjects.Add(curve);
			}
		}

		/// <see cref="SizeAwareVisitor.VisitSymbol"/>
		public override void VisitSymbol(Symbol symbol)
		{
		    // The symbol's screen rectangle comes from the base visitor and must be fully
		    // contained.
		    var symbolRect = GetSymbolRect(symbol);
		    if (Selection.Contains(symbolRect))
			{
				_selectedObjects.Add(symbol);
			}
		}


		/// <see cref="SizeAwareVisitor.VisitHorizontalLine"/>
		public override void VisitHorizontalLine(HorizontalLine line)
		{
			// Intersection is enough here, unlike the full containment used for most shapes. The
			// base helper turns the line's Value into a rectangle.
			if (Selection.IntersectsWith(GetLineAsRect(line.Value)))
			{
				_selectedObjects.Add(line);
			}
		}

        /// <see cref="SizeAwareVisitor.VisitVerticalLine"/>
		public override void VisitVerticalLine(VerticalLine line)
		{
            // As with horizontal lines, any overlap with the rectangle built by the base helper
            // selects the line.
            if (Selection.IntersectsWith(GetVerticalLineAsRect(line)))
			{
				_selectedObjects.Add(line);
			}
		}

        /// <see cref="SizeAwareVisitor.VisitTriangle"/>
		public override void VisitTriangle(Triangle triangle)
		{
			VisitPolygon(triangle);
		}

        /// <see cref="SizeAwareVisitor.VisitParallelogram"/>
		public override void VisitParallelogram(Parallelogram parallelogram)
		{
			VisitPolygon(parallelogram);
		}

        /// <see cref="SizeAwareVisitor.VisitEllipse"/>
		public override void VisitEllipse(Ellipse ellipse)
		{
			VisitPolygon(ellipse);
		}

		/// <see cref="SizeAwareVisitor.VisitTrendLine"/>
		public override void VisitTrendLine(TrendLine trenLine)
		{
            VisitVectorChartLine(trenLine);
		}

        /// <see cref="SizeAwareVisitor.VisitTrendLineByAngle"/>
        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            VisitVectorChartLine(line);
        }

		/// <see cref="SizeAwareVisitor.VisitRegressionLine"/>
		public override void VisitRegressionLine(RegressionLine line)
		{
            // Each channel type is projected to a line using its own channel template from the
            // template service; both endpoints must then lie inside Selection.
            VisitChannelObject(line, TemplateService.GetChartObjectTemplates().ChannelObjects.RegressionLine);
		}
        
		/// <see cref="SizeAwareVisitor.VisitStandardDeviationChannel"/>
		public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
		{
            VisitChannelObject(channel, TemplateService.GetChartObjectTemplates().ChannelObjects.StandardDeviationChannel);
		}

        /// <see cref="SizeAwareVisitor.VisitGannLine"/>
		public override void VisitGannLine(GannLine line)
		{
			VisitGannObject(line);
		}

        /// <see cref="SizeAwareVisitor.VisitGannFan"/>
		public override void VisitGannFan(GannFan fan)
		{
			VisitGannObject(fan);
		}

        /// <see cref="SizeAwareVisitor.VisitGannGrid"/>
		public override void VisitGannGrid(GannGrid grid)
		{
			VisitGannObject(grid);
		}

        /// <see cref="SizeAwareVisitor.VisitFibonacciRetracement"/>
        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
		{
            VisitFibonacciObject(retracement);
		}

        /// <see cref="SizeAwareVisitor.VisitFibonacciFan"/>
        public override void VisitFibonacciFan(FibonacciFan fan)
		{
            VisitFibonacciObject(fan);
		}

        /// <see cref="SizeAwareVisitor.VisitFibonacciTimeExtension"/>
        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
		{
            VisitFibonacciObject(extension);
		}

        /// <see cref="SizeAwareVisitor.VisitFibonacciArc"/>
        public override void VisitFibonacciArc(FibonacciArc arc)
		{
            VisitFibonacciObject(arc);
		}
        
        /// <see cref="SizeAwareVisitor.VisitFibonacciChannel"/>
        public override void VisitFibonacciChannel(FibonacciChannel channel)
		{
            VisitFibonacciObject(channel);
		}

        /// <see cref="SizeAwareVisitor.VisitFibonacciExpansion"/>
        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
		{
            VisitFibonacciObject(expansion);
		}

        /// <see cref="SizeAwareVisitor.VisitStandardErrorChannel"/>
        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
		{
            VisitChannelObject(channel, TemplateService.GetChartObjectTemplates().ChannelObjects.StandardErrorChannel);
		}

        /// <see cref="SizeAwareVisitor.VisitRaffRegressionChannel"/>
        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
		{
            VisitChannelObject(channel, TemplateService.GetChartObjectTemplates().ChannelObjects.RaffRegressionChannel);
		}

        /// <see cref="SizeAwareVisitor.VisitEquidistantChannel"/>
		public override void VisitEquidistantChannel(EquidistantChannel channel)
		{
            VisitVectorChartLine(channel);
		}

        /// <see cref="SizeAwareVisitor.VisitAndrewsPitchfork"/>
        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
		{
			// Each anchor is converted to screen coordinates and truncated toward zero, so (12.9,
			// 40.2) becomes (12, 40) before the containment test.
			var point1 = Point.Truncate(pitchfork.FirstPoint.ToPoint(XTransformationService, YTransformationService));
			var point2 = Point.Truncate(pitchfork.SecondPoint.ToPoint(XTransformationService, YTransformationService));
			var point3 = Point.Truncate(pitchfork.ThirdPoint.ToPoint(XTransformationService, YTransformationService));
			// All three anchors must be inside; a pitchfork with one anchor outside the rectangle
			// is not selected.
			if ((Selection.Contains(point1)) &&
				(Selection.Contains(point2)) &&
				(Selection.Contains(point3)))
			{
				_selectedObjects.Add(pitchfork);
			}
		}

        /// <see cref="IChartObjectVisitor.VisitComment(Comment)"/>
        public override void VisitComment(Comment comment)
        {
            // Only the comment's center is tested, so a comment whose body crosses the edge is
            // still selected when its center is inside.
            if (!Selection.Contains(Point.Truncate(comment.GetCenter(XTransformationService, YTransformationService, TemplateService))))
                return;
            _selectedObjects.Add(comment);
        }

		#endregion

		#region Private Methods

        /// <summary>
        /// Only the first two anchor points are tested, not the drawn levels or arcs.
        /// </summary>
        private void VisitFibonacciObject(FibonacciObjectBase fibonacciObject)
        {
            var point1 = Point.Truncate(fibonacciObject.FirstPoint.ToPoint(XTransformationService, YTransformationService));
            var point2 = Point.Truncate(fibonacciObject.SecondPoint.ToPoint(XTransformationService, YTransformationService));
            if ((Selection.Contains(point1)) &&
                (Selection.Contains(point2)))
            {
                _selectedObjects.Add(fibonacciObject);
            }
        }

        /// <summary>
        /// ToLine comes from the base visitor and uses the given template. The result is tested by
        /// its two endpoints, truncated as in the other helpers.
        /// </summary>
        private void VisitChannelObject(ChannelObjectBase channelObject, IChannelObjectTemplate channelTemplate)
        {
			var line = ToLine(channelObject, channelTemplate);
			if ((Selection.Contains(Point.Truncate(line.Point1))) &&
				(Selection.Contains(Point.Truncate(line.Point2))))
			{
				_selectedObjects.Add(channelObject);
			}
        }

        private void VisitGannObject(GannObjectBase gannObject)
		{
			// ToLine returns a tuple and only its first item is tested. The price decimal places
			// are read from the current model, so the tracker's Model and its Market must be set.
			var line = gannObject.ToLine(XTransformationService, _periodService, YTransformationService, _modelTracker.Model.Market.PriceDecimalPlaces).Item1;
			if ((Selection.Contains(Point.Truncate(line.Point1))) &&
				(Selection.Contains(Point.Truncate(line.Point2))))
			{
				_selectedObjects.Add(gannObject);
			}
		}
        
        private void VisitVectorChartLine(VectorChartLine line)
		{
			var startPoint = Point.Truncate(line.StartPoint.ToPoint(XTransformationService, YTransformationService));
			var endPoint = Point.Truncate(line.EndPoint.ToPoint(XTransformationService, YTransformationService));
			if ((Selection.Contains(startPoint)) &&
				(Selection.Contains(endPoint)))
			{
				_selectedObjects.Add(line);
			}
		}

		private void VisitPolygon(ChartShapeBase chartShape)
		{
            // The cached ScreenShape is used when present; otherwise a new one is built from the
            // shape and the transformation services.
            var screenShape = chartShape.ScreenShape ?? new ScreenShape(chartShape, XTransformationService, YTransformationService);
			// The length check matters because All returns true for an empty sequence, so without
			// it a shape with no points would always be selected.
			if ((screenShape.Points.Length > 0) &&
			    (screenShape.Points.All(point => Selection.Contains(Point.Truncate(point)))))
			{
				_selectedObjects.Add(chartShape);
			}
		}

		#endregion
	}
}
