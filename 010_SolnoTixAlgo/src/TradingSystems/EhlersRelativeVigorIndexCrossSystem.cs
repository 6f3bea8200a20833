using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    /// <summary>
    /// This trading system uses Ehlers Relative Vigor Index (RVI) to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = RVI crosses above its Signal Line
    /// 
    /// Long Exit = RVI crosses below its Signal Line
    /// 
    /// Short Entry = RVI crosses below its Signal Line
    /// 
    /// Short Exit = RVI crosses above its Signal Line
    /// </summary>
    [TradingSystem("Ehlers Relative Vigor Index Cross System", "{2F9C4E9C-2529-475C-8B79-E914D3A3BD04}",
        Format = "Ehlers Relative Vigor Index Cross System\r\nRVI (%periods%) = %rvi%, RVI Signal = %rvisig%",
        IsOverlay = false,
        Description = "Overview\r\n\r\n" +
            "This trading system uses Ehlers Relative Vigor Index (RVI) to generate signals for potential trading opportunities.\r\n\r\n" +
            "The signals are generated using the following logic:\r\n\r\n" +
            "Long Entry = RVI crosses above its Signal Line\r\n\r\n" +
            "Long Exit = RVI crosses below its Signal Line\r\n\r\n" +
            "Short Entry = RVI crosses below its Signal Line\r\n\r\n" +
            "Short Exit = RVI crosses above its Signal Line")]
    public class EhlersRelativeVigorIndexCrossSystem : ExtendedTradingSystem
    {
        #region Series

        /// <summary>
        /// Raw price series feeding the vigor smoothing below.
        /// </summary>
        private IDataSeries C; // Close series

        private IDataSeries O; // Open series
        private IDataSeries H; // High series

        private IDataSeries L; // Low series

        #endregion

        #region Parameters

        [Parameter("Ehlers RVI Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        #endregion

        #region Outputs

        [Output("RVI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries RVI { get; set; }

        [Output("RVI Signal", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries RVIsig { get; set; }
        public IIndicatorDataSeries value1 { get; set; }
        public IIndicatorDataSeries value2 { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            C = CreateSeries(DataSeriesType.Close);
            O = CreateSeries(DataSeriesType.Open);
            H = CreateSeries(DataSeriesType.High);
            L = CreateSeries(DataSeriesType.Low);
            // The base is initialized after the price series are created, unlike the other
            // systems, where it comes first.
            base.OnInitialize();
        }

        protected override void OnCalculate(int index)
        {
            // A 1-2-2-1 weighted average of close minus open over the current bar and the bars at
            // index+1..+3, divided by the weight total of 6. For example, differences 1, 2, 3, 4
            // give (1+4+6+4)/6 = 2.5.
            value1[index] = ((C[index] - O[index]) + 2 * ((C[index + 1] - O[index + 1]) +
            (C[index + 2] - O[index + 2])) + (C[index + 3] - O[index + 3])) / 6;

            // The same 1-2-2-1 weighting applied to the high-low range.
            value2[index] = ((H[index] - L[index]) + 2 * ((H[index + 1] - L[index + 1]) +
            (H[index + 2] - L[index + 2])) + (H[index + 3] - L[index + 3])) / 6;

            // A zero range sum is replaced by 0.0001 to avoid division by zero, for example on
            // flat bars.
            var Denom = If(All.Sum(value2, index, Periods, true).Equal(0d),
            0.0001, All.Sum(value2, index, Periods, true));

            RVI[index] = All.Sum(value1, index, Periods, true) / Denom;

            // The signal line applies the same 1-2-2-1 weighting to RVI itself, so it lags the RVI
            // line.
            RVIsig[index] = (RVI[index] + 2 * RVI[index + 1]
            + 2 * RVI[index + 2] + RVI[index + 3]) / 6;

            // Signal Parameters

            LongSignal[index] = All.Cross(RVI, RVIsig, index);

            ShortSignal[index] = All.Cross(RVIsig, RVI, index);

            SetBuySellTriggers(index);
        }

    }
}
