/*
 * Emits a long signal when the slow stochastic %K crosses %D and a short signal on the reverse
 * cross, then passes both to SetBuySellTriggers. OnInitialize builds the stochastic indicator from
 * this class's own parameters, along with two constant level series. OnCalculate reads only the
 * indicator's %K and %D lines.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Slow Stochastic Oscillator Cross System", "{2054D584-A900-4C96-89E0-DB70948330F5}",
        Description =
            @"
Overview

This trading system uses the Slow Stochastic Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = %K crosses above %D

Long Exit = %K crosses below %D

Short Entry = %K crosses below %D

Short Exit = %K crosses above %D

",
        Format =
            "Slow Stochastic Oscillator Cross System" + "\r\n" +
            "K (%K%,%Sl%,%MtK%) = %StDK%, D (%D%,%Mt%) = %StdD%", IsOverlay = false)]
    public class SlowStochasticOscillatorCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize; StdK and StdD read through it, so they can only be used after
        /// initialization.
        /// </summary>
        private StochasticOscillatorSlowIndicator _indicator;

        [Parameter("Slow Stochastic Osc. %K Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int K { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Sl { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        [Parameter("Slow Stochastic Osc. %D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int D { get; set; }

        [Parameter("Slow Stochastic Osc. %D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        [Output("(%K)", Color = OutputColor.DarkBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries StdK { get { return _indicator.StdK; } }

        [Output("(%D)", Color = OutputColor.DarkBlue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries StdD { get { return _indicator.StdD; } }

        [Output("Slow Stochastic OverBought Level", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries StOBL { get; private set; }

        [Output("Slow Stochastic OverSold Level", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries StOSL { get; private set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // All five stochastic parameters are copied into the indicator here, at initialization
            // time.
            _indicator = CreateIndicator<StochasticOscillatorSlowIndicator>(
                i => { i.K = K;
                    i.Mt = Mt;
                    i.MtK = MtK;
                    i.Sl = Sl;
                    i.D = D;
                });
            // The levels are fixed at 80 and 20 and are only drawn; neither signal uses them.
            StOBL = CreateConstantSeries(80);
            StOSL = CreateConstantSeries(20);
        }

        protected override void OnCalculate(int index)
        {
            // The short rule repeats the same Cross call with its operands swapped, which reverses
            // the direction.
            LongSignal[index] = All.Cross(StdK, StdD, index);
            ShortSignal[index] = All.Cross(StdD, StdK, index);

            // Runs after both signal series for this index are set.
            SetBuySellTriggers(index);
        }
    }
}
