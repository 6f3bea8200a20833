/*
 * Base for the PPO line-cross systems. It exposes the inherited indicator's PPO, signal-line and
 * histogram series as plotted outputs, adds a constant zero line, and declares long and short
 * signal triggers with alert text plus two trend triggers. The two derived systems shown only
 * override OnCalculate to write these series per bar. Unlike the histogram base, it has no
 * signal-method parameter or setup series, and its outputs carry no group name.
 */
#region Imported Types

using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    public class PercentagePriceOscillatorSystemBase : PercentagePriceOscillatorBase
    {
        [Output("PPO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.OceanBlue)]
        public IIndicatorDataSeries PPO { get { return this.Indicator.Ppo; } }

        [Output("PPO (Signal Line)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries PPO_Signal { get { return this.Indicator.PpoSignal; } }

        [Output("PPO (Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries PPO_Histogram { get { return this.Indicator.PpoHistogram; } }

        /// <summary>
        /// Constant 0 series that the zero-cross system also uses as a comparison operand, not just
        /// a plot.
        /// </summary>
        [Output("PPO (Zero Line)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries PPO_ZeroLine { get; private set; }

        /// <summary>
        /// Trend triggers are set on every bar where a level comparison holds, while the signals
        /// come from All.Cross.
        /// </summary>
        [Trigger("PPO Long Trend")]
        public ITriggerDataSeries PpoSignalLongTrend { get; set; }

        [Trigger("PPO Short Trend")]
        public ITriggerDataSeries PpoSignalShortTrend { get; set; }

        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Created after base initialization, in OnInitialize rather than per bar.
            PPO_ZeroLine = CreateConstantSeries(0d);
        }
    }
}
