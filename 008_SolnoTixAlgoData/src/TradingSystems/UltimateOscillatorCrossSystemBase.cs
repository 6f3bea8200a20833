/*
 * Shared base for the Ultimate Oscillator systems: it creates the oscillator indicator with
 * STPeriods and exposes its output series. It leaves the overbought, mid and oversold lines for
 * subclasses to fill.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Interfaces;

    public class UltimateOscillatorCrossSystemBase : ExtendedTradingSystem
    {
        [Parameter("Ultimate Osc. Periods", ParameterType.Integer, MinValue = 1, MaxValue = 9999, DefaultValue = 7)]
        public int STPeriods { get; set; }

        /// <summary>
        /// This stays null until OnInitialize creates it. The UltimateOscillator property
        /// dereferences it without a check, so subclasses must call base.OnInitialize before
        /// reading that series.
        /// </summary>
        private UltimateOscillatorIndicator _indicator;
        [Output("Ultimate Osc. ", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries UltimateOscillator { get { return this._indicator.UltimateOscillator; } }

        /// <summary>
        /// Protected setters let each subclass assign its own level values in its OnInitialize.
        /// </summary>
        [Output("Ultimate Osc. OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries UOOBLevel { get; protected set; }

        [Output("Ultimate Osc. Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Gray)]
        public IDataSeries UOMidLevel { get; protected set; }

        [Output("Ultimate Osc. OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries UOOSLevel { get; protected set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The initializer copies STPeriods into the indicator's StPeriods when the indicator
            // is created.
            this._indicator = this.CreateIndicator<UltimateOscillatorIndicator>(i => { i.StPeriods = this.STPeriods; });
        }
    }
}
