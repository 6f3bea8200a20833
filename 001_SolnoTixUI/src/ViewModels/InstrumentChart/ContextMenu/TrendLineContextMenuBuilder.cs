/*
 * Adds a Draw Parallel item to the drawing-tool menu for trend lines. Choosing it copies the
 * clicked line and shifts the copy so its midpoint lands where the menu was opened. The copy is
 * added to the chart and selected instead of the original, then handed to the frame's drag handler
 * before a redraw is requested.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.EventHandlers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class TrendLineContextMenuBuilder : DrawingToolContextMenuBuilder
    {
        internal const string DrawParallelTrendLineKey = "Chart_ContextMenu_DrawParallelTrendLine";

        public TrendLineContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator)
        {
            var items = base.Build(context, model, serviceLocator);
            // base.Build returns a List, so the item can be appended at the end, after any comment
            // item.
            items.Add(CreateItem(DrawParallelTrendLineKey, new DelegateCommandEx<TrendLine>(p => OnDrawParallelTrendLine(p, model, serviceLocator, context)), context.AssociatedObject));
            return items;
        }

        public static void OnDrawParallelTrendLine(TrendLine line, IInstrumentChartViewModel model, IServiceLocator serviceLocator, IMenuContext menuContext)
        {
            // Without a line, only a redraw is requested.
            if (line == null)
            {
                serviceLocator.Resolve<IDrawRequestor>().Redraw();
                return;
            }

            var newLine = CreateParallelLine(line, serviceLocator, menuContext);
            // The copy joins model.Objects before the drag handler is set up with its body part.
            model.Objects.Add(newLine);
            StartDragLine(serviceLocator, menuContext, newLine);
            serviceLocator.Resolve<IDrawRequestor>().Redraw();
        }

        private static TrendLine CreateParallelLine(TrendLine line, IServiceLocator serviceLocator, IMenuContext menuContext)
        {
            var xTransformationService = serviceLocator.Resolve<IXTransformationService>(line.FrameId);
            var yTransformationService = serviceLocator.Resolve<IYTransformationService>(line.FrameId);

            var startPoint = line.StartPoint.ToPoint(xTransformationService, yTransformationService);
            var endPoint = line.EndPoint.ToPoint(xTransformationService, yTransformationService);

            // Midpoint in screen coordinates; the offset below moves it onto the click. Example:
            // ends (100,200) and (300,100) give center (200,150); a click at (220,190) gives
            // offset (20,40), so the copy runs from (120,240) to (320,140) with the same slope.
            var center = new PointF((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2);

            var clickedPoint = menuContext.Point;
            var xOffset = clickedPoint.X - center.X;
            var yOffset = clickedPoint.Y - center.Y;

            var newLine = new TrendLine
            {
                StartPoint = (ChartPoint)line.StartPoint.Clone(),
                EndPoint = (ChartPoint)line.EndPoint.Clone(),
                LineExtending = line.LineExtending,
                IsSelected = true,
                FrameId = line.FrameId
            };

            newLine.StartPoint.Move(xOffset, yOffset, xTransformationService, yTransformationService);
            newLine.EndPoint.Move(xOffset, yOffset, xTransformationService, yTransformationService);
            line.IsSelected = false;

            return newLine;
        }

        /// <summary>
        /// The handler and its holder are resolved for the frame the menu was opened in, not the
        /// line's FrameId. The dragged part is the new line's body, and dragging starts from the
        /// click point.
        /// </summary>
        private static void StartDragLine(IServiceLocator serviceLocator, IMenuContext menuContext, TrendLine newLine)
        {
            var handler = serviceLocator.Resolve<DragChartObjectsHandler>(menuContext.Frame.Id);
            handler.DraggedParts = new[] {newLine.BodyPart};
            handler.StartPoint = menuContext.Point;
            serviceLocator.Resolve<IEventHandlerHolder>(menuContext.Frame.Id).Handler = handler;
        }
    }
}
