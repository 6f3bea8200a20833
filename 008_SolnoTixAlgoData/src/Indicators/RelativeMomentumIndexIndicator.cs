/*
 * Computes a relative momentum index. The change in price over MomPer bars is split into a gain
 * series and a loss series, and each is smoothed by All.Wilders over RmiPer bars. The ratio of the
 * two smoothed values is mapped through 100 - 100 / (1 + ratio). Both split series are written at
 * the current index before the Wilders calls read them, so that order inside OnCalculate is
 * needed.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Relative Momentum Index", "{9b8384c9-5f2e-4c66-a77e-e5e36390b55f}", IsOverlay = false, Format = "Relative Momentum Index (%price%,%rmiper%,%momper%) = %RMI%", Description = "\nRelative Momentum Index (RMI)\n\nOverview\n\nThe Relative Momentum Index (RMI) was developed by Roger Altman. It was first introduced in the February 1993 issue of Technical Analysis of Stocks & Commodities magazine.\n\nThe RMI is a variation of the RSI indicator. The RMI counts up and down days from the close relative to the close x-days ago (where x is not limited to 1 as is required by the RSI) instead of counting up and down days from close to close as the RSI does.\n\nNote that an RMI with parameters of C, 14, 1 is equivalent to a 14 period RSI of the Close price. This is because the momentum parameter is calculating only a 1-day price change (which the RSI does by default). As the momentum periods are increased the RMI fluctuations become smoother.\n\nInterpretation\n\nSince the RMI is an oscillator it exhibits the same strengths and weaknesses of other overbought / oversold indicators. During strong trending markets it is likely that the RMI will remain at overbought or oversold levels for an extended period of time.  However, during non-trending markets the RMI tends to oscillate more predictably between an overbought level of 70 to 90 and an oversold level of 10 to 30.\n")]
    [LevelLine(70, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [LevelLine(30, Color = OutputColor.Red, Style = LineStyle.Dash)]
    public class RelativeMomentumIndexIndicator : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RmiPer { get; set; }

        // Momentum span, passed negated to All.Ref. With the default of 5, each bar is measured
        // against the value five bars back.
        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 5)]
        public int MomPer { get; set; }

        [Output("(RMI)", Color = OutputColor.LightRed, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Rmi { get; set; }


        // Working series with no Output attribute. For each bar they hold the gain and the size of
        // the loss that the Wilders averages read back.
        public IIndicatorDataSeries Mom1 { get; set; }
        public IIndicatorDataSeries Mom2 { get; set; }

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            var mom = _price[index] - All.Ref(_price, index, (-MomPer));

            // A change that Greater does not flag is stored as 0, and Mom2 stores only the size of
            // a drop. A change of zero therefore counts in neither series, and a drop of 3 gives
            // Mom1 0 and Mom2 3.
            Mom1[index] = ((mom).Greater(0) == 1) ? mom : 0;
            Mom2[index] = ((mom).Less(0) == 1) ? Math.Abs(mom) : 0;

            // Ratio of smoothed gains to smoothed losses, taken through MathUtility.Div rather
            // than the / operator.
            var rs = MathUtility.Div(All.Wilders(index, Mom1, RmiPer),All.Wilders(index, Mom2, RmiPer));

            // For example, smoothed gains of 6 and losses of 2 give rs 3 and 100 - 100 / 4 = 75,
            // while rs 0 gives 0.
            Rmi[index] = 100 - (100 / (1 + rs));
        }
    }
}
