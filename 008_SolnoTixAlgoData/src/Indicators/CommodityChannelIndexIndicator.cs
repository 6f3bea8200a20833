/*
 * Computes the Commodity Channel Index from the typical price by one of two formulas, chosen per
 * bar by the Mode parameter. Lambert mode hands the whole calculation to the library CCI routine.
 * MetaStock mode measures the price's distance from its simple moving average, divides it by the
 * moving average of the absolute distances, and scales the quotient. The price series is created
 * in OnInitialize and shared by both modes.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{

    // The three level lines at +100, 0 and -100 are visual references only and take no part in the
    // calculation.
    [Indicator("Commodity Channel Index (CCI)", "{DEE3898E-8447-4656-BB21-E2C1AD2A9171}",
        Format = "CCI (%Period%,%Mode%) = %CCIndex%", IsOverlay = false,
        Description =
            "\nCommodity Channel Index (CCI)\n"+
            "\n"+
            "Overview\n"+
            "\n"+
            "Developed by Donald Lambert, the Commodity Channel Index (CCI) measures the variation of a security's price from its statistical mean. High values show that prices are unusually high compared to average prices whereas low values indicate that prices are unusually low. Contrary to its name, the CCI can be used effectively on any type of trading instrument, not just commodities. \n"+
            "\n"+
            "Interpretation\n"+
            "\n"+
            "The CCI is a versatile indicator capable of producing a wide array of buy and sell signals. However, there are three basic methods of interpreting the CCI: looking for divergences, trend line breaks, and as an overbought/oversold indicator.\n"+
            "\n"+
            "A divergence occurs when the instrument's prices are making new highs while the CCI is failing to surpass its previous highs or when the instrument's prices are making new lows while the CCI is failing to surpass its previous lows. These classic divergences are usually followed by a correction in the instrument's price.\n"+
            "\n"+
            "Trend line breaks can also be used to generate signals. Trend lines can be drawn connecting the peaks and troughs of the CCI. From oversold levels, an advance above -100 and trend line breakout could be considered bullish. From overbought levels, a decline below +100 and a trend line break could be considered bearish.\n"+
            " \n"+
            "The CCI typically oscillates between ±100. To use the CCI as an overbought/oversold indicator, readings above +100 imply an overbought condition (and a pending price correction) while readings below -100 imply an oversold condition (and a pending rally).\n"+
            " \n"+
            "Calculation\n"+
            "\n"+
            "The Commodity Channel Index (CCI) is calculated by first determining the difference between the mean price of a commodity and the average of the means over the time period chosen (where Mean is the exact middle between 2 extremes - MidPrice). This difference is then compared to the average difference over the time period (this factors in the commodity's own inherent volatility). The result is then multiplied by a constant that is designed to adjust the CCI so that it fits into a \"normal\" trading range of +/-100.\n"+
            "\n"+
            "AT Pro includes 2 different methods of calculation for the Commodity Channel Index. Both are similar in design, but plot slightly different values.\n"+
            "\n"+
            "The first method of calculation is the MetaStock formula equivalent.\n"+
            "\n"+
            "Diff:= TP()-Mov(TP(),Pr,S);\n"+
            "AveDiff:= Mov(Abs(Diff),Pr,S);\n"+
            "EquationComp:= Diff/AveDiff;\n"+
            "AdjCon:= 66.66667{equivelant=2/3tds};\n"+
            "MS_CCI:= EquationComp*AdjCon;\n"+
            "\n"+
            "The second method of calculation is Donald Lambert's original formula calculation. For scaling purposes, Lambert set the constant at 0.015 to ensure that approximately 70 to 80 percent of CCI values would fall between -100 and +100. The percentage of CCI values that fall between +100 and -100 will depend on the number of periods used. A shorter CCI will be more volatile with a smaller percentage of values between +100 and -100. Conversely, the more periods used to calculate the CCI, the higher the percentage of values between +100 and -100.\n"+
            "\n"+
            "DL_CCI:= CCI(TP(),Pr);\t\t\n")]
    [LevelLine(100, Color = OutputColor.Red, Style = LineStyle.Dot)]
    [LevelLine(0, Color = OutputColor.Gray, Style = LineStyle.Dot)]
    [LevelLine(-100, Color = OutputColor.Red, Style = LineStyle.Dot)]
    public class CommodityChannelIndexIndicator : Indicator
    {
        #region Private Variables

        // Built from the Price field in OnInitialize and read by both calculation paths.
        private IDataSeries _price;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Price.
        /// </summary>
        internal DataSeriesType Price = DataSeriesType.TypicalPrice;

        /// <summary>
        /// Property that holds the Period.
        /// </summary>
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        /// <summary>
        /// Property that holds the Mode.
        /// </summary>
        [Parameter("Formula Calculation Method", ParameterType.Enumeration, DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        /// <summary>
        /// Property that holds the CCI.
        /// </summary>
        [Output("CCI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CCIndex { get; set; }

        /// <summary>
        /// Gets or sets the Diff.
        /// </summary>
        public IIndicatorDataSeries Diff { get; set; }

        #endregion

        // Price is an internal field rather than a Parameter, so the series is always built from
        // its default, the typical price, unless internal code sets it before initialisation.
        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        // Mode is checked on every bar, so each bar's value comes from whichever formula is
        // selected at that moment.
        protected override void OnCalculate(int index)
        {
            CCIndex[index] = Mode == CommodityChannelIndexIndicatorMode.DonaldLambertFormula ? CalculateDonaldLambert(index) : CalculateMetaStockEquivalent(index);
        }

        /// <summary>
        /// Calculates the meta stock equivalent.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Double.</returns>
        private double CalculateMetaStockEquivalent(int index)
        {
            //Diff:= TP()-Mov(TP(),Pr,S);
            //AveDiff:= Mov(abs(Diff),Pr,S);
            //EquationComp:= Diff/AveDiff;
            //AdjCon:= 66.66667{equivelant=2/3tds};
            //CCI:= EquationComp*AdjCon;

            double diffValue = _price[index] - Indicators.Mov(index, _price, Period, MovingAverageType.Simple);
            // The absolute deviation must be written into the Diff series before the next line
            // runs, because the moving average reads Diff at this same index. Diff is filled only
            // in MetaStock mode.
            Diff[index] = System.Math.Abs(diffValue);
            // A simple average of the last Period absolute deviations, which serves as the
            // volatility yardstick the deviation is measured against.
            double aveDiff = Indicators.Mov(index, Diff, Period, MovingAverageType.Simple);
            // 66.66667 is approximately 1/0.015, Lambert's scaling constant. Example: a deviation
            // of 3 against an average absolute deviation of 2 gives 1.5 × 66.66667 ≈ 100.
            return (diffValue / aveDiff) * 66.66667;
        }

        /// <summary>
        /// Calculates the donald lambert.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Double.</returns>
        private double CalculateDonaldLambert(int index)
        {
            // This mode writes no intermediate series; the library routine receives the same
            // typical-price series and period.
            return Indicators.CCI(index, _price, Period);
        }
    }
}
