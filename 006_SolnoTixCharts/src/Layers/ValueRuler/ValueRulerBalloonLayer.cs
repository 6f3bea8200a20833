/*
 * Draws trade related balloons on the value ruler. First comes the current rate balloon from the
 * latest tick. Then, for knockout markets with open positions, one balloon is drawn per distinct
 * knockout level. Both kinds are multiline, honour their template's Y axis placement and are
 * suppressed while the model shows no data.
 */
namespace SolnoTix.Charts.Layers.ValueRuler
{
    using IxneDor.Helpers;
    using SolnoTix.Charts.Drawing;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Charts.Templates.Interfaces;
    using SolnoTix.Services.Portfolio;
    using SolnoTix.Services.Portfolio.Positions;
    using System.Linq;

    public class ValueRulerBalloonLayer : BaloonsDrawerBase, ILayer
    {
        private readonly ITickService _tickService;
        private readonly ITradeTextBuilder _tradeTextBuilder;
        private readonly IPortfolioService _portfolioService;

        #region ILayer Members

        public ValueRulerBalloonLayer(
            IGdiService gdiService,
            IModelTracker modelTracker,
            IDataFormatterService dataFormatterService,
            ITickService tickService,
            ITemplateService templateService,
            IYTransformationService yTransformationService,
            ITradeTextBuilder tradeTextBuilder,
            IPortfolioService portfolioService) :
            base(gdiService, modelTracker, dataFormatterService, templateService, yTransformationService)
        {
            _tickService = tickService;
            _tradeTextBuilder = tradeTextBuilder;
            _portfolioService = portfolioService;
        }

        public void Draw(IDrawingContext graphics)
        {
            DrawTickBaloon(graphics);

            var market = ModelTracker.Model.Market;

            if (market.IsKnockout)
            {
                var allOpenPositions = _portfolioService.GetOpenPositionByMarketId(ModelTracker.Model.MarketId);

                // An empty array skips the knockout step, which also keeps DrawKoLevelBalloons
                // from reading positions[0].
                if (allOpenPositions.Length > 0)
                {
                    DrawKoLevelBalloons(graphics, allOpenPositions);
                }
            }
        }

        #endregion

        private void DrawKoLevelBalloons(IDrawingContext graphics, OpenPosition[] positions)
        {
            // Formatting uses the first position's market for every level.
            var market = positions[0].Market;
            var template = TemplateService.GetTradeTemplate().KnockoutLevelRulerBalloon;

            if (template.Placement != BalloonPlacement.YAxis || ModelTracker.Model.ShowNoData) return;

            // Positions with the same knockout level collapse into one group, and a missing level
            // becomes 0. For example, levels 1.10, 1.10 and none give two balloons, one at 1.10
            // and one at 0.
            var groupby = positions.Select(p => p.KnockoutLevel.GetValueOrDefault()).GroupBy(level => level, level => level);

            foreach (var group in groupby)
            {
                var level = group.Key;
                var text = market.FormatKnockoutLevel(level);
                var y = YTransformationService.GetYByValue(level);

                // The level's y is cast, so it is truncated rather than rounded before drawing.
                DrawBaloon(graphics, template, (int)y, text, true);
            }
        }

        private void DrawTickBaloon(IDrawingContext graphics)
        {
            var template = TemplateService.GetTradeTemplate().CurrentRate;

            if (template.Placement != BalloonPlacement.YAxis || ModelTracker.Model.ShowNoData) return;

            var tick = _tickService.GetLatestTick();
            // Without any tick yet there is no price to place, so the balloon is skipped.
            if (tick == null) return;

            var text = _tradeTextBuilder.GetCurrentRateText();
            // The row comes from the tick price of the selected price type, while the text comes
            // separately from the trade text builder.
            var value = tick.GetPrice(ModelTracker.Model.SelectedPriceType);
            var y = YTransformationService.GetYByValue(value).ToInt();

            DrawBaloon(graphics, template, y, text, true);
        }
    }
}
