/*
 * Lets the user drag a rectangle over a frame and copy the prices inside it. The cursor changes to
 * the range cursor as soon as the handler is built, a press sets the start, and each move updates
 * the end while a selection exists. The release clears the selection, restores the default cursor,
 * copies prices for the rectangle and sets the model back to the default handler.
 */
using System;
using System.Windows.Input;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.DefaultStates
{
	public class SelectionRangeHandler : EventHandlerBase
	{
		private readonly ISelectionService _selectionService;
		private readonly ICursorService _cursorService;
		private readonly IModelTracker _modelTracker;

		public SelectionRangeHandler(ISelectionService selectionService, ICursorService cursorService, IModelTracker modelTracker)
		{
			_selectionService = selectionService;
			_cursorService = cursorService;
			_modelTracker = modelTracker;
			_cursorService.SetCursor(CursorType.SelectRange);
		}

		public override void OnMouseMove(Guid frameId, MouseEventArgs e)
		{
			base.OnMouseMove(frameId, e);
			// Moves before any press, or in a frame without a selection, leave the selection
			// untouched.
			if (!_selectionService.HasSelection(frameId)) return;
			_selectionService.SetEnd(ToPoint(e));
		}

		public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(frameId, e);
			var point = ToPoint(e);
			_selectionService.SetStart(frameId, SelectionType.Range, point);
		}

		public override void OnMouseLeftButtonUp(Guid frameId, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(frameId, e);
			// The selection is read before Clear so that its rectangle is still at hand for
			// CopyPrices after the service is reset.
			var selection = _selectionService.Selection;
			_selectionService.Clear();
			_cursorService.SetCursor(CursorType.Default);
			_modelTracker.Model.CopyPrices(selection.Rectangle);
			_modelTracker.Model.EventHandler = EventHandlerType.Default;
		}
	}
}
