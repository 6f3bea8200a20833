/*
 * Finds the high, low and close of the cycle that ends at the daily calculation time and turns
 * them into a pivot point. A bar is in the calculation window when its hour equals CalculationHour
 * and its minute is at least CalculationMinute. The crossing of that flag above the constant 0.5
 * marks where a cycle starts. The bar count since then sets how far HHV and LLV look back.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    internal class PivotPoints24HourCycleCalculator : PivotPointsCalculatorBase
    {
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 17)]
        public int CalculationHour { get; set; }

        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        public IIndicatorDataSeries Tmp2 { get; set; }
        public IIndicatorDataSeries Tmp4 { get; set; }
        public IIndicatorDataSeries Tmp3 { get; set; }
        public IIndicatorDataSeries Tmp41 { get; set; }
        public IIndicatorDataSeries Tmp5 { get; set; }

        protected override void OnCalculate(int index)
        {
            // The base call writes 0.5 into Series05 at this index, which the Cross calls below
            // compare against.
            base.OnCalculate(index);

            var date = All.GetDate(index);
            CalculationTimeSource[index] = LogicalExtension.AND(LogicalExtension.Equal(CalculationHour, date.Hour), LogicalExtension.GreaterOrEqual(date.Minute, CalculationMinute));
            CalculationTime[index] = All.Cross(CalculationTimeSource, Series05, index);
            CalculateLookBackPeriods[index] = ((IAnalysisToolsUtility)All).BarsSince(CalculationTime, index);

            Tmp2[index] = CalculateLookBackPeriods[index + 1] + 1;
            LookBackPeriods[index] = All.ValueWhen(Tmp2, index, 1, i => All.Cross(Series05, CalculateLookBackPeriods, i));

            // Before any cycle start has been found, the look-back is NaN and falls back to zero
            // periods.
            var periods = double.IsNaN(LookBackPeriods[index]) ? 0 : (int)LookBackPeriods[index];
            HSource[index] = All.HHV(_h, index, periods);

            Tmp3[index] = HSource[index + 1];
            H[index] = All.ValueWhen(Tmp3, index, 1, i => CalculationTime[i]);

            Tmp4[index] = All.LLV(_l, index, periods);
            Tmp41[index] = Tmp4[index + 1];
            L[index] = All.ValueWhen(Tmp41, index, 1, i => CalculationTime[i]);

            Tmp5[index] = _c[index + 1];
            C[index] = All.ValueWhen(Tmp5, index, 1, i => CalculationTime[i]);

            // A high of 110, a low of 90 and a close of 100 give (110 + 90 + 100) / 3 = 100.
            PivotPoint[index] = (H[index] + L[index] + C[index]) / 3;
        }
    }
}
