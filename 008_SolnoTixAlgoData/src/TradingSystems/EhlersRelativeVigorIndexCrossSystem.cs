/*
 * Computes a vigor ratio from the open, close, high and low prices, smooths it into a signal line
 * and flags crossings between the two. OnInitialize creates the four price series. Each
 * OnCalculate call fills the intermediate value1 and value2 series, sums them over Periods, and
 * writes RVI, RVIsig and the long and short flags before calling SetBuySellTriggers.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Ehlers Relative Vigor Index Cross System", "{2F9C4E9C-2529-475C-8B79-E914D3A3BD04}", Format = "Ehlers Relative Vigor Index Cross System\nRVI (%periods%) = %rvi%, RVI Signal = %rvisig%", IsOverlay = false, Description = "Overview\n\nThis trading system uses Ehlers Relative Vigor Index (RVI) to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = RVI crosses above its Signal Line\n\nLong Exit = RVI crosses below its Signal Line\n\nShort Entry = RVI crosses below its Signal Line\n\nShort Exit = RVI crosses above its Signal Line")]
    public class EhlersRelativeVigorIndexCrossSystem : ExtendedTradingSystem
    {
        //Temporary Series
        private IDataSeries C, O, H, L;

        //Input Parameters
        [Parameter("Ehlers RVI Periods", DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        //Output Results
        [Output("RVI", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries RVI { get; set; }

        [Output("RVI Signal", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries RVIsig { get; set; }

        //Intermediate properties
        public IIndicatorDataSeries value1 { get; set; }
        public IIndicatorDataSeries value2 { get; set; }

        protected override void OnInitialize()
        {
            C = CreateSeries(DataSeriesType.Close);
            O = CreateSeries(DataSeriesType.Open);
            H = CreateSeries(DataSeriesType.High);
            L = CreateSeries(DataSeriesType.Low);

            base.OnInitialize();
        }

        protected override void OnCalculate(int index)
        {
            // Weights the close-minus-open span of four neighbouring bars 1, 2, 2, 1 and divides
            // by 6, the sum of the weights; for spans of 1, 2, 3 and 4 this gives (1 + 4 + 6 + 4)
            // / 6 = 2.5. value2 applies the same weights to high minus low.
            value1[index] = (C[index] - O[index] + 2 * (C[index + 1] - O[index + 1]) + 2 * (C[index + 2] - O[index + 2]) + (C[index + 3] - O[index + 3])) / 6;
            value2[index] = (H[index] - L[index] + 2 * (H[index + 1] - L[index + 1]) + 2 * (H[index + 2] - L[index + 2]) + (H[index + 3] - L[index + 3])) / 6;
            // A range sum of zero is replaced by 0.0001, so the division on the next line never
            // divides by zero.
            var sum2 = If(All.Sum(value2, index, Periods, true).Equal(0), 0.0001, All.Sum(value2, index, Periods, true));
            RVI[index] = All.Sum(value1, index, Periods, true) / sum2;
            // RVIsig applies the same 1, 2, 2, 1 weighting to RVI itself, which gives a smoother
            // line that lags RVI and can cross it.
            RVIsig[index] = (RVI[index] + 2 * RVI[index + 1] + 2 * RVI[index + 2] + RVI[index + 3]) / 6;

            LongSignal[index] = All.Cross(RVI, RVIsig, index);
            ShortSignal[index] = All.Cross(RVIsig, RVI, index);
            SetBuySellTriggers(index);
        }
    }
}
