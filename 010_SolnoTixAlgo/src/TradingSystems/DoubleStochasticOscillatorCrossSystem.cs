/*
 * Builds a trading system on the double stochastic oscillator. OnInitialize copies the five
 * parameters into a DoubleStochasticOscillatorIndicator, and the indicator's two lines are shown
 * as the DSt and DStD outputs. For each index it is called with, OnCalculate marks a long signal
 * when DSt crosses DStD in one direction and a short signal on the opposite cross, then passes
 * both to SetBuySellTriggers. Fixed 80 and 20 lines are plotted for reference but take no part in
 * the signals.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Double Stochastic Oscillator Cross System", "{329C5EEC-405E-402B-9303-EF284F60C1EC}", Format = "Double Stochastic Oscillator Cross System\r\nDSO (%KPeriod%,%SlPeriod%,%Mt%) = %DSt%, DSO Signal (%DPeriod%,%MtD%) = %DStD%", IsOverlay = false, Description = "\r\nOverview\r\n\r\nThis trading system uses the Double Stochastic Oscillator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = DSO crosses above its Signal Line\r\n\r\nLong Exit = DSO crosses below its Signal Line\r\n\r\nShort Entry = DSO crosses below its Signal Line\r\n\r\nShort Exit = DSO crosses above its Signal Line\r\n")]
    public class DoubleStochasticOscillatorCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize; the DSt and DStD getters read through it, so reading those
        /// outputs before initialization throws a NullReferenceException.
        /// </summary>
        private DoubleStochasticOscillatorIndicator _indicator;

        [Parameter("Double Stochastic Osc. %K Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int KPeriod { get; set; }

        [Parameter("Double Stochastic Osc. %K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1)]
        public int SlPeriod { get; set; }

        [Parameter("Double Stochastic Osc. %K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        [Parameter("Double Stochastic Osc. %D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1)]
        public int DPeriod { get; set; }

        [Parameter("Double Stochastic Osc. %D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }

        [Output("DSO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DSt { get { return _indicator.DSt; } }

        [Output("DSO Signal", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DStD { get { return _indicator.DStD; } }

        [Output("DSO OverBought Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries DStOBL { get; private set; }

        [Output("DSO OverSold Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries DStOSL { get; private set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Every parameter is copied into the indicator here, so the plotted lines and the
            // crosses use the periods and methods the user picked.
            _indicator = CreateIndicator<DoubleStochasticOscillatorIndicator>(i =>
            {
                i.KPeriod = KPeriod;
                i.Mt = Mt;
                i.MtD = MtD;
                i.DPeriod = DPeriod;
                i.SlPeriod = SlPeriod;
            });

            // These overbought and oversold lines are fixed rather than parameters, and
            // OnCalculate never reads them.
            DStOBL = CreateConstantSeries(80.0);
            DStOSL = CreateConstantSeries(20.0);
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets the direction. With DSt first, the test marks the DSO crossing
            // above its signal line, and the swapped call marks the cross below.
            LongSignal[index] = All.Cross(DSt, DStD, index);
            ShortSignal[index] = All.Cross(DStD, DSt, index);

            // Runs after both signal series are written for this index, so it sees this bar's
            // values.
            SetBuySellTriggers(index);
        }
    }
}
