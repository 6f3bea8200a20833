/*
 * A standard error channel: it takes the base standard deviation and narrows it by removing the
 * part explained by the slope of a least-squares line through the bar values.
 */
using System;
using IxneDor;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents standard error channel.
    /// </summary>
    public class StandardErrorChannel : DeviationChannelBase
    {
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitStandardErrorChannel(this);
        }

        protected override float? GetDeviationValue(IPriceBar[] bars, IYTransformationService yTransformationService, IDeviationChannelTemplate template)
        {
            var barsCount = bars.Length;
            
            var standardDeviation = base.GetDeviationValue(bars, yTransformationService, template);
            if (!standardDeviation.HasValue)
            {
                return null;
            }
            // Two bars keep the base value, which also keeps barsCount - 2 below from being zero.
            if (barsCount == 2)
            {
                return standardDeviation;
            }
            // These are least-squares sums over the index i = 0..n-1 against each bar's value from
            // the line source.
            float sum = 0, sumX = 0, sumY = 0, sumXx = 0;
            int counter = 0;
            var lineSource = LineSource ?? template.LineSource;
            foreach (var bar in bars)
            {
                var value = ChannelObjectBase.GetValue(bar, lineSource);
                sum += (float) (counter*value);
                sumX += counter;
                sumY += (float) value;
                sumXx += counter*counter;
                ++counter;
            }
            // A zero denominator, as with one bar (1 × 0 - 0), yields no width.
            if ((int) (barsCount*sumXx - sumX*sumX) == 0)
            {
                return null;
            }
            var slope = (barsCount*sum - sumX*sumY)/(barsCount*sumXx - sumX*sumX);
            var deviation = Deviation ?? template.Deviation;
            // (n³ - n)/12 is the sum of squared index distances from their mean (2 for n = 3), so
            // the slope term removes the trend's share of the variance before dividing by n - 2.
            var width = ((barsCount - 1)*(Math.Pow(standardDeviation.Value/deviation, 2)) - Math.Pow(slope, 2)*(Math.Pow(barsCount, 3) - barsCount)/12)/(barsCount - 2);
            
            // A zero, negative or NaN width falls back to the plain standard deviation.
            return !(width > 0) ? standardDeviation : (float?)(Math.Sqrt(width)*deviation);
        }

        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel;
        }
    }
}
