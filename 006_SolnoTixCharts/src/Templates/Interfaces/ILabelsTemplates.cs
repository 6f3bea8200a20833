using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a group of templates for balloons on the chart.
    /// </summary>
    public interface ILabelsTemplates
    {
        /// <summary>
        /// Gets a template for the price alert balloon.
        /// </summary>
        IBalloonTemplate PriceAlert
        {
            get;
        }

        /// <summary>
        /// Gets a template for the indicator balloon.
        /// </summary>
        IBalloonTemplate IndicatorBalloon
        {
            get;
        }

        /// <summary>
        /// Gets a template for the position
        /// </summary>
        IPositionTemplate PositionTemplate
        {
            get;
        }

        /// <summary>
        /// Gets a template for the stop order balloon.
        /// </summary>
        IBalloonTemplate StopOrder
        {
            get;
        }

        /// <summary>
        /// Gets a template for the limit order balloon.
        /// </summary>
        IBalloonTemplate LimitOrder
        {
            get;
        }

        /// <summary>
        /// Gets a template for the attached order balloon.
        /// </summary>
        IBalloonTemplate AttachedOrder
        {
            get;
        }

        /// <summary>
        /// Gets a template for the indicator order balloon.
        /// </summary>
        IBalloonTemplate IndicatorOrder
        {
            get;
        }

        /// <summary>
        /// Gets a template for the current rate balloon.
        /// </summary>
        ICurrentRateBalloonTemplate CurrentRate
        {
            get;
        }

        /// <summary>
        /// Gets a template for the highest balloon.
        /// </summary>
        IBalloonTemplateEx HighLine
        {
            get;
        }

        /// <summary>
        /// Gets a template for the ruler knockout level.
        /// </summary>
        ICurrentRateBalloonTemplate KnockoutLevelRulerBalloon
        {
            // Uses the current-rate template type, so it also carries the next bar timer flag.
            get;
        }

        /// <summary>
        /// Gets a template for the lowest balloon.
        /// </summary>
        IBalloonTemplateEx LowLine
        {
            get;
        }

        /// <summary>
        /// Gets a template for the knockout level balloon.
        /// </summary>
        IBalloonTemplateEx KnockoutLevelBalloon
        {
            get;
        }
    }
}
