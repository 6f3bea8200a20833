/*
 * Measures how a chosen price has moved against its value TPr bars earlier, one bar at a time. The
 * result is either a plain difference or a percentage of the earlier price. OnInitialize builds
 * the price series once. OnCalculate then reads it at each index and writes one Roc value, with
 * CalcMethod choosing the formula on every bar.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Rate of Change (ROC)", "{41ac8e75-5275-4971-8ab1-98ce07e928c0}", IsOverlay = false, Format = "ROC (%Pr%,%tPr%,%CalcMethod%) = %ROC%", Description = "\nRate of Change (ROC)\n\nOverview\n\nThe Rate of Change (ROC) indicator calculates how price has changed within a specified number of time periods by calculating the difference between the current bar's price and the price a selected number of bars ago. The difference is calculated in Points or as a Percentage. The ROC moves in a wave-like fashion (similar to that of price), but it oscillates above and below an equilibrium level set at zero. The ROC rises as prices rise; The ROC declines as prices decline. The greater the change in prices, the greater the change in the ROC indicator.\n\nTo calculate the ROC in Points:\n\nROCPoints = Today's Price - Price n-Periods Ago\n\nTo calculate the ROC as a Percentage:\n\nROCPercentage = ((Today's Price - Price n-Periods Ago) / Price n-Periods Ago) * 100\n\nInterpretation\n\nThe ROC indicator is a simple indicator capable of producing a myriad of buy and sell signals. However, there are four basic methods of interpreting the ROC indicator: \n\nZero-Level Crossovers: A buy signal occurs when the ROC crosses above zero and a sell signal occurs when the ROC crosses below zero. \n \nOverbought/Oversold Levels: To use ROC as an overbought/oversold indicator, generally a few assumptions are made: The higher the ROC readings the more overbought a trading instrument is and the lower the ROC readings the more oversold a trading instrument is. Readings above the overbought level imply an overbought condition (and a pending price correction) while readings below the oversold level imply an oversold condition (and a pending rally). However, it is worth remembering that prices may remain overbought or oversold for extended periods of time. When this happens, it may actually suggest that the trend will continue rather than reverse.\n\nTrend Line Breakouts: Trend lines can be drawn connecting the peaks and troughs of the ROC indicator. Often ROC begins to turn before price thereby making it a leading indicator. ROC readings breaking above a declining trend line warns of a possible bullish reversal while momentum readings breaking below a rising trend line warns of a possible bearish reversal.\n\nDivergence: Looking for divergences between the ROC indicator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the ROC; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the ROC.\n\nImplementation\n\nThe Price, Periods, and Calculation Method inputs have been parameterized to allow the user full customization of this indicator.\n")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    public class RateOfChangeIndicator : Indicator
    {
        // Price series that CreateSeries turns into _price in OnInitialize.
        [Parameter("Price", (ParameterType.Enumeration), DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        // Look-back distance, negated before it is passed to All.Ref. With the default of 12, each
        // bar is compared with the value twelve bars back.
        [Parameter("Periods", (ParameterType.Integer), DefaultValue = 12)]
        public int TPr { get; set; }

        // Points selects the plain difference; any other value selects the percentage formula in
        // OnCalculate.
        [Parameter("Calculation Method", (ParameterType.Enumeration), DefaultValue = Interfaces.RocMode.Points)]
        public Interfaces.RocMode CalcMethod { get; set; }

        [Output("(ROC)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries Roc { get; set; }

        // Assigned only in OnInitialize, so OnCalculate depends on that having run first.
        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Pr);
        }

        protected override void OnCalculate(int index)
        {
            // The earlier price is read once per bar and shared by both formulas below.
            var priorBarPrice = All.Ref(_price, index, -TPr);

            // Points gives the raw difference; otherwise the difference is divided by the earlier
            // price and scaled by 100. For example, a price of 105 against an earlier 84 gives 21
            // in Points, and 21 / 84 * 100 = 25 as a percentage.
            Roc[index] = (CalcMethod == Interfaces.RocMode.Points) ? _price[index] - priorBarPrice : (_price[index] - priorBarPrice) / priorBarPrice * 100;
        }
    }
}
