/*
 * Holds a single selection for one frame at a time, starting it with both ends at the same point
 * and requesting a redraw when its end moves or it is cleared.
 */
using SolnoTix.Charts.Interfaces;
using System;
using System.Windows;

namespace SolnoTix.Charts.Services
{
	public class SelectionServiceBase
	{
		private readonly IDrawRequestor _drawRequestor;

		public Selection Selection
		{
			get; private set;
		}

		protected SelectionServiceBase(IDrawRequestor drawRequestor)
		{
			if (drawRequestor == null)
				throw new ArgumentNullException(nameof(drawRequestor));
			_drawRequestor = drawRequestor;
		}

		public bool HasSelection(Guid frameId)
		{
			return Selection?.FrameId == frameId;
		}
		public void SetStart(Guid frameId, SelectionType type, Point start)
		{
			Selection = new Selection { Type = type, Start = start, End = start, FrameId = frameId };
		}
		public void SetEnd(Point end)
		{
			// SetStart must come first; Selection is null until then.
			Selection.End = end;
			_drawRequestor.Redraw();
		}

		public void Clear()
		{
			Selection = null;
			_drawRequestor.Redraw();
		}
	}
}
