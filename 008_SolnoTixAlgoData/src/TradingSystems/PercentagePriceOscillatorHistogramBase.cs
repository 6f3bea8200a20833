/*
 * Shared base for the PPO histogram systems. It exposes the inherited indicator's PPO, signal-line
 * and histogram series as outputs in group Fr1, adds a constant zero line and a signal-method
 * parameter, and declares two setup series without trigger attributes. The derived systems shown
 * fill the setup series in OnCalculate, then feed them through SDS into LongSignal and
 * ShortSignal.
 */
#region Imported Types

using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    public class PercentagePriceOscillatorHistogramBase : PercentagePriceOscillatorBase
    {
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, Order = 19, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("PPO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.OceanBlue, GroupName = "Fr1")]
        public IIndicatorDataSeries PPO { get { return this.Indicator.Ppo; } }

        [Output("PPO (Signal Line)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed, GroupName = "Fr1")]
        public IIndicatorDataSeries PPO_Signal { get { return this.Indicator.PpoSignal; } }

        /// <summary>
        /// Virtual so a derived system can re-declare the same indicator series with different
        /// output attributes, as the tops/bottoms system does.
        /// </summary>
        [Output("PPO (Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Violet, GroupName = "Fr1")]
        public virtual IIndicatorDataSeries PPO_Histogram { get { return this.Indicator.PpoHistogram; } }

        [Output("PPO (Zero Line)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public IDataSeries PPO_ZeroLine { get; private set; }

        /// <summary>
        /// Holds the raw per-bar long setup before the signal method filters it, so it is not
        /// published as a trigger itself.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // A fixed 0 series, so the histogram has a reference line drawn at zero.
            PPO_ZeroLine = CreateConstantSeries(0d);
        }
    }
}
