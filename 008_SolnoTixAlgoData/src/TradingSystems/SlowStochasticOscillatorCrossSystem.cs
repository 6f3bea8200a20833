/*
 * Turns slow stochastic %K/%D crossings into long and short signals. OnInitialize builds the
 * stochastic indicator from the five parameters and adds fixed 80 and 20 reference lines. The %K
 * and %D outputs read straight through to the indicator's own series. On each bar, OnCalculate
 * sets a long signal when %K crosses above %D and a short signal on the reverse. It then hands
 * both signals to SetBuySellTriggers.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Slow Stochastic Oscillator Cross System",
                   "{2054D584-A900-4C96-89E0-DB70948330F5}",
                   IsOverlay = false,
                   Format = "Slow Stochastic Oscillator Cross System\nK (%K%,%Sl%,%MtK%) = %StDK%, D (%D%,%Mt%) = %StdD%",
                   Description = @"
Overview

This trading system uses the Slow Stochastic Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = %K crosses above %D

Long Exit = %K crosses below %D

Short Entry = %K crosses below %D

Short Exit = %K crosses above %D

")]
    public class SlowStochasticOscillatorCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize. StdK and StdD read through it, so they are only usable after
        /// initialization.
        /// </summary>
        private StochasticOscillatorSlowIndicator _indicator;

        [Parameter("Slow Stochastic Osc. %K Periods",
                   ParameterType.Integer,
                   MinValue = 1,
                   MaxValue = 9999,
                   DefaultValue = 14)]
        public int K { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Periods",
                   ParameterType.Integer,
                   MinValue = 1,
                   MaxValue = 9999,
                   DefaultValue = 3)]
        public int Sl { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Method",
                   ParameterType.Enumeration,
                   DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        [Parameter("Slow Stochastic Osc. %D Periods",
                   ParameterType.Integer,
                   MinValue = 1,
                   MaxValue = 9999,
                   DefaultValue = 3)]
        public int D { get; set; }

        [Parameter("Slow Stochastic Osc. %D Method",
                   ParameterType.Enumeration,
                   DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        /// <summary>
        /// Exposes the indicator's own %K series; nothing is computed or stored in this class.
        /// </summary>
        [Output("(%K)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries StdK
        {
            get { return _indicator.StdK; }
        }

        [Output("(%D)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries StdD
        {
            get { return _indicator.StdD; }
        }

        /// <summary>
        /// Display-only reference line, fixed at 80 during initialization; OnCalculate never reads
        /// it.
        /// </summary>
        [Output("Slow Stochastic OverBought Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dot)]
        public IDataSeries StOBL { get; private set; }

        [Output("Slow Stochastic OverSold Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dot)]
        public IDataSeries StOSL { get; private set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<StochasticOscillatorSlowIndicator>(i =>
            {
                // Each parameter is passed on to the indicator property of the same name.
                i.K = K; i.Mt = Mt; i.MtK = MtK; i.Sl = Sl; i.D = D;
            });

            // The levels are constants rather than parameters; the oversold line is fixed at 20.
            StOBL = CreateConstantSeries(80d);
            StOSL = CreateConstantSeries(20d);
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets the direction: %K over %D is the long case, and swapping them
            // gives the short case.
            LongSignal[index] = All.Cross(StdK, StdD, index);
            ShortSignal[index] = All.Cross(StdD, StdK, index);

            // Called only after both signal series hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
