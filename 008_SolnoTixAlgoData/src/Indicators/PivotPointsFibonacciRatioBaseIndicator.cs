/*
 * Draws Fibonacci-ratio pivot lines. After the base class runs for the bar, three resistance and
 * three support levels are placed at 0.382, 0.618 and 1.000 times the _H - _L range above and
 * below the pivot read from Calculator. There are no mid-level outputs.
 */
using System;
using System.Xml.Serialization;
using SolnoTix.Algo.Attributes;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
   public abstract class PivotPointsFibonacciRatioBaseIndicator : PivotPointsBaseCalculator
   {
      [Output("(R3)", Color = Enums.OutputColor.RosyBrown, Thickness = 2, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries Resistance3 { get; set; }

      [Output("(R2)", Color = Enums.OutputColor.Red, Thickness = 2, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries Resistance2 { get; set; }

      [Output("(R1)", Color = Enums.OutputColor.DarkRed, Thickness = 2, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries Resistance1 { get; set; }

      [Output("(Pivot Point)", Color = Enums.OutputColor.Black, Thickness = 3, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries PivotPoint
      {
         get { return Calculator.PivotPoint; }
      }

      [Output("(S1)", Color = Enums.OutputColor.Green, Thickness = 2, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries Support1 { get; set; }
      
      [Output("(S2)", Color = Enums.OutputColor.Blue, Thickness = 2, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries Support2 { get; set; }
      
      [Output("(S3)", Color = Enums.OutputColor.Orange, Thickness = 2, Style = Enums.LineStyle.Solid)]
      public IIndicatorDataSeries Support3 { get; set; }

      /// <summary>
      /// Calculate method for each tick/bar
      /// </summary>
      /// <param name="index"></param>
      protected override void OnCalculate(Int32 index)
      {
         // Must run before the levels below, which read PivotPoint[index], _H and _L.
         base.OnCalculate(index);

         //pivot point based calcs
         Resistance1[index] = PivotPoint[index] + ((_H - _L) * .382);
         // With pivot 100, _H 110 and _L 90 the range is 20, giving R1 = 107.64, R2 = 112.36 and
         // R3 = 120.
         Resistance2[index] = PivotPoint[index] + ((_H - _L) * .618);
         Resistance3[index] = PivotPoint[index] + ((_H - _L) * 1.000);

         // Supports subtract the same offsets, so each pair is symmetric about the pivot: S1 =
         // 92.36, S2 = 87.64 and S3 = 80 for the figures above.
         Support1[index] = PivotPoint[index] - ((_H - _L) * .382);
         Support2[index] = PivotPoint[index] - ((_H - _L) * .618);
         Support3[index] = PivotPoint[index] - ((_H - _L) * 1.000);
      }
   }
}
