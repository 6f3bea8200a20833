/*
 * Extends the pivot calculator base with the classic floor-pivot lines. Each OnCalculate call lets
 * the base class run for the bar, then derives three resistance and three support levels from the
 * pivot series and the _H and _L values that base class supplies. It can also fill the dashed
 * midpoints between neighbouring levels. The pivot line itself is not stored here but read through
 * Calculator, and ShowMidLevels decides whether the midpoints hold numbers or NaN.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
   public abstract class PivotPointsBaseIndicator : PivotPointsBaseCalculator
   {
      #region Parameter(s)

      /// <summary>
      /// Whether to add or suppress mid-level
      /// </summary>
      [Parameter("Show Mid-Levels?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
      public YesNo ShowMidLevels { get; set; }

      #endregion

      [Output("(R3)", Color = OutputColor.RosyBrown, Thickness = 2, Style = LineStyle.Solid)]
      public IIndicatorDataSeries Resistance3 { get; set; }

      [Output("(R3 ML)", Color = OutputColor.RosyBrown, Thickness = 1, Style = LineStyle.Dash)]
      public IIndicatorDataSeries ResistanceMidLevel3 { get; set; }

      [Output("(R2)", Color = OutputColor.Red, Thickness = 2, Style = LineStyle.Solid)]
      public IIndicatorDataSeries Resistance2 { get; set; }

      [Output("(R2 ML)", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
      public IIndicatorDataSeries ResistanceMidLevel2 { get; set; }

      [Output("(R1)", Color = OutputColor.DarkRed, Thickness = 2, Style = LineStyle.Solid)]
      public IIndicatorDataSeries Resistance1 { get; set; }

      [Output("(R1 ML)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Dash)]
      public IIndicatorDataSeries ResistanceMidLevel1 { get; set; }

      /// <summary>
      /// Returns the calculator's own series, so this output and the calculator share one pivot
      /// line.
      /// </summary>
      [Output("(Pivot Point)", Color = OutputColor.Black, Thickness = 3, Style = LineStyle.Solid)]
      public IIndicatorDataSeries PivotPoint
      {
         get { return Calculator.PivotPoint; }
      }

      [Output("(S1 ML)", Color = OutputColor.Green, Thickness = 1, Style = LineStyle.Dash)]
      public IIndicatorDataSeries SupportMidLevel1 { get; set; }

      [Output("(S1)", Color = OutputColor.Green, Thickness = 2, Style = LineStyle.Solid)]
      public IIndicatorDataSeries Support1 { get; set; }

      [Output("(S2 ML)", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dash)]
      public IIndicatorDataSeries SupportMidLevel2 { get; set; }

      [Output("(S2)", Color = OutputColor.Blue, Thickness = 2, Style = LineStyle.Solid)]
      public IIndicatorDataSeries Support2 { get; set; }

      [Output("(S3 ML)", Color = OutputColor.Orange, Thickness = 1, Style = LineStyle.Dash)]
      public IIndicatorDataSeries SupportMidLevel3 { get; set; }

      [Output("(S3)", Color = OutputColor.Orange, Thickness = 2, Style = LineStyle.Solid)]
      public IIndicatorDataSeries Support3 { get; set; }

      /// <summary>
      /// Calculate method for each tick/bar
      /// </summary>
      /// <param name="index"></param>
      protected override void OnCalculate(Int32 index)
      {
         // Runs first so the base class's work for this bar comes before the formulas below read
         // PivotPoint[index], _H and _L.
         base.OnCalculate(index);

         //pivot point based calcs
         Resistance1[index] = (2 * PivotPoint[index]) - _L;
         // With pivot 100, _H 110 and _L 90, R1 = 2*100 - 90 = 110, R2 = 100 + 20 = 120 and R3 =
         // 200 + (110 - 180) = 130, so the levels step up by the 20-point range.
         Resistance2[index] = PivotPoint[index] + (_H - _L);
         Resistance3[index] = (2 * PivotPoint[index]) + (_H - (2 * _L));

         // Mirrors the resistance formulas below the pivot: the same inputs give S1 = 90, S2 = 80
         // and S3 = 200 - (220 - 90) = 70.
         Support1[index] = (2*PivotPoint[index]) - _H;
         Support2[index] = PivotPoint[index] - (_H - _L);
         Support3[index] = (2*PivotPoint[index]) - ((2*_H) - _L);

         //resistance level mid-level calcs
         ResistanceMidLevel1[index] = If(ShowMidLevels == YesNo.Yes, (PivotPoint[index] + Resistance1[index])/2, double.NaN);
         // Each midpoint reads levels already written in this call, so the resistance and support
         // assignments must stay above it. With the figures above, R1 ML = 105, R2 ML = 115 and R3
         // ML = 125. The average is computed even when ShowMidLevels is No, because If receives it
         // as an argument.
         ResistanceMidLevel2[index] = If(ShowMidLevels == YesNo.Yes, (Resistance1[index] + Resistance2[index])/2, double.NaN);
         ResistanceMidLevel3[index] = If(ShowMidLevels == YesNo.Yes, (Resistance2[index] + Resistance3[index])/2, double.NaN);

         //support level mid-level calcs
         SupportMidLevel1[index] = If(ShowMidLevels == YesNo.Yes, (PivotPoint[index] + Support1[index])/2, double.NaN);
         SupportMidLevel2[index] = If(ShowMidLevels == YesNo.Yes, (Support1[index] + Support2[index])/2, double.NaN);
         SupportMidLevel3[index] = If(ShowMidLevels == YesNo.Yes, (Support2[index] + Support3[index])/2, double.NaN);
      }
   }
}
