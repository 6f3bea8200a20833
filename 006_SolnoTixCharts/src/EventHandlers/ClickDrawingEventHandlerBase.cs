/*
 * Base for handlers that place a chart object with a single left click. Each press turns the mouse
 * position into a screen point, asks the subclass to build an object for that frame and point,
 * adds it to the chart object service, and then lets the parent decide whether to return to the
 * default handler. The X and Y transformation services are kept for subclasses, which can use them
 * to map the screen point into chart coordinates.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers
{
	public abstract class ClickDrawingEventHandlerBase : ChartObjectEventHandler
	{
		private readonly IChartObjectService _chartObjectService;
		protected readonly IXTransformationService XTransformationService;
		protected readonly IYTransformationService YTransformationService;
		/// <summary>
		/// Called once per left-button press; whatever it returns goes straight to the chart object
		/// service.
		/// </summary>
		protected abstract IChartObject CreateObject(Guid frameId, Point point);

		protected ClickDrawingEventHandlerBase(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry, [NotNull] IChartObjectService chartObjectService, [NotNull] IXTransformationService xTransformationService, [NotNull] IYTransformationService yTransformationService)
			: base(eventHandlerService, propertyRegistry)
		{
			if (chartObjectService == null) throw new ArgumentNullException("chartObjectService");
			if (xTransformationService == null) throw new ArgumentNullException("xTransformationService");
			if (yTransformationService == null) throw new ArgumentNullException("yTransformationService");
			_chartObjectService = chartObjectService;
			XTransformationService = xTransformationService;
			YTransformationService = yTransformationService;
		}

		public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(frameId, e);
			Point point = ToPoint(e);
			_chartObjectService.Add(CreateObject(frameId, point));
			// Runs after Add, so a switch to the default handler happens only once the object is
			// in the service.
			OnObjectCreated();
		}
	}
}
