/*
 * Zooms the value axis by dragging on the Y ruler. The press records the starting Y and marks the
 * zoom as active. Each move zooms by the distance moved since the last recorded Y and then records
 * the new Y, and the release applies one last step and ends the zoom. Every step asks the draw
 * requestor for a redraw.
 */
using System;
using System.Windows.Input;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers
{
	public class YRullerEventHandler : EventHandlerBase
	{
		private readonly IZoomService _zoomService;
		private readonly IDrawRequestor _drawRequestor;
		private readonly ISizeService _rullerSizeService;
		/// <summary>
		/// Screen Y of the previous step; each zoom amount is measured from here.
		/// </summary>
		private double _initialValue;
		private bool _zoomStarted;

		public YRullerEventHandler(IZoomService zoomService, [NotNull] IDrawRequestor drawRequestor, [NotNull] IYRullerSizeService rullerSizeService)
		{
			if (zoomService == null) throw new ArgumentNullException("zoomService");
			if (drawRequestor == null) throw new ArgumentNullException("drawRequestor");
			if (rullerSizeService == null) throw new ArgumentNullException("rullerSizeService");
			_zoomService = zoomService;
			_drawRequestor = drawRequestor;
			_rullerSizeService = rullerSizeService;
		}

		public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(frameId, e);
			_initialValue = ToPoint(e).Y;
			_zoomStarted = true;
			_drawRequestor.Redraw();
		}

		public override void OnMouseMove(Guid frameId, MouseEventArgs e)
		{
			base.OnMouseMove(frameId, e);
			if (!_zoomStarted) return;
			Zoom(frameId, e);
			// Resetting the baseline after each step makes the zoom incremental: a drag from 100
			// to 90 to 85 gives steps of 10 and then 5, not 10 and then 15.
			_initialValue = ToPoint(e).Y;
			_drawRequestor.Redraw();
		}

		public override void OnMouseLeftButtonUp(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(frameId, e);
			if (_zoomStarted)
			{
				Zoom(frameId, e);
				_drawRequestor.Redraw();
			}
			_zoomStarted = false;
		}

		private void Zoom(Guid frameId, MouseEventArgs e)
		{
			double y = ToPoint(e).Y;
			int height = _rullerSizeService.GetHeight();
			// Positive when the mouse moves up, e.g. from 100 to 90 gives 10; the ruler height is
			// passed along with it.
			double value = _initialValue - y;
			_zoomService.ZoomY(frameId, (decimal)value, (decimal)height);
		}
	}
}
