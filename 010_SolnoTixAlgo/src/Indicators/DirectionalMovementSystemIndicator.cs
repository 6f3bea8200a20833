/*
 * Wraps a DirectionalMovementIndexIndicator child that supplies the +DI and -DI lines, and turns
 * them into a smoothed trend-strength line on each bar. OnInitialize creates the child and hands
 * it this indicator's Period. OnCalculate then reads the child's two lines for the bar and stores
 * their normalised gap in Tmp. It passes Tmp through Indicators.Wilders over SmoothingPeriod bars,
 * scales the result by 100 into ADX, and publishes either ADX or the CalculateADXR value into
 * FinalADX, according to Mode. The +DI and -DI outputs are not stored here; they are read straight
 * from the child.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Directional Movement System",
        "{DB071987-94B4-4C0B-82A7-3B1075333C51}",
        Format = "Directional Movement System (%Period%,%SmoothingPeriod%,%Mode%)" + "\r\n" + "+DI = %PlusDI%, -DI = %MinusDI%, ADX = %FinalADX%",
        IsOverlay = false, Description =
            "\r\n" +
            "Directional Movement System\r\n" +
            "\r\n" +
            "Overview\r\n" +
            "\r\n" +
            "The Directional Movement System is a complex indicator developed by J. Welles Wilder and described in his book \"New" +
            " Concepts In Technical Trading Systems\", written in 1978. The Directional Movement System consists of the ADX (or ADX" +
            "(R)) and the Directional Movement Index indicators.\r\n" +
            "\r\n" +
            "Interpretation\r\n" +
            "\r\n" +
            "Through the use of the ADX (or ADX(R)) and Directional Movement Index indicators, a concrete trading methodology can " +
            "be constructed. For example, one variation of the rules for trading using the Directional Movement System as defined " +
            "by Dr. Alexander Elder in \"Trading For A Living\" is as follows:\r\n" +
            "\r\n" +
            "Buy Entry: ADX (or ADXR) rises while +DI and ADX (or ADXR) are above -DI; or ADX (or ADXR) turns upwards from below +DI" +
            " and -DI\r\nBuy Exit: +DI crosses below -DI; or ADX turns downwards from above +DI and -DI\r\n" +
            "\r\n" +
            "Sell Entry: ADX (or ADXR) rises while - DI and ADX (or ADXR) are above +DI; or ADX (or ADXR) turns upwards from below" +
            " +DI and -DI\r\nSell Exit: -DI crosses below +DI; or ADX (or ADXR) turns downwards from above +DI and -DI \r\n" +
            "\r\n" +
            "No trades are entered while ADX (or ADXR) is below both +DI and -DI; this indicates what's commonly referred to as a" +
            " \"lifeless\" market. The longer that ADX (or ADXR) remains below the +DI and -DI the stronger the next emerging trend" +
            " will likely be. Dr. Elder also recommends waiting to enter new trades until after the ADX (or ADXR) rises a minimum" +
            " of 4 steps from its low (i.e.: if the ADX low was 16 it must rise to at least 20) indicating that that it has clearly" +
            " turned upwards from its bottom.\r\n" +
            "\r\n" +
            "Implementation\r\n" +
            "\r\n" +
            "Users can define the DX Periods, ADX/ADXR Smoothing Periods, and ADX/ADXR Display Type to allow for full customization" +
            " of the Directional Movement System indicator. A horizontal reference line is displayed at the +20 level.\r\n" +
            "\r\n")]
    [LevelLine(20, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class DirectionalMovementSystemIndicator : Indicator
    {
        // Used only as the child indicator's Period. OnCalculate never reads it directly.
        [Parameter("DX Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        // Window length handed to Indicators.Wilders when it smooths Tmp. CalculateADXR also uses
        // it as an index offset.
        [Parameter("ADX/ADXR Smoothing Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int SmoothingPeriod { get; set; }

        // Chooses what FinalADX carries. ADX writes the smoothed line itself, and any other value
        // routes the bar through CalculateADXR.
        [Parameter("Display ADX or ADXR?", ParameterType.Enumeration,
            DefaultValue = DirectionalMovementSystemIndicatorMode.ADX)]
        public DirectionalMovementSystemIndicatorMode Mode { get; set; }

        [Output("ADX", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries FinalADX { get; set; }
        // Both DI outputs are get-only and dereference _indicator, so reading them before
        // OnInitialize assigns it throws a NullReferenceException.
        [Output("+DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries PlusDI { get { return _indicator.PlusDI; } }
        [Output("-DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries MinusDI { get { return _indicator.MinusDI; } }

        // Tmp and ADX have no Output attribute. Tmp holds the per-bar ratio fed to
        // Indicators.Wilders. ADX keeps the scaled result as a series so that CalculateADXR can
        // read values at other indexes.
        public IIndicatorDataSeries Tmp { get; set; }
        public IIndicatorDataSeries ADX { get; set; }

        private DirectionalMovementIndexIndicator _indicator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The delegate configures the child as it is created. Period is the only parameter
            // forwarded from this indicator.
            _indicator = CreateIndicator<DirectionalMovementIndexIndicator>(delegate(DirectionalMovementIndexIndicator i)
            {
                i.Period = Period;
            });
        }

        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            // With +DI 30 and -DI 10 this gives 20 / 40 = 0.5. If both lines are 0, the double
            // division would give NaN, so the ratio is taken as 0 for that bar.
            Tmp[index] = PlusDI[index] + MinusDI[index] == 0 ? 0 : System.Math.Abs(PlusDI[index] - MinusDI[index]) / (PlusDI[index] + MinusDI[index]);
            // Scaling by 100 moves the smoothed 0..1 ratio onto the same 0..100 range as the level
            // line at 20. For example, a smoothed ratio of 0.25 plots as 25.
            ADX[index] = 100 * Indicators.Wilders(index, Tmp, SmoothingPeriod);
            // ADX[index] is written on the line above before this choice, so CalculateADXR can
            // read it in ADXR mode.
            FinalADX[index] = Mode == DirectionalMovementSystemIndicatorMode.ADX ? ADX[index] : CalculateADXR(index);
        }

        private double CalculateADXR(int index)
        {
            return (ADX[index] + ADX[index - 1 + SmoothingPeriod]) / 2;
        }
    }
}
