/*
 * Exposes MAMA and FAMA as two chart lines by running two child MamaFamaIndicator instances that
 * differ only in their IsMama flag. OnInitialize creates both children and copies Price, FastLimit
 * and SlowLimit into each. OnCalculate only copies each child's MamaFama value at the current
 * index into the matching output. No arithmetic happens here, so the averages themselves come
 * entirely from MamaFamaIndicator.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Moving Average - Ehlers MESA Adaptive (MAMA and FAMA)", "{19a85e71-4c65-42c2-94f9-6c9685b8267b}",
    Format = "Ehlers MESA (%Price%,%FastLimit%,%SlowLimit%)\nMAMA = %MAMA%, FAMA = %FAMA%",
    IsOverlay = true,
    Description = @"
Ehlers MESA Adaptive Moving Average (MAMA and FAMA)

Overview

Excerpted from the article entitled Mesa Adaptive Moving Averages by John F. Ehlers in the Sept. 2001 edition of Technical Analysis of Stocks and Commodities magazine…

“The MESA Adaptive Moving Average (MAMA) adapts to price movement based on the rate of change of phase as measured by the Hilbert Transform Discriminator (Technical Analysis of Stocks and Commodities magazine, December 2000). This method features a fast attack average and a slow decay average so that composite average rapidly ratchets behind price changes and holds the average value until the next ratchet occurs.” 

For a more detailed description of the MESA Adaptive Moving Average, please refer to the aforementioned article.
    ")]
    public class EhlersMesaAdaptiveMovingAverageIndicator : Indicator
    {
        /// <summary>
        /// Child created with IsMama set to Yes, feeding the Mama output; the next field holds the
        /// child with No, feeding Fama.
        /// </summary>
        MamaFamaIndicator _mama;
        MamaFamaIndicator _fama;

        [Parameter("Price", DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Passed to both children as MaxLimit, while SlowLimit becomes MinLimit.
        /// </summary>
        [Parameter("Fast Limit", ParameterType.Double, DefaultValue = 0.5)]
        public double FastLimit { get; set; }

        [Parameter("Slow Limit", ParameterType.Double, DefaultValue = 0.05)]
        public double SlowLimit { get; set; }

        [Output("(MAMA)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
        public IIndicatorDataSeries Mama { get; set; }

        [Output("(FAMA)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries Fama { get; set; }

        protected override void OnInitialize()
        {
            // Parameter values are copied when each child is created, so the children hold
            // whatever values this indicator has when OnInitialize runs.
            _mama = this.CreateIndicator<MamaFamaIndicator>(e =>
            {
                e.IsMama = YesNo.Yes;
                e.MaxLimit = this.FastLimit;
                e.MinLimit = this.SlowLimit;
                e.Price = this.Price;
            });

            _fama = this.CreateIndicator<MamaFamaIndicator>(e =>
            {
                e.IsMama = YesNo.No;
                e.MaxLimit = this.FastLimit;
                e.MinLimit = this.SlowLimit;
                e.Price = this.Price;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Reads each child series at the same index. The children are created in OnInitialize
            // and are not null-checked here.
            this.Mama[index] = _mama.MamaFama[index];
            this.Fama[index] = _fama.MamaFama[index];
        }
    }
}
