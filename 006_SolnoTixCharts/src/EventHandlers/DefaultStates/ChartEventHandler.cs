/*
 * Default mouse state of a chart frame. On left-button down it picks the next state and installs
 * it through the holder: dragging a hit object part, a rectangle selection when Ctrl is held,
 * selecting a clicked bar, or panning the chart. On mouse move, limited by a frequency limiter, it
 * updates the tooltip and cursor for the part under the pointer. The other states come from
 * factories, so each transition gets its instance at the moment it is needed.
 */
using IxneDor.Core;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart;
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows.Input;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.EventHandlers.DefaultStates
{
  public class ChartEventHandler : ObjectInteractionHandler
  {
    private readonly ICursorService _cursorService;
    /// <summary>
    /// When CanDo is false, OnMouseMove skips the whole hover update, so the tooltip and cursor
    /// change only on moves the limiter lets through.
    /// </summary>
    private readonly FrequencyLimiter _moveLimiter = new FrequencyLimiter(200);
    private readonly IEventHandlerHolder _holder;
    private readonly ISelectionService _selectionService;
    private readonly ITradeTextBuilder _tradeTextBuilder;
    private readonly Func<CandlesLayer> _getCandlesLayer;
    private readonly Func<DragChartHandler> _getDragChartHandler;
    private readonly Func<SelectionHandler> _getSelectionHandler;
    private CandlesLayer _candlesLayer;

    public ChartEventHandler(IModelTracker modelTracker, IDrawRequestor drawRequestor, IEventAggregator eventAggregator, IDisplaySettingsService displaySettingsService,
      ICursorService cursorService, IEventHandlerHolder holder, ISelectionService selectionService,
      IChartObjectService chartObjectService, IFrameHolder frameHolder,
      IFrameService frameService, ITradeTextBuilder tradeTextBuilder, 
      Func<CandlesLayer> getCandlesLayer, Func<DragChartHandler> getDragChartHandler, Func<SelectionHandler> getSelectionHandler, Func<DragOrClickObjectState> getDragOrClickObjectState, Func<ClickedPartsVisitor> getClickedPartsVisitor) 
      : base(modelTracker, drawRequestor, eventAggregator, displaySettingsService, chartObjectService, frameHolder, frameService, getDragOrClickObjectState, getClickedPartsVisitor)
    {
      if (cursorService == null) throw new ArgumentNullException("cursorService");
      if (holder == null) throw new ArgumentNullException("holder");
      if (selectionService == null) throw new ArgumentNullException("selectionService");
      _tradeTextBuilder = tradeTextBuilder;
      _getCandlesLayer = getCandlesLayer;
      _getDragChartHandler = getDragChartHandler;
      _getSelectionHandler = getSelectionHandler;
      _cursorService = cursorService;
      _holder = holder;
      _selectionService = selectionService;
    }

    /// <summary>
    /// The factory runs on first access and its result is cached for every later click.
    /// </summary>
    private CandlesLayer CandlesLayer {
      get { return _candlesLayer ?? (_candlesLayer = _getCandlesLayer.Invoke()); }
    }

    public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonDown(frameId, e);

      var point = ToPoint(e);
      IChartObjectPart part = GetPartByPoint(frameId, point);

      IEventHandler handler;

      // Ctrl takes priority: with Ctrl held, even a click on a part starts a rectangle selection
      // instead of a drag.
      if (part != null && !IsCtrlPressed)
      {
        handler = CreateDragObjectState(frameId, point, part);
      }
      else if (IsCtrlPressed)
      {
        // ToObject gets a null part when nothing was hit, and CreateSelectionState accepts a null
        // object.
        handler = CreateSelectionState(frameId, point, ToObject(part));
      }
      else
      {
        handler = DefaultChartState(point);
      }

      // A null handler keeps the current state, which is what a bar click returns.
      if (handler != null)
      {
        _holder.SetHandler(handler);
      }
    }

    /// <summary>
    /// A click on a bar selects that bar, redraws and returns null, so no new state starts.
    /// Otherwise it clears the selected bar and every object selection, then returns the drag
    /// handler. The drag handler's PrevPoint is seeded with the click point, so the first pan step
    /// is measured from here.
    /// </summary>
    private IEventHandler DefaultChartState(System.Windows.Point point)
    {
      var barShape = CandlesLayer.GetBarShape(point);

      if (barShape != null)
      {
        Model.SelectedBar = barShape.Bar;
        DrawRequestor.Redraw();
        return null;
      }

      Model.SelectedBar = null;
      _cursorService.SetCursor(CursorType.Drag);
      // Only objects that are currently selected are visited and deselected.
      ChartObjectService.ForEach<IChartObject>(p => p.IsSelected, p => p.IsSelected = false);

      var dragChartHandler = _getDragChartHandler.Invoke();
      dragChartHandler.PrevPoint = point;
      return dragChartHandler;
    }

    /// <summary>
    /// On button-up, SelectionHandler deselects the frame's selected objects and reselects only
    /// those its visitor collects. So this mark lasts only if the visitor picks the object too.
    /// </summary>
    private IEventHandler CreateSelectionState(Guid frameId, System.Windows.Point point, IChartObject clickedObject)
    {
      if (clickedObject != null)
        clickedObject.IsSelected = true;
      _selectionService.SetStart(frameId, SelectionType.Rectangle, point);
      return _getSelectionHandler.Invoke();
    }

    public override void OnMouseLeave(Guid frameId, MouseEventArgs e)
    {
      base.OnMouseLeave(frameId, e);
      // Clears the tooltip so it does not stay on screen after the pointer leaves the frame.
      _cursorService.SetTooltip(null);
    }

    public override void OnMouseMove(Guid frameId, MouseEventArgs e)
    {
      base.OnMouseMove(frameId, e);

      if (!_moveLimiter.CanDo)
        return;

      var point = ToPoint(e);
      IChartObjectPart part = GetPartByPoint(frameId, point);
      IChartObject chartObjectPart = ToObject(part);
      // A null tooltip when nothing is hovered clears the previous one.
      string tooltip = chartObjectPart != null ? chartObjectPart.GetTooltipText(_tradeTextBuilder) : null;
      _cursorService.SetTooltip(tooltip);
      // The hovered part chooses its own cursor; empty space uses the default cursor.
      _cursorService.SetCursor(part == null ? CursorType.Default : part.Cursor);
    }
  }
}
