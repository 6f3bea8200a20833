namespace SolnoTix.Algo.Indicators
{
    using System;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Commodity Channel Index Indicator
    /// 
    /// Developed by Donald Lambert, the Commodity Channel Index (CCI) measures the variation of a security's price from its statistical mean. High values show that prices are unusually high compared to average prices whereas low values indicate that prices are unusually low. Contrary to its name, the CCI can be used effectively on any type of trading instrument, not just commodities. 
    /// 
    /// The CCI is a versatile indicator capable of producing a wide array of buy and sell signals. However, there are three basic methods of interpreting the CCI: looking for divergences, trend line breaks, and as an overbought/oversold indicator.
    /// 
    /// A divergence occurs when the instrument's prices are making new highs while the CCI is failing to surpass its previous highs or when the instrument's prices are making new lows while the CCI is failing to surpass its previous lows. These classic divergences are usually followed by a correction in the instrument's price.
    /// 
    /// Trend line breaks can also be used to generate signals. Trend lines can be drawn connecting the peaks and troughs of the CCI. From oversold levels, an advance above -100 and trend line breakout could be considered bullish. From overbought levels, a decline below +100 and a trend line break could be considered bearish.
    ///  
    /// The CCI typically oscillates between ±100. To use the CCI as an overbought/oversold indicator, readings above +100 imply an overbought condition (and a pending price correction) while readings below -100 imply an oversold condition (and a pending rally).
    ///  
    /// The Commodity Channel Index (CCI) is calculated by first determining the difference between the mean price of a commodity and the average of the means over the time period chosen (where Mean is the exact middle between 2 extremes - MidPrice). This difference is then compared to the average difference over the time period (this factors in the commodity's own inherent volatility). The result is then multiplied by a constant that is designed to adjust the CCI so that it fits into a "normal" trading range of +/-100.
    /// 
    /// AT Pro includes 2 different methods of calculation for the Commodity Channel Index. Both are similar in design, but plot slightly different values.
    /// 
    /// The first method of calculation is the MetaStock formula equivalent.
    /// 
    /// Diff:= TP()-Mov(TP(),Pr,S);
    /// AveDiff:= Mov(Abs(Diff),Pr,S);
    /// EquationComp:= Diff/AveDiff;
    /// AdjCon:= 66.66667{equivelant=2/3tds};
    /// MS_CCI:= EquationComp*AdjCon;
    /// 
    /// The second method of calculation is Donald Lambert's original formula calculation. For scaling purposes, Lambert set the constant at 0.015 to ensure that approximately 70 to 80 percent of CCI values would fall between -100 and +100. The percentage of CCI values that fall between +100 and -100 will depend on the number of periods used. A shorter CCI will be more volatile with a smaller percentage of values between +100 and -100. Conversely, the more periods used to calculate the CCI, the higher the percentage of values between +100 and -100.
    /// 
    /// DL_CCI:= CCI(TP(),Pr);		
    /// </summary>
    [LevelLine(-100, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Grey)]
    [LevelLine(100, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [Indicator(
        "Commodity Channel Index (CCI)",
        "{DEE3898E-8447-4656-BB21-E2C1AD2A9171}",
        IsOverlay = false,
        Format = "CCI (%Period%,%Mode%) = %CCIndex%",
        Description = @"
Commodity Channel Index (CCI)

Overview

Developed by Donald Lambert, the Commodity Channel Index (CCI) measures the variation of a security's price from its statistical mean. High values show that prices are unusually high compared to average prices whereas low values indicate that prices are unusually low. Contrary to its name, the CCI can be used effectively on any type of trading instrument, not just commodities. 

Interpretation

The CCI is a versatile indicator capable of producing a wide array of buy and sell signals. However, there are three basic methods of interpreting the CCI: looking for divergences, trend line breaks, and as an overbought/oversold indicator.

A divergence occurs when the instrument's prices are making new highs while the CCI is failing to surpass its previous highs or when the instrument's prices are making new lows while the CCI is failing to surpass its previous lows. These classic divergences are usually followed by a correction in the instrument's price.

Trend line breaks can also be used to generate signals. Trend lines can be drawn connecting the peaks and troughs of the CCI. From oversold levels, an advance above -100 and trend line breakout could be considered bullish. From overbought levels, a decline below +100 and a trend line break could be considered bearish.
 
The CCI typically oscillates between ±100. To use the CCI as an overbought/oversold indicator, readings above +100 imply an overbought condition (and a pending price correction) while readings below -100 imply an oversold condition (and a pending rally).
 
Calculation

The Commodity Channel Index (CCI) is calculated by first determining the difference between the mean price of a commodity and the average of the means over the time period chosen (where Mean is the exact middle between 2 extremes - MidPrice). This difference is then compared to the average difference over the time period (this factors in the commodity's own inherent volatility). The result is then multiplied by a constant that is designed to adjust the CCI so that it fits into a ""normal"" trading range of +/-100.

AT Pro includes 2 different methods of calculation for the Commodity Channel Index. Both are similar in design, but plot slightly different values.

The first method of calculation is the MetaStock formula equivalent.

Diff:= TP()-Mov(TP(),Pr,S);
AveDiff:= Mov(Abs(Diff),Pr,S);
EquationComp:= Diff/AveDiff;
AdjCon:= 66.66667{equivelant=2/3tds};
MS_CCI:= EquationComp*AdjCon;

The second method of calculation is Donald Lambert's original formula calculation. For scaling purposes, Lambert set the constant at 0.015 to ensure that approximately 70 to 80 percent of CCI values would fall between -100 and +100. The percentage of CCI values that fall between +100 and -100 will depend on the number of periods used. A shorter CCI will be more volatile with a smaller percentage of values between +100 and -100. Conversely, the more periods used to calculate the CCI, the higher the percentage of values between +100 and -100.

DL_CCI:= CCI(TP(),Pr);		
")]
    public class CommodityChannelIndexIndicator : Indicator
    {
        // Typical price is fixed here rather than exposed as a Parameter, so users cannot change
        // it.
        internal DataSeriesType Price = DataSeriesType.TypicalPrice;
        private IDataSeries _price;

        #region Parameters

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Formula Calculation Method", ParameterType.Enumeration, DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        #endregion

        #region Output Series

        [Output("CCI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CCIndex { get; set; }

        #endregion

        #region Internal Series

        // Diff holds the absolute deviation for each bar so the MetaStock mode can average it over
        // Period; only that mode writes to it.
        public IIndicatorDataSeries Diff { get; set; }

        #endregion

        #region Base Implementation

        protected override void OnInitialize()
        {
            _price = CreateSeries(this.Price);
        }

        protected override void OnCalculate(int index)
        {
            // Mode chooses between Lambert's formula, the default, and the MetaStock-style
            // formula; the two give slightly different values for the same data.
            CCIndex[index] = Mode == CommodityChannelIndexIndicatorMode.DonaldLambertFormula ? CalculateDonaldLambert(index) : CalculateMetaStockEquivalent(index);
        }

        private double CalculateMetaStockEquivalent(int index)
        {
            // The signed deviation of the typical price from its simple moving average; the sign
            // is kept for the result.
            var diff = _price[index] - Indicators.Mov(index, _price, this.Period, MovingAverageType.Simple);
            // The absolute value is stored so the next average is a mean absolute deviation of the
            // current and earlier bars.
            Diff[index] = Math.Abs(diff);
            // This must follow the write to Diff[index], because the average includes the current
            // bar.
            var aveDiff = Indicators.Mov(index, Diff, this.Period, MovingAverageType.Simple);
            // If every deviation in the window is zero, aveDiff is zero and the ratio is NaN or
            // infinite.
            var equationComp = diff / aveDiff;
            // The constant is about 1/0.015; a deviation equal to 1.5 times the average deviation
            // gives 100.
            return equationComp * 66.66667; // equivelant=2/3tds
        }

        // Lambert's formula is handed to the library CCI routine with the typical price series and
        // Period.
        private double CalculateDonaldLambert(int index)
        {
            return Indicators.CCI(index, _price, this.Period);
        }
        #endregion
    }
}
