/*
 * Draws the balloon-style chart objects of the current frame. Draw stores the graphics context and
 * visits every object of that frame. Each Visit override checks the layer visibility, plus the
 * model's algorithm flag for trading-system and indicator balloons, and then hands the balloon to
 * a shared BalloonDrawer. Paired OCO order balloons are stacked before drawing, and rate balloons
 * take their rate from the current min/max.
 */
using System;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;
using JetBrains.Annotations;

namespace SolnoTix.Charts.Layers.Chart
{
  public class BaloonLayer : ChartObjectVisitorBase, ILayer
  {
    private readonly ITradeTextBuilder _tradeTextBuilder;
    private readonly ILayerVisibilityService _layerVisibilityService;
    private readonly IGdiService _gdiService;
    private readonly IYTransformationService _yTransformationService;
    private readonly IXTransformationService _xTransformationService;
    private readonly ITemplateService _templateService;
    private readonly IFrameHolder _frameHolder;
    private readonly IChartObjectService _chartObjectService;
    private readonly IModelTracker _modelTracker;
    private readonly IExtremasCalculator _extremasCalculator;
    /// <summary>
    /// Set by Draw before the visit starts; BalloonDrawer is built from it.
    /// </summary>
    private Context _graphics;
    private BalloonDrawer _balloonDrawer;

    public BaloonLayer(ITradeTextBuilder tradeTextBuilder,
      ILayerVisibilityService layerVisibilityService, 
      IGdiService gdiService, 
      IYTransformationService yTransformationService, 
      IXTransformationService xTransformationService,
      ITemplateService templateService,
      IFrameHolder frameHolder,
      IChartObjectService chartObjectService,
      IModelTracker modelTracker,
      [NotNull] IExtremasCalculator extremasCalculator)
    {
      if (tradeTextBuilder == null) throw new ArgumentNullException("tradeTextBuilder");
      if (layerVisibilityService == null) throw new ArgumentNullException("layerVisibilityService");
      if (gdiService == null) throw new ArgumentNullException("gdiService");
      if (yTransformationService == null) throw new ArgumentNullException("yTransformationService");
      if (xTransformationService == null) throw new ArgumentNullException("xTransformationService");
      if (templateService == null) throw new ArgumentNullException("templateService");
      if (frameHolder == null) throw new ArgumentNullException("frameHolder");
      if (chartObjectService == null) throw new ArgumentNullException("chartObjectService");
      if (extremasCalculator == null) throw new ArgumentNullException("extremasCalculator");
      _tradeTextBuilder = tradeTextBuilder;
      _layerVisibilityService = layerVisibilityService;
      _gdiService = gdiService;
      _yTransformationService = yTransformationService;
      _xTransformationService = xTransformationService;
      _templateService = templateService;
      _frameHolder = frameHolder;
      _chartObjectService = chartObjectService;
      _modelTracker = modelTracker;
      _extremasCalculator = extremasCalculator;
    }

    public void Draw(Context graphics)
    {
      _graphics = graphics;
      // Only objects whose frame matches the current frame are visited.
      _chartObjectService.ForEach(_frameHolder.Frame.Id, this);
    }

    public override void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon)
    {
      // Both the model's algorithm flag and the layer flag must be on for the balloon to draw.
      if (!_modelTracker.Model.IsAlorithmVisible)
        return;

      if (_layerVisibilityService.IsLayerVisible(ChartLayerType.TradingSystemsLabels))
      {
        BalloonDrawer.Draw(balloon);
      }
    }

    public override void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
    {
      if (!_modelTracker.Model.IsAlorithmVisible)
        return;

      if (_layerVisibilityService.IsLayerVisible(ChartLayerType.IndicatorsLabels))
      {
        BalloonDrawer.Draw(balloon);
      }
    }

    /// <summary>
    /// Position balloons depend only on their layer flag, not on the algorithm flag.
    /// </summary>
    public override void VisitPositionBalloon(PositionBalloon balloon)
    {
      if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Positions))
      {
        BalloonDrawer.Draw(balloon);
      }
    }

    public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
    {
      if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PendingOrders))
      {
        BalloonDrawer.Draw(balloon);
      }
    }

    public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
    {
      if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.PendingOrders))
        return;

      // Adjusting first means an OCO pair is drawn already stacked.
      AdjustBalloonPosition(balloon);
      BalloonDrawer.Draw(balloon);
    }

    /// <summary>
    /// Only an OCO order with a partner balloon is moved. The bottom balloon is placed right under
    /// the top one, at the same X. Example: top Y 100 with a bounding height of 18 gives bottom Y
    /// 118. Visiting either balloon moves the bottom one, and the top never moves.
    /// </summary>
    private void AdjustBalloonPosition([NotNull] ConditionalOrderBalloon balloon)
    {
      if (!balloon.Order.IsOcoOrder)
        return;

      ConditionalOrderBalloon ocoBalloon = balloon.OcoOrderBalloon;

      if (ocoBalloon == null)
        return;

      ConditionalOrderBalloon topBalloon = balloon.IsBottomOcoOrder ? ocoBalloon : balloon;
      ConditionalOrderBalloon bottomBalloon = balloon.IsBottomOcoOrder ? balloon : ocoBalloon;
      bottomBalloon.Y = topBalloon.Y + topBalloon.GetBoundingRect(_gdiService, _tradeTextBuilder).Height;
      bottomBalloon.X = topBalloon.X;
    }

    /// <summary>
    /// Drawn with no visibility check. When min/max is not empty, a Low balloon takes Min and a
    /// High balloon takes Max; otherwise, or for other rate types, the rate already set stays.
    /// </summary>
    public override void VisitRateBalloon(RateBalloon balloon)
    {
      MinMax extremas = _extremasCalculator.GetMinMax();

      if (extremas != MinMax.Empty)
      {
        if (balloon.RateType == RateType.Low)
        {
          balloon.Rate = extremas.Min;
        }
        else if (balloon.RateType == RateType.High)
        {
          balloon.Rate = extremas.Max;
        }
      }

      BalloonDrawer.Draw(balloon);
    }

    public override void VisitPriceAlert(PriceAlertObject priceAlert)
    {
      if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PriceAlerts))
      {
        BalloonDrawer.Draw(priceAlert);
      }
    }

    public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
    {
      if (_layerVisibilityService.IsLayerVisible(ChartLayerType.IndicatorOrders))
      {
        BalloonDrawer.Draw(order);
      }
    }

    /// <summary>
    /// Built on first use from the stored context and services, then reused for every later
    /// balloon.
    /// </summary>
    private BalloonDrawer BalloonDrawer {
      get { return _balloonDrawer ?? (_balloonDrawer = new BalloonDrawer(_graphics, _gdiService, _xTransformationService, _yTransformationService, _templateService, _tradeTextBuilder, _extremasCalculator)); }
    }
  }
}
