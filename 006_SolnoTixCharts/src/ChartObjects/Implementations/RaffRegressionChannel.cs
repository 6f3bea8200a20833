/*
 * A Raff regression channel whose half-width is the largest distance from the regression line to
 * any bar's high or low among the bars it is given.
 */
using System;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents raff regression channel.
    /// </summary>
    public class RaffRegressionChannel : ExtendingChannelBase
    {
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitRaffRegressionChannel(this);
        }

        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel;
        }

        protected override float? GetDeviationValue(IPriceBar[] bars, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IExtendingChannelTemplate template)
        {
            var coefs = CalcCoefs(xTransformationService, yTransformationService, bars, template.LineSource);

            // Missing coefficients mean no channel width, and an empty bar array gives 0 through
            // DefaultIfEmpty.
            return coefs == null ? (float?)null : bars
                .Select(bar =>
                {
                    var x = xTransformationService.GetScreenXByDate(bar.Date);
                    // Item1 + x × Item2 is the regression line in screen coordinates at the bar's
                    // X, converted back to a price; with that price at 1.2000, a High of 1.2030
                    // and a Low of 1.1990, the bar contributes 0.0030.
                    var regrY = yTransformationService.GetValueByY((decimal)(coefs.Item1 + x * coefs.Item2));
                    return (float)Math.Max(
                        Math.Abs(regrY - bar.High),
                        Math.Abs(regrY - bar.Low));
                })
                .DefaultIfEmpty()
                .Max();
        }
    }
}
