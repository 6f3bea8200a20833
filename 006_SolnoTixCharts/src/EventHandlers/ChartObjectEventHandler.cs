/*
 * Base for handlers that create chart objects: it hands control back to the default handler
 * through the event handler service, either when Escape is pressed or, after a subclass reports a
 * new object, when the chart properties ask for an automatic switch to the selection tool.
 */
using System;
using System.Windows.Input;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
	public class ChartObjectEventHandler : EventHandlerBase
	{
		private readonly IEventHandlerService _eventHandlerService;
		private readonly IChartPropertyRegistry _propertyRegistry;
		public ChartObjectEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry)
		{
			if (eventHandlerService == null) throw new ArgumentNullException("eventHandlerService");
			if (propertyRegistry == null) throw new ArgumentNullException("propertyRegistry");
			_eventHandlerService = eventHandlerService;
			_propertyRegistry = propertyRegistry;
		}

		public override void OnKeyDown(Guid frameId, KeyEventArgs e)
		{
			base.OnKeyDown(frameId, e);
			// The base handling always runs first; only Escape leaves this handler.
			if (e.Key != Key.Escape) return;
			SetDefaultHandler();
		}

		protected void OnObjectCreated()
		{
			// With the setting off, the drawing handler stays active, so the user can place
			// several objects in a row.
			if (_propertyRegistry.ChartProperties.AutoSwichSelectionTool)SetDefaultHandler();
		}

		protected void SetDefaultHandler()
		{
			_eventHandlerService.SetDefault();
		}
	}
}
