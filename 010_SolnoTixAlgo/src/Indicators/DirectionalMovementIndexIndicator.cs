using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Directional Movement Index
    /// 
    /// Overview
    /// 
    /// The Directional Movement Index (DX) was developed by J. Welles Wilder and described in his book "New Concepts 
    /// In Technical Trading Systems", written in 1978. 
    /// The DX consists of two parts: the Positive Directional Index 
    /// (+DI) and the Negative Directional Index (-DI). The DX's main purpose is to help identify equilibrium 
    /// points in the price movement by measuring true directional movement. The +DI line measures positive 
    /// (upward) movement while the -DI measures negative (downward) movement.
    /// 
    /// Interpretation
    /// 
    /// Below are a few common methods for generating trading signals using the Directional Movement Index.
    /// 
    /// +DI/-DI Crossovers: When the +DI line crosses above the -DI line a buy signal is initiated (indicating 
    /// that positive price direction is greater than negative price direction).
    /// Conversely, when the -DI line crosses above the +DI line a sell signal is initiated (indicating that negative price direction is greater than positive price direction). 
    /// When using the DMI crossover method to generate trading signals, Wilder stresses the use of an additional "extreme point rule". The extreme price rule states that when the +DI/-DI crossover occurs, the extreme point will become the high or low of that bar. Before entering a trade based on the direction of the +DI/-DI crossover, the price 
    /// must first break above the high (for a buy) or break below the low (for a sell) and remain above/below those respective levels for several bars before intiating a new trade or exiting a existing trade. The "extreme point rule" is useful in reducing the number of whipsaws and false breakouts a trader may encounter if trading based on +DI/-DI crossovers alone.
    /// 
    /// Directional Movement System: Wilder typically suggests to 
    /// use the DX as a filter along with other indicators (such as the ADX or ADX(R)) to create a more 
    /// concrete trading methodology. Wilder suggests using the DMI as part of a system that includes the 
    /// ADX indicator. (See the Directional Movement System indicator for additional details)
    /// 
    /// Implementation
    /// 
    /// Users can define the Periods to allow
    /// for full customization of the DX indicator. A horizontal reference line is displayed at the +20 level.
    /// 
    /// </summary>

    [Indicator(
        "Directional Movement Index",
        "{068E1428-831D-41D5-8DF2-235BCCA89EBC}",
        Format = "Directional Movement Index (%Period%)\r\n+DI = %PlusDI%, -D = %MinusDI%",
        IsOverlay = false,
        Description = "\r\nDirectional Movement Index\r\n\r\n" +
            "Overview\r\n\r\n" +
            "The Directional Movement Index (DX) was developed by J. Welles Wilder and described in his book \"New Concepts In Technical Trading Systems\", written in 1978. The DX consists of two parts: the Positive Directional Index (+DI) and the Negative Directional Index (-DI). The DX's main purpose is to help identify equilibrium points in the price movement by measuring true directional movement. The +DI line measures positive (upward) movement while the -DI measures negative (downward) movement.\r\n\r\n" +
            "Interpretation\r\n\r\n" +
            "Below are a few common methods for generating trading signals using the Directional Movement Index.\r\n\r\n" +
            "+DI/-DI Crossovers: When the +DI line crosses above the -DI line a buy signal is initiated (indicating that positive price direction is greater than negative price direction).\r\n" +
            "Conversely, when the -DI line crosses above the +DI line a sell signal is initiated (indicating that negative price direction is greater than positive price direction). \r\n" +
            "When using the DMI crossover method to generate trading signals, Wilder stresses the use of an additional \"extreme point rule\". The extreme price rule states that when the +DI/-DI crossover occurs, the extreme point will become the high or low of that bar. Before entering a trade based on the direction of the +DI/-DI crossover, the price must first break above the high (for a buy) or break below the low (for a sell) and remain above/below those respective levels for several bars before intiating a new trade or exiting a existing trade. The \"extreme point rule\" is useful in reducing the number of whipsaws and false breakouts a trader may encounter if trading based on +DI/-DI crossovers alone.\r\n\r\n" +
            "Directional Movement System: Wilder typically suggests to use the DX as a filter along with other indicators (such as the ADX or ADX(R)) to create a more concrete trading methodology. Wilder suggests using the DMI as part of a system that includes the ADX indicator. (See the Directional Movement System indicator for additional details)\r\n\r\n" +
            "Implementation\r\n\r\n" +
            "Users can define the Periods to allow for full customization of the DX indicator. A horizontal reference line is displayed at the +20 level.\r\n\r\n"
    )]

    [LevelLine(20, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class DirectionalMovementIndexIndicator : Indicator
    {
        #region Public properties

        // Smoothing length given to the Wilders averages of the directional movement and of the
        // true range.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("+DI", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries PlusDI { get; set; }

        [Output("-DI", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries MinusDI { get; set; }

        // Unplotted series of the raw upward movement, which the Wilders smoothing reads over
        // earlier bars.
        public IIndicatorDataSeries PlusDM { get; set; }
        // Unplotted series of the raw downward movement, which the Wilders smoothing reads over
        // earlier bars.
        public IIndicatorDataSeries MinusDM { get; set; }
        // Unplotted true range series that is used as the denominator for both lines.
        public IIndicatorDataSeries Tr { get; set; }

        #endregion

        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        // Index + 1 is the previous bar. Each raw series has to be written before the Wilders call
        // that reads it in the same step.
        protected override void OnCalculate(int index)
        {
            var h = _h[index];
            var l = _l[index];
            var c = _c[index];
            var c1 = _c[index + 1];
            var h1 = _h[index + 1];
            var l1 = _l[index + 1];

            // True range widens the bar's range to include the previous close. Example: h = 12, l
            // = 10, previous close 9 gives 12 - 9 = 3.
            var hc1 = (c1 > h) ? c1 : h;
            var lc1 = (c1 < l) ? c1 : l;
            Tr[index] = hc1 - lc1;

            // Upward movement counts when the high rises and the low does not fall, or on an
            // outside bar when the rise in the high is larger than the drop in the low. Otherwise
            // it is 0, so an outside bar where both changes are equal adds nothing to either side.
            PlusDM[index] = If(h > h1 && l >= l1, h - h1,
                If(h > h1 && l < l1 && h - h1 > l1 - l, h - h1, 0));
            // When the smoothed true range is 0, which happens when prices are flat over the
            // period, the division gives NaN or infinity.
            PlusDI[index] = 100.0 * Indicators.Wilders(index, (IDataSeries)PlusDM, Period) / Indicators.Wilders(index, (IDataSeries)Tr, Period);

            // This mirrors the upward case: the low falls and the high does not rise, or on an
            // outside bar the drop in the low is larger than the rise in the high.
            MinusDM[index] = If(l < l1 && h <= h1, l1 - l,
                If(h > h1 && l < l1 && h - h1 < l1 - l, l1 - l, 0));
            MinusDI[index] = 100.0 * Indicators.Wilders(index, (IDataSeries)MinusDM, Period) / Indicators.Wilders(index, (IDataSeries)Tr, Period);
        }
    }
}
