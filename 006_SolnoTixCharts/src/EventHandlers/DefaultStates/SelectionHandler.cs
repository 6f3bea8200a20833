/*
 * Rectangle-selection state. Each mouse move moves the selection service's end point. On button-up
 * it selects the objects the visitor finds inside the rectangle, clears the selection and hands
 * control back to the default chart state.
 */
using SolnoTix.Charts.Interfaces;
using System;
using System.Windows;
using System.Windows.Input;
using ChartPoint = SolnoTix.Charts.ChartObjects.Implementations.Helpers.ChartPoint;
using SolnoTix.Charts.ChartObjects.Visitors;
using JetBrains.Annotations;
using SolnoTix.Charts.ChartObjects;
using IxneDor.Collections;

namespace SolnoTix.Charts.EventHandlers.DefaultStates
{
  public class SelectionHandler : EventHandlerBase
  {
    private readonly IChartObjectService _chartObjectService;
    private readonly ISelectionService _selectionService;
    private readonly IEventHandlerHolder _holder;
    /// <summary>
    /// ChartEventHandler reaches this class through a factory too, so neither needs the other when
    /// it is constructed.
    /// </summary>
    [NotNull] private readonly Func<ChartEventHandler> _getChartEventHandler;
    private readonly Func<SelectedObjectsVisitor> _getSelectedObjectsVisitor;

    public SelectionHandler(IChartObjectService chartObjectService, ISelectionService selectionService, IEventHandlerHolder holder, [NotNull] Func<ChartEventHandler> getChartEventHandler, Func<SelectedObjectsVisitor> getSelectedObjectsVisitor)
    {
      if (chartObjectService == null) throw new ArgumentNullException("chartObjectService");
      if (selectionService == null) throw new ArgumentNullException("selectionService");
      if (holder == null) throw new ArgumentNullException("holder");
      if (getChartEventHandler == null)
        throw new ArgumentNullException("getChartEventHandler");
      _chartObjectService = chartObjectService;
      _selectionService = selectionService;
      _holder = holder;
      _getChartEventHandler = getChartEventHandler;
      _getSelectedObjectsVisitor = getSelectedObjectsVisitor;
    }

    public override void OnMouseMove(Guid frameId, MouseEventArgs e)
    {
      base.OnMouseMove(frameId, e);
      _selectionService.SetEnd(ToPoint(e));
    }

    /// <summary>
    /// SelectObjects must run before Clear, because it reads Selection.Rectangle from the selection
    /// service.
    /// </summary>
    public override void OnMouseLeftButtonUp(Guid frameId, MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonUp(frameId, e);
      SelectObjects(frameId);
      _selectionService.Clear();
      _holder.SetHandler(GetDefaultState());
    }

    /// <summary>
    /// Virtual, so a subclass can return to a different state after the selection ends.
    /// </summary>
    protected virtual IEventHandler GetDefaultState()
    {
      return _getChartEventHandler.Invoke();
    }

    /// <summary>
    /// The visitor first collects the frame's objects that fall in the rectangle. Then every
    /// selected object in that frame is deselected and the collected ones are selected. The
    /// selection is replaced, not extended, and selections in other frames are left alone.
    /// </summary>
    private void SelectObjects(Guid frameId)
    {
      SelectedObjectsVisitor visitor = _getSelectedObjectsVisitor.Invoke();
      visitor.Selection = _selectionService.Selection.Rectangle;
      _chartObjectService.ForEach(frameId, visitor);

      _chartObjectService.ForEach<IChartObject>(e => e.FrameId == frameId && e.IsSelected,
        e => e.IsSelected = false);
      visitor.SelectedObjects.ForEach(p => p.IsSelected = true);
    }
  }
}
