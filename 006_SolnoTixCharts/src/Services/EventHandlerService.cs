/*
 * Switches the chart's active interaction handler and keeps the cursor, the crosshair layer and
 * other listeners in step. SetHandler first lets the base class record the handler, then toggles
 * crosshair visibility, then looks up a cursor for the handler type. Only when a cursor is found
 * is it applied and a change request published through the Prism event aggregator. The symbol
 * drawing handler is the one case that asks the user first, through a modal symbol list, and
 * passes the chosen symbol on as the event argument.
 */
using System;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Events.Arguments;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Charts.Views;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
	public class EventHandlerService : EventHandlerServiceBase
	{
		private readonly ICursorService _cursorService;
		private readonly IEventAggregator _eventAggregator;
		private readonly ILayerVisibilityService _layerVisibilityService;
		private readonly IChartInteractionService _interactionService;

		public EventHandlerService(ICursorService cursorService, IEventAggregator eventAggregator, ILayerVisibilityService layerVisibilityService, Func<IModelTracker> getModelTracker, IChartInteractionService interactionService)
			: base(getModelTracker)
		{
			if (cursorService == null)
				throw new ArgumentNullException(nameof(cursorService));
			if (eventAggregator == null)
				throw new ArgumentNullException(nameof(eventAggregator));
			if (getModelTracker == null)
				throw new ArgumentNullException(nameof(getModelTracker));
			if (layerVisibilityService == null)
				throw new ArgumentNullException(nameof(layerVisibilityService));
			_cursorService = cursorService;
			_eventAggregator = eventAggregator;
			_interactionService = interactionService;
			_layerVisibilityService = layerVisibilityService;
		}

		public override void SetHandler(EventHandlerType type)
		{
			base.SetHandler(type);
			_layerVisibilityService.UpdateIsCrossHairVisible(type == EventHandlerType.Crosshair);
			// A null cursor means the symbol dialog was cancelled; the base handler and crosshair
			// visibility set above stay in effect, but no cursor change or event is sent.
			CursorType? cursorType = GetCursorForHandler(type, out object arg);
			if (cursorType == null)
				return;
			_cursorService.SetCursor(cursorType.Value);
			RequestChangeHandler(new ChangeEventHandlerEventArgs(type, arg));
		}

		/// <summary>
		/// Maps a handler type to its cursor; the listed line, fan, channel and comment tools share
		/// the pencil, and unlisted types fall back to the default cursor. Returns null only for a
		/// cancelled symbol dialog, and arg stays null for every other type.
		/// </summary>
		private CursorType? GetCursorForHandler(EventHandlerType handlerType, out object arg)
		{
			arg = null;
			switch (handlerType)
			{
				case EventHandlerType.FreeHandDrawing:
				case EventHandlerType.TrendLineDrawing:
				case EventHandlerType.TrendLineByAngleDrawing:
				case EventHandlerType.RegressionLineDrawing:
				case EventHandlerType.GannLineDrawing:
				case EventHandlerType.GannFanDrawing:
				case EventHandlerType.GannGridDrawing:
				case EventHandlerType.FibonacciFanDrawing:
				case EventHandlerType.FibonacciArcDrawing:
				case EventHandlerType.StandardDeviationChannelDrawing:
				case EventHandlerType.StandardErrorChannelDrawing:
				case EventHandlerType.RaffRegressionChannelDrawing:
				case EventHandlerType.EquidistantChannelDrawing:
				case EventHandlerType.CommentDrawing:
					return CursorType.Pencil;
				case EventHandlerType.Crosshair:
					return CursorType.CrossHair;
				case EventHandlerType.HorizontalLineDrawing:
					return CursorType.HorizontalLine;
				case EventHandlerType.VerticalLineDrawing:
					return CursorType.VerticalLine;
				case EventHandlerType.TriangleDrawing:
					return CursorType.Triangle;
				case EventHandlerType.ParallelogramDrawing:
					return CursorType.Parallelogram;
				case EventHandlerType.EllipseDrawing:
					return CursorType.Ellipse;
				case EventHandlerType.FibonacciRetracementDrawing:
					return CursorType.FibonacciRetracement;
				case EventHandlerType.FibonacciExpansionDrawing:
					return CursorType.FibonacciExpansion;
				case EventHandlerType.FibonacciTimeExtensionDrawing:
					return CursorType.FibonacciTimeExtension;
				case EventHandlerType.FibonacciChannelDrawing:
					return CursorType.FibonacciChannel;
				case EventHandlerType.AndrewsPitchforkDrawing:
					return CursorType.AndrewsPitchfork;
				case EventHandlerType.SymbolDrawing:
					var vm = _interactionService.ShowDialogEx<SymbolListView, SymbolListViewModel>();
					// GetValueOrDefault treats a dialog closed without a result the same as a
					// cancel.
					if (vm.DialogResult.GetValueOrDefault())
						arg = vm.SelectedSymbol;
					else return null;
					return CursorType.Target;
				default:
					return CursorType.Default;
			}
		}

		private void RequestChangeHandler(ChangeEventHandlerEventArgs e)
		{
			// Subscribers receive the handler type together with the extra argument, which is the
			// selected symbol for symbol drawing.
			_eventAggregator.GetEvent<ChangeEventHandlerEvent>().Publish(e);
		}
	}
}
