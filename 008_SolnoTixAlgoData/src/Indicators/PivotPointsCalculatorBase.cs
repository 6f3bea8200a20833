/*
 * Holds the shared inputs and working series for the weekly and monthly pivot calculators.
 * OnInitialize creates the high, low and close series, and each OnCalculate call fills the
 * constant Series05 that derived classes use as the 0.5 threshold in their All.Cross calls.
 * Derived classes call base.OnCalculate first so Series05[index] is set before they read it.
 */
using System;
using System.Xml.Serialization;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
   class PivotPointsCalculatorBase : Indicator, IPivotPointsCalculator
   {
      #region Protected Field(s)
      
      /// <summary>
      /// Price series created in OnInitialize; derived calculators read them through All.HHV,
      /// All.LLV and at index + 1.
      /// </summary>
      protected IDataSeries _h;
      protected IDataSeries _l;
      protected IDataSeries _c;

      #endregion

      [Output("Pivot Point", Color = Enums.OutputColor.Black, Style = Enums.LineStyle.Solid, Thickness = 3)]
      public IIndicatorDataSeries PivotPoint { get; set; }

      /// <summary>
      /// Working series written by the derived calculators; H, L and C hold the captured range
      /// values and PivotPoint holds their average.
      /// </summary>
      public IIndicatorDataSeries CalculationTimeSource { get; set; }
      public IIndicatorDataSeries HSource { get; set; }
      public ITriggerDataSeries CalculationTime { get; set; }
      public IIndicatorDataSeries CalculateLookBackPeriods { get; set; }
      public IIndicatorDataSeries LookBackPeriods { get; set; }
      public IIndicatorDataSeries H { get; set; }
      public IIndicatorDataSeries L { get; set; }
      public IIndicatorDataSeries C { get; set; }
      public IIndicatorDataSeries Series05 { get; set; }

      /// <summary>
      /// Set up indicator lines to be calculated for each bar/tick.
      /// </summary>
      protected override void OnInitialize()
      {
         _h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
         _l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
         _c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
      }

      /// <summary>
      /// Calculate method for each tick/bar
      /// </summary>
      /// <param name="index"></param>
      protected override void OnCalculate(Int32 index)
      {
         Series05[index] = 0.5;
      }
   }
}
