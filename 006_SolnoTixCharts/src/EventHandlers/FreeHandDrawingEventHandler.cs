/*
 * Draws a freehand line. A press starts a new FreeHand object for the frame with its first point
 * and adds it to the chart object service at once. Every move while drawing appends a point and
 * asks for a redraw, and the release adds the last point, lets the parent possibly switch back to
 * the default handler and ends the stroke. Points are kept in chart coordinates, a date and a
 * value, not in screen pixels.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
	public class FreeHandDrawingEventHandler : ChartObjectEventHandler
	{
		private readonly IChartObjectService _chartObjectService;
		private readonly IXTransformationService _xTransformationService;
		private readonly IYTransformationService _yTransformationService;
		private readonly IDrawRequestor _drawRequestor;
		/// <summary>
		/// The stroke in progress; it is null between strokes, so moves and releases without a
		/// prior press do nothing.
		/// </summary>
		private FreeHand _freeHand;
		public FreeHandDrawingEventHandler(IEventHandlerService eventHandlerService, IChartObjectService chartObjectService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IChartPropertyRegistry propertyRegistry, IDrawRequestor drawRequestor)
			: base(eventHandlerService, propertyRegistry)
		{
			if (chartObjectService == null) throw new ArgumentNullException("chartObjectService");
			if (xTransformationService == null) throw new ArgumentNullException("xTransformationService");
			if (yTransformationService == null) throw new ArgumentNullException("yTransformationService");
			_chartObjectService = chartObjectService;
			_xTransformationService = xTransformationService;
			_yTransformationService = yTransformationService;
			_drawRequestor = drawRequestor;
		}

		public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(frameId, e);
			_freeHand = new FreeHand{FrameId=frameId};
			_freeHand.Points.Add(ToChartPoint(e));
			// Added on press so the object is shown while it grows; later points go into this same
			// instance.
			_chartObjectService.Add(_freeHand);
		}

		public override void OnMouseMove(Guid frameId, MouseEventArgs e)
		{
			base.OnMouseMove(frameId, e);
			if (_freeHand == null) return;
			_freeHand.Points.Add(ToChartPoint(e));
			_drawRequestor.Redraw();
		}

		public override void OnMouseLeftButtonUp(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(frameId, e);
			if (_freeHand == null) return;
			_freeHand.Points.Add(ToChartPoint(e));
			OnObjectCreated();
			// Cleared last, so OnObjectCreated runs while the stroke is still current; the next
			// press starts a fresh object.
			_freeHand = null;
		}

		private ChartPoint ToChartPoint(RoutedEventArgs e)
		{
			Point point = ToPoint(e);
			// X becomes a date and Y becomes a value; Y is cast to decimal because GetValueByY
			// takes a decimal.
			return new ChartPoint(_xTransformationService.GetDateByScreenX(point.X), _yTransformationService.GetValueByY((decimal)point.Y));
		}
	}
}
