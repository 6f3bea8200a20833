/*
 * Places an ellipse on the chart centred on the clicked point, turning four screen points around
 * the click into chart date and value coordinates. The base class decides when CreateObject is
 * called.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers
{
	public class EllipseDrawingEventHandler : ClickDrawingEventHandlerBase
	{
		/// <summary>
		/// Horizontal reach is the full 50 pixels, but vertical reach is EllipseBaseSize / 2 = 25,
		/// so a new ellipse spans 100 by 50 pixels.
		/// </summary>
		private const int EllipseBaseSize = 50;

		public EllipseDrawingEventHandler(
			IEventHandlerService eventHandlerService,
			IChartPropertyRegistry propertyRegistry,
			[NotNull] IChartObjectService chartObjectService,
			[NotNull] IXTransformationService xTransformationService,
			[NotNull] IYTransformationService yTransformationService) :
			base(eventHandlerService, propertyRegistry, chartObjectService, xTransformationService, yTransformationService)
		{
		}

		protected override IChartObject CreateObject(Guid frameId, Point point)
		{
			// The points go top, right, bottom, left around the click, each truncated to int
			// before conversion. A click at (200, 100) gives (200, 75), (250, 100), (200, 125) and
			// (150, 100).
			return new Ellipse(
				XTransformationService.GetDateByScreenX((int) point.X),
				YTransformationService.GetValueByY((int) point.Y - EllipseBaseSize / 2),
				XTransformationService.GetDateByScreenX((int) point.X + EllipseBaseSize),
				YTransformationService.GetValueByY((int) point.Y),
				XTransformationService.GetDateByScreenX((int) point.X),
				YTransformationService.GetValueByY((int) point.Y + EllipseBaseSize / 2),
				XTransformationService.GetDateByScreenX((int) point.X - EllipseBaseSize),
				YTransformationService.GetValueByY((int) point.Y))
				{ FrameId = frameId };
		}
	}
}
