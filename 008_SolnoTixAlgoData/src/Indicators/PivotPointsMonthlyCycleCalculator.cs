/*
 * Builds a pivot from month boundaries. It flags the bars where the month changes, counts the bars
 * between flags as a look-back, takes that span's highest high, lowest low and a close, and
 * averages them into PivotPoint. Every series is written at index before later lines read it, so
 * the order of steps matters.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    class PivotPointsMonthlyCycleCalculator : PivotPointsCalculatorBase
   {
      public IIndicatorDataSeries Tmp2 { get; set; }
      public IIndicatorDataSeries Tmp3 { get; set; }
      public IIndicatorDataSeries Tmp4 { get; set; }
      public IIndicatorDataSeries Tmp41 { get; set; }
      public IIndicatorDataSeries Tmp5 { get; set; }

      protected override void OnCalculate(Int32 index)
      {
         base.OnCalculate(index);

         //set up variables for entry & exit triggers
         if (index < CalculationTimeSource.Count - 1)
         {
            // Set to 1 when the bar at index + 1 falls in a different month. The last bar has no
            // neighbour and gets 0, which also keeps GetDate in range.
            CalculationTimeSource[index] = LogicalExtension.NotEqual(All.GetDate(index).Month, All.GetDate(index + 1).Month);
         }
         else
         {
            CalculationTimeSource[index] = 0;
         }

         CalculationTime[index] = All.Cross(CalculationTimeSource, Series05, index);
         CalculateLookBackPeriods[index] = All.BarsSince(CalculationTime, index);

         Tmp2[index] = CalculateLookBackPeriods[index + 1] + 1;
         LookBackPeriods[index] = All.ValueWhen(Tmp2, index, 1, i => All.Cross(Series05, CalculateLookBackPeriods, i));

         // A NaN look-back becomes 0, so the Int32 cast only ever converts a number.
         Int32 period = Double.IsNaN(LookBackPeriods[index]) ? 0 : (Int32)LookBackPeriods[index];

         Tmp3[index] = All.HHV(_h, index, period);
         HSource[index] = Tmp3[index + 1];
         H[index] = All.ValueWhen(HSource, index, 1, i => CalculationTime[i]);

         Tmp4[index] = All.LLV(_l, index, period);
         Tmp41[index] = Tmp4[index + 1];
         L[index] = All.ValueWhen(Tmp41, index, 1, i => CalculationTime[i]);

         Tmp5[index] = _c[index + 1];
         C[index] = All.ValueWhen(Tmp5, index, 1, i => CalculationTime[i]);

         // For H 110, L 90 and C 103 the pivot is 101.
         PivotPoint[index] = (H[index] + L[index] + C[index])/3;
      }
   }
}
