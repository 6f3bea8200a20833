/*
 * Holds the series shared by pivot calculators: raw high, low and close series built in
 * OnInitialize, intermediate look-back and trigger series, and the H, L, C and PivotPoint results.
 * Subclasses fill these results, and indicators read them through IPivotPointsCalculator.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    internal class PivotPointsCalculatorBase : Indicator, IPivotPointsCalculator
    {
        protected IDataSeries _h;
        protected IDataSeries _l;
        protected IDataSeries _c;

        [Output("Pivot Point", Style = LineStyle.Solid, Thickness = 3, Color = OutputColor.Black)]
        public IIndicatorDataSeries PivotPoint { get; set; }

        public IIndicatorDataSeries CalculationTimeSource { get; set; }
        public IIndicatorDataSeries HSource { get; set; }

        public ITriggerDataSeries CalculationTime { get; set; }

        public IIndicatorDataSeries CalculateLookBackPeriods { get; set; }
        public IIndicatorDataSeries LookBackPeriods { get; set; }

        public IIndicatorDataSeries H { get; set; }
        public IIndicatorDataSeries L { get; set; }
        public IIndicatorDataSeries C { get; set; }
        /// <summary>
        /// This is the threshold that the 24-hour calculator's Cross calls compare its flag and
        /// look-back series against.
        /// </summary>
        public IIndicatorDataSeries Series05 { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Subclasses call this first so the threshold exists at this index before they read
            // it.
            Series05[index] = 0.5;
        }
    }
}
