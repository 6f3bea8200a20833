/*
 * Builds a cross system on the Ehlers Fisher transform. OnInitialize copies PriceType and Period
 * into an EhlersFisherTransformIndicator, whose Fisher and SignalLine series are shown as outputs.
 * For each index, OnCalculate marks a long signal when Fisher crosses its signal line in one
 * direction and a short signal on the reverse cross, then passes both to SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Ehlers Fisher Transform Cross System", "{84B03C22-7851-44B6-8B9F-A59393C743C2}", Format = "Ehlers Fisher Transform Cross System\r\nFisher Transform (%PriceType%,%Period%) = %fisher%\r\nFisher Transform Signal = %SignalLine%", IsOverlay = false, Description = "\r\nOverview\r\n\r\nThis trading system uses Ehlers Fisher Transform to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = Fisher crosses above its Signal Line\r\n\r\nLong Exit = Fisher crosses below its Signal Line\r\n\r\nShort Entry = Fisher crosses below its Signal Line\r\n\r\nShort Exit = Fisher crosses above its Signal Line\r\n\r\n")]
    public class EhlersFisherTransformCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize; the Fisher and SignalLine getters read through it.
        /// </summary>
        private EhlersFisherTransformIndicator _indicator;

        [Parameter("Ehlers Fisher Transform Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// Copied into the indicator at initialization; accepted values run from 1 to 9999.
        /// </summary>
        [Parameter("Ehlers Fisher Transform Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("Fisher", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Fisher { get { return _indicator.Fisher; } }

        [Output("Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries SignalLine { get { return _indicator.SignalLine; } }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Both parameters are copied here, so the price source and period apply to the
            // indicator's series.
            _indicator = CreateIndicator<EhlersFisherTransformIndicator>(i =>
            {
                i.Period = Period;
                i.PriceType = PriceType;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets the direction: Fisher first is the long cross, and the swapped
            // order is the short cross.
            LongSignal[index] = All.Cross(Fisher, SignalLine, index);
            ShortSignal[index] = All.Cross(SignalLine, Fisher, index);

            // Called after both signals for index are set.
            SetBuySellTriggers(index);
        }
    }
}
