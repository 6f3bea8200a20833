/*
 * Applies the result of a finished drag to the object that was moved. For the price-line part of
 * conditional, indicator-order, alert and attached-order balloons, it sends the pending NewPrice
 * to the model behind IModelTracker. For triangles, parallelograms and ellipses it writes the
 * screen shape back into chart coordinates. Gann start dates are snapped to the current period.
 * Channel borders, the angle line's horizontal guide and the comment's width normalization are
 * switched off. Price updates depend on AffectedParts being set first, because FindPart looks up
 * the dragged part there.
 */
using System;
using SolnoTix.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public class MoveCompletedVisitor : PartAwareVisitor, IMoveCompletedVisitor
    {
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        private readonly IPeriodService _periodService;
        private readonly IModelTracker _modelTracker;

        public MoveCompletedVisitor(IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IModelTracker modelTracker)
        {
            if (xTransformationService == null)
                throw new ArgumentNullException("xTransformationService");

            if (yTransformationService == null)
                throw new ArgumentNullException("yTransformationService");

            if (periodService == null)
                throw new ArgumentNullException("periodService");

            if (modelTracker == null)
                throw new ArgumentNullException("modelTracker");

            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _periodService = periodService;
            _modelTracker = modelTracker;
        }

        /// <summary>
        /// This runs only when the drag moved the price line. NewPrice is cleared afterwards even
        /// if it was already null.
        /// </summary>
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            if (FindPart(balloon) != balloon.PriceLinePart)
            {
                return;
            }

            if (balloon.NewPrice.HasValue)
            {
                // The model receives the new trigger price keyed by OrderId. The balloon is not
                // changed here beyond clearing NewPrice.
                _modelTracker.Model.UpdateTriggerPrice(balloon.OrderId, balloon.NewPrice.Value);
            }

            balloon.NewPrice = null;
        }

        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            if (FindPart(order) != order.PriceLinePart)
            {
                return;
            }

            // Unlike the conditional balloon, this method returns early when there is no pending
            // price, so the clear below is skipped.
            if (!order.NewPrice.HasValue)
            {
                return;
            }

            _modelTracker.Model.UpdateIndicatorOrderPrice(order.OrderId, order.NewPrice.Value);

            order.NewPrice = null;
        }

        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            if (FindPart(priceAlert) != priceAlert.PriceLinePart)
            {
                return;
            }

            if (!priceAlert.NewPrice.HasValue)
            {
                return;
            }

            // Alerts are updated by AlertId rather than an order id.
            _modelTracker.Model.UpdateAlertPrice(priceAlert.AlertId, priceAlert.NewPrice.Value);

            priceAlert.NewPrice = null;
        }

        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            if (FindPart(balloon) != balloon.PriceLinePart)
            {
                return;
            }

            // An order without ParentOrderId returns here before NewPrice is cleared, so any
            // pending value stays on the balloon.
            if (!balloon.Order.ParentOrderId.HasValue)
            {
                return;
            }

            if (balloon.NewPrice.HasValue)
            {
                // The model is updated with the order's own OrderId, not its parent's.
                _modelTracker.Model.UpdateAttachedOrderTriggerPrice(balloon.Order.OrderId, balloon.NewPrice.Value);
            }

            balloon.NewPrice = null;
        }

        public override void VisitTriangle(Triangle triangle)
        {
            // When there is no screen shape there is nothing to write back, and the chart shape is
            // left as it was.
            if (triangle.ScreenShape == null)
            {
                return;
            }

            // This converts the screen-space shape produced by the drag back into chart dates and
            // values.
            triangle.ScreenShape.ApplyToChartShape(_xTransformationService, _yTransformationService);
        }

        public override void VisitComment(Comment comment)
        {
            // The flag is reset so the comment's width is normalized again. After that, the base
            // method is called.
            comment.IsWidthNormalized = false;

            base.VisitComment(comment);
        }

        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            if (parallelogram.ScreenShape == null)
            {
                return;
            }

            parallelogram.ScreenShape.ApplyToChartShape(_xTransformationService, _yTransformationService);
        }

        public override void VisitEllipse(Ellipse ellipse)
        {
            if (ellipse.ScreenShape == null)
            {
                return;
            }

            ellipse.ScreenShape.ApplyToChartShape(_xTransformationService, _yTransformationService);
        }

        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            // This hides the horizontal guide line on the angle-based trend line once the move
            // ends.
            line.IsHorizontalLineVisible = false;
        }

        public override void VisitRegressionLine(RegressionLine line)
        {
            VisitChannelObject(line);
        }

        public override void VisitGannLine(GannLine line)
        {
            VisitGannObject(line);
        }

        public override void VisitGannFan(GannFan fan)
        {
            VisitGannObject(fan);
        }

        public override void VisitGannGrid(GannGrid grid)
        {
            VisitGannObject(grid);
        }

        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            VisitChannelObject(channel);
        }

        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            VisitChannelObject(channel);
        }

        private static void VisitChannelObject(ChannelObjectBase channelObject)
        {
            // This hides the channel border, which is shared by the regression line and both
            // channel types.
            channelObject.IsBorderVisible = false;
        }

        private void VisitGannObject(GannObjectBase gannObject)
        {
            // The start date is truncated to the chart's current period. This snaps a dragged Gann
            // start onto a period boundary.
            gannObject.StartPoint.Date = gannObject.StartPoint.Date.Truncate(_periodService.GetPeriod());
        }
    }
}
