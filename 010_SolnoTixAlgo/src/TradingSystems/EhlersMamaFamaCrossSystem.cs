using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;

namespace SolnoTix.Algo.TradingSystems
{
    /// <summary>
    /// This trading system uses Ehlers MESA Adaptive Moving Average (MAMA) and Ehlers Following Adaptive Moving
    /// Average (FAMA) to 
    /// generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = Ehlers MAMA crosses above Ehlers FAMA
    /// 
    /// Long Exit = Ehlers MAMA crosses below Ehlers FAMA
    /// 
    /// Short Entry = Ehlers MAMA crosses below Ehlers FAMA
    /// 
    /// Short Exit = Ehlers MAMA crosses above Ehlers FAMA
    /// </summary>
    [TradingSystem("Ehlers MAMA / FAMA Cross System", "{C848A5D9-82A4-4FF0-9BE9-C449D41076D7}",
        Format = "Ehlers MAMA / FAMA Cross System\r\nMAMA (%Price%,%FastLimit%,%SlowLimit%) = %MAMA%\r\nFAMA (%Price%,%FastLimit%,%SlowLimit%) = %FAMA%",
        IsOverlay = true,
        Description = "Overview\r\n\r\n" +
            "This trading system uses Ehlers MESA Adaptive Moving Average (MAMA) and Ehlers Following Adaptive Moving Average (FAMA) to generate signals for potential trading opportunities.\r\n\r\n" +
            "The signals are generated using the following logic:\r\n\r\n" +
            "Long Entry = Ehlers MAMA crosses above Ehlers FAMA\r\n\r\n" +
            "Long Exit = Ehlers MAMA crosses below Ehlers FAMA\r\n\r\n" +
            "Short Entry = Ehlers MAMA crosses below Ehlers FAMA\r\n\r\n" +
            "Short Exit = Ehlers MAMA crosses above Ehlers FAMA")]
    public class EhlersMamaFamaCrossSystem : ExtendedTradingSystem
    {
        #region Indicator

        /// <summary>
        /// MAMA and FAMA come from two instances of the same indicator, which differ only in
        /// IsMama.
        /// </summary>
        private MamaFamaIndicator _mamaIndicator;

        private MamaFamaIndicator _famaIndicator;

        #endregion

        #region Parameters

        [Parameter("MAMA and FAMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        [Parameter("MAMA and FAMA Fast Limit", ParameterType.Double, DefaultValue = 0.5)]
        public double FastLimit { get; set; }

        [Parameter("MAMA and FAMA Slow Limit", ParameterType.Double, DefaultValue = 0.05)]
        public double SlowLimit { get; set; }

        #endregion

        #region Outputs

        [Output("MAMA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries MAMA => _mamaIndicator.MamaFama;

        /// <summary>
        /// FAMA is the MamaFama output of the instance created with IsMama = No.
        /// </summary>
        [Output("FAMA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries FAMA => _famaIndicator.MamaFama;

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Fast and slow limits map to MaxLimit and MinLimit; no check keeps FastLimit above
            // SlowLimit.
            _mamaIndicator = CreateIndicator<MamaFamaIndicator>(p =>
            {
                p.Price = Price;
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
            // The two crossings are mutually exclusive on a bar, so at most one signal fires per
            // bar.
            LongSignal[index] = All.Cross(MAMA, FAMA, index);

            ShortSignal[index] = All.Cross(FAMA, MAMA, index);

            // Entry signals become buy and sell triggers through the shared base helper.
            SetBuySellTriggers(index);
        }
    }
}
