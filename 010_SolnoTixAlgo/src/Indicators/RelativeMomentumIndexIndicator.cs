/*
 * Computes a relative momentum index. The price change over MomPer bars is split into an up part
 * and a down part, each part is smoothed with All.Wilders over RmiPer bars, and their ratio is
 * mapped onto a 0 to 100 scale. Mom1 and Mom2 keep those parts per bar so the smoothing can read
 * their history.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [Indicator("Relative Momentum Index", "{9b8384c9-5f2e-4c66-a77e-e5e36390b55f}", Format = "Relative Momentum Index (%price%,%rmiper%,%momper%) = %RMI%", IsOverlay = false, Description = @"
Relative Momentum Index (RMI)

Overview

The Relative Momentum Index (RMI) was developed by Roger Altman. It was first introduced in the February 1993 issue of Technical Analysis of Stocks & Commodities magazine.

The RMI is a variation of the RSI indicator. The RMI counts up and down days from the close relative to the close x-days ago (where x is not limited to 1 as is required by the RSI) instead of counting up and down days from close to close as the RSI does.

Note that an RMI with parameters of C, 14, 1 is equivalent to a 14 period RSI of the Close price. This is because the momentum parameter is calculating only a 1-day price change (which the RSI does by default). As the momentum periods are increased the RMI fluctuations become smoother.

Interpretation

Since the RMI is an oscillator it exhibits the same strengths and weaknesses of other overbought / oversold indicators. During strong trending markets it is likely that the RMI will remain at overbought or oversold levels for an extended period of time.  However, during non-trending markets the RMI tends to oscillate more predictably between an overbought level of 70 to 90 and an oversold level of 10 to 30.
")]
    public class RelativeMomentumIndexIndicator : Indicator
    {
        IDataSeries _price;
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RmiPer { get; set; }

        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 5)]
        public int MomPer { get; set; }

        [Output("(RMI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Rmi { get; set; }

        // Positive changes only; zero on bars where the price did not rise relative to the
        // reference bar.
        public IIndicatorDataSeries Mom1 { get; set; }

        // Size of negative changes, stored as a positive number, so both smoothed inputs are
        // non-negative.
        public IIndicatorDataSeries Mom2 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // With MomPer set to 1, the whole calculation matches the one in
            // RelativeStrengthIndexIndicator.
            var diff = _price[index]-All.Ref(_price,index,-MomPer);
            Mom1[index]= diff.Greater(0)==1.0?diff:0.0;
            Mom2[index] = diff.Less(0) == 1.0 ? System.Math.Abs(diff) : 0.0;
            var rs = MathUtility.Div(All.Wilders(index, Mom1, RmiPer), All.Wilders(index, Mom2, RmiPer));
            // Smoothed up 3 and down 1 give rs 3 and RMI 100 - 100 / 4 = 75; equal averages give
            // 50.
            Rmi[index] = 100.0 - 100.0/(1.0 + rs);
        }

    }
}
