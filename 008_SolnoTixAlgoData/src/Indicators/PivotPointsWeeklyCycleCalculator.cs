/*
 * Builds a weekly pivot on the same pattern as the monthly calculator, but the cycle starts at a
 * configured weekday and time of day rather than at a month change. CalculationTime marks where
 * that condition crosses Series05, and the bar count since then gives the look-back. The highest
 * high, lowest low and close captured at each trigger are averaged into PivotPoint.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
   class PivotPointsWeeklyCycleCalculator : PivotPointsCalculatorBase
   {
      #region Parameter(s)
      
      /// <summary>
      /// CalculationHour, CalculationMinute and CalculationDay together set the cycle start; with
      /// the defaults every Sunday bar from 00:00 qualifies.
      /// </summary>
      [Parameter("Calculation Hour", Enums.ParameterType.Integer, DefaultValue = 0)]
      public Int32 CalculationHour { get; set; }

      [Parameter("Calculation Minute", Enums.ParameterType.Integer, DefaultValue = 0)]
      public Int32 CalculationMinute { get; set; }

      [Parameter("Calculation Day", Enums.ParameterType.Enumeration, DefaultValue = DayOfWeek.Sunday)]
      public DayOfWeek CalculationDay { get; set; } 
      #endregion

      #region Properties

      public IIndicatorDataSeries Tmp2 { get; set; }
      public IIndicatorDataSeries Tmp3 { get; set; }
      public IIndicatorDataSeries Tmp4 { get; set; }
      public IIndicatorDataSeries Tmp41 { get; set; }
      public IIndicatorDataSeries Tmp5 { get; set; } 
      #endregion


      protected override void OnCalculate(Int32 index)
      {
         // Sets Series05 before the trigger source is built. The source is 1 only when the bar's
         // weekday equals CalculationDay and its time in minutes (9:30 gives 570, for example) is
         // at or past CalculationHour * 60 + CalculationMinute.
         base.OnCalculate(index);

         //calculate date/time variables
         DateTime date = All.GetDate(index);

         //set up variables for entry & exit triggers
         CalculationTimeSource[index] = LogicalExtension.AND(CalculationDay == date.DayOfWeek,
                                             LogicalExtension.GreaterOrEqual(date.Hour * 60 + date.Minute,
                                                CalculationHour * 60 + CalculationMinute));

         CalculationTime[index] = All.Cross(CalculationTimeSource, Series05, index);
         CalculateLookBackPeriods[index] = All.BarsSince(CalculationTime, index);

         Tmp2[index] = CalculateLookBackPeriods[index + 1] + 1;
         LookBackPeriods[index] = All.ValueWhen(Tmp2, index, 1, i => All.Cross(Series05, CalculateLookBackPeriods, i));

         // Maps a NaN look-back to 0 before the Int32 cast.
         Int32 period = Double.IsNaN(LookBackPeriods[index]) ? 0 : (Int32)LookBackPeriods[index];

         Tmp3[index] = All.HHV(_h, index, period);
         // Takes the highest high from the index + 1 slot, so H keeps the value stored there when
         // CalculationTime fires.
         HSource[index] = Tmp3[index + 1];
         H[index] = All.ValueWhen(HSource, index, 1, i => CalculationTime[i]);

         Tmp4[index] = All.LLV(_l, index, period);
         Tmp41[index] = Tmp4[index + 1];
         L[index] = All.ValueWhen(Tmp41, index, 1, i => CalculationTime[i]);

         Tmp5[index] = _c[index + 1];
         C[index] = All.ValueWhen(Tmp5, index, 1, i => CalculationTime[i]);

         PivotPoint[index] = (H[index] + L[index] + C[index]) / 3;
      }
   }
}
