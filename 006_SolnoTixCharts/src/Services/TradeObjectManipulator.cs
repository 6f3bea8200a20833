/*
 * Adjusts the placement of balloon objects found through the chart-object service, using each
 * frame's size service from the service locator. UpdateBalloonPositions keeps balloons within
 * their frame's width and height. MoveToDefaultPosition resets a balloon's coordinates, and
 * SeparateLabels hands all non-rate balloons to a BalloonsSeparator. A balloon whose repositioning
 * throws a NullReferenceException is logged and removed from the service.
 */
using System;
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class TradeObjectManipulator : ITradeObjectManipulator
    {
        private readonly IChartObjectService _chartObjectService;
        private readonly IServiceLocator _serviceLocator;
        private readonly ILogger _logger;

        public TradeObjectManipulator(IChartObjectService chartObjectService, IServiceLocator serviceLocator,
            ILogger logger)
        {
            if (chartObjectService == null)
            {
                throw new ArgumentNullException(nameof(chartObjectService));
            }
            if (serviceLocator == null)
            {
                throw new ArgumentNullException(nameof(serviceLocator));
            }
            _chartObjectService = chartObjectService;
            _serviceLocator = serviceLocator;
            _logger = logger;
        }

        public void UpdateBalloonPositions()
        {
            // IsAdjustmentRequired skips the bottom balloon of each OCO pair; every other balloon
            // is made visible.
            _chartObjectService.ForEach<BalloonObject>(IsAdjustmentRequired, UpdateBalloonPosition);
        }
        
        public void MoveToDefaultPosition(BalloonObject balloon)
        {
            var conditional = balloon as ConditionalOrderBalloon;
            // For an OCO pair the reset goes to the top balloon: a bottom balloon resets its
            // partner, and a top one resets itself. A balloon without an OCO partner is reset
            // itself.
            if ((conditional?.Order.IsOcoOrder ?? false) && conditional.OcoOrderBalloon != null)
            {
                SetDefaultForSingleOrder(conditional.IsBottomOcoOrder ? conditional.OcoOrderBalloon : conditional);
            }
            else
            {
                SetDefaultForSingleOrder(balloon);
            }
        }

        public void SeparateLabels()
        {
            // The exact type check excludes RateBalloon only, not types derived from it.
            var balloons = _chartObjectService.FindAll<BalloonObject>(e => e.GetType() != typeof(RateBalloon));
            if (balloons.IsEmpty())
            {
                return;
            }
            // The first balloon's frame supplies the width and height used for all balloons, and
            // the empty check above keeps the index valid.
            var sizeService = _serviceLocator.Resolve<ISizeService>(balloons[0].FrameId);
            var separator = new BalloonsSeparator(sizeService.GetWidth(), sizeService.GetHeight(), balloons);
            separator.Separate();
        }

        private static void SetDefaultForSingleOrder(BalloonObject balloon)
        {
            balloon.X = 0;
            balloon.Y = double.NaN;
        }

        private static bool IsAdjustmentRequired(BalloonObject balloon)
        {
            var conditionalBalloon = balloon as ConditionalOrderBalloon;
            return conditionalBalloon == null || !conditionalBalloon.IsBottomOcoOrder;
        }

        private void UpdateBalloonPosition(BalloonObject obj)
        {
            try
            {
                var service = _serviceLocator.Resolve<ISizeService>(obj.FrameId);
                obj.EnsureIsVisible(service.GetWidth(), service.GetHeight());
            }
            catch (NullReferenceException exc)
            {
                // The balloon is described by its type name. Indicator or trading-system balloons
                // with an adapter also get " : " and the adapter's name, e.g. "TypeName :
                // AdapterName".
                _logger.Error(GetBalloonInfo(obj), exc);
                _chartObjectService.Remove(obj);
            }
        }

        private static string GetBalloonInfo(BalloonObject balloon)
        {
            var balloonInfo = balloon.GetType().ToString();
            var indicatorBalloon = balloon as IndicatorBalloonObject;
            if (indicatorBalloon?.Adapter != null)
                balloonInfo += " : " + indicatorBalloon.Adapter.Name;
            var tsBalloon = balloon as TradingSystemBalloonObject;
            if (tsBalloon?.Adapter != null)
                balloonInfo += " : " + tsBalloon.Adapter.Name;
            return balloonInfo;
        }
    }
}
