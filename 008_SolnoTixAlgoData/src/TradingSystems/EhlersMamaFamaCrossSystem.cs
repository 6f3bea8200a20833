/*
 * Produces long and short signals from crossings of two adaptive averages that both come from the
 * same MamaFamaIndicator type. OnInitialize builds two instances with identical price and limit
 * inputs that differ only in IsMama, and the MAMA and FAMA outputs expose their MamaFama series.
 * Each OnCalculate call compares those two series at one index and hands the resulting flags to
 * SetBuySellTriggers.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Ehlers MAMA / FAMA Cross System", "{C848A5D9-82A4-4FF0-9BE9-C449D41076D7}", Format = "Ehlers MAMA / FAMA Cross System\nMAMA (%Price%,%FastLimit%,%SlowLimit%) = %MAMA%\nFAMA (%Price%,%FastLimit%,%SlowLimit%) = %FAMA%", IsOverlay = true, Description = "Overview\n\nThis trading system uses Ehlers MESA Adaptive Moving Average (MAMA) and Ehlers Following Adaptive Moving Average (FAMA) to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = Ehlers MAMA crosses above Ehlers FAMA\n\nLong Exit = Ehlers MAMA crosses below Ehlers FAMA\n\nShort Entry = Ehlers MAMA crosses below Ehlers FAMA\n\nShort Exit = Ehlers MAMA crosses above Ehlers FAMA")]
    public class EhlersMamaFamaCrossSystem : ExtendedTradingSystem
    {
        private MamaFamaIndicator _mamaIndicator;
        private MamaFamaIndicator _famaIndicator;

        [Parameter("MAMA and FAMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        [Parameter("MAMA and FAMA Fast Limit", ParameterType.Double, DefaultValue = 0.5)]
        public double FastLimit { get; set; }

        [Parameter("MAMA and FAMA Slow Limit", ParameterType.Double, DefaultValue = 0.05)]
        public double SlowLimit { get; set; }

        [Output("MAMA", Color = OutputColor.Teal, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries MAMA { get { return _mamaIndicator.MamaFama; } }

        [Output("FAMA", Color = OutputColor.DarkRed, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries FAMA { get { return _famaIndicator.MamaFama; } }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _mamaIndicator = CreateIndicator<MamaFamaIndicator>(p =>
            {
                p.Price = Price;
                // FastLimit feeds the indicator's MaxLimit and SlowLimit feeds its MinLimit, and
                // the defaults of 0.5 and 0.05 keep the maximum above the minimum.
                p.MaxLimit = FastLimit;
                p.MinLimit = SlowLimit;
                p.IsMama = YesNo.Yes;
            });

            _famaIndicator = CreateIndicator<MamaFamaIndicator>(p =>
            {
                p.Price = Price;
                p.MaxLimit = FastLimit;
                p.MinLimit = SlowLimit;
                p.IsMama = YesNo.No;
            });
        }

        protected override void OnCalculate(int index)
        {
            // The same cross helper with its arguments swapped tests the opposite crossing, so the
            // long and short signals mirror each other.
            LongSignal[index] = All.Cross(MAMA, FAMA, index);
            ShortSignal[index] = All.Cross(FAMA, MAMA, index);
            SetBuySellTriggers(index);
        }
    }
}
