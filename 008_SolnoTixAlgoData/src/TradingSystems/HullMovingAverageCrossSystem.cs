/*
 * Compares a fast and a slow Hull moving average, each with its own price, period and MA type, and
 * emits crossing signals plus two trend triggers. OnInitialize creates the two
 * HullMovingAverageIndicator instances from those parameters, and the FastHullMa and SlowHullMa
 * outputs read their HMA series. Each OnCalculate call sets LongSignal and ShortSignal from
 * crossings, sets the trend triggers from the current order of the two averages, and then calls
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
    [TradingSystem("Hull Moving Average Cross System", "{9ADA2E69-6FCF-4FA9-A931-E57BC1FCC3D0}", Format = "Hull Moving Average Cross System\nFast Hull MA (%FastPriceType%,%FastPeriod%,%FastMAType%) = %FastHullMa%\nSlow Hull MA (%SlowPriceType%,%SlowPeriod%,%SlowMAType%) = %SlowHullMa%", IsOverlay = true, Description = "\nOverview\n\nThis trading system uses fast and slow Hull Moving Averages to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = Fast Hull MA crosses above Slow Hull MA\n\nLong Exit = Fast Hull MA crosses below Slow Hull MA\n\nShort Entry = Fast Hull MA crosses below Slow Hull MA\n\nShort Exit = Fast Hull MA crosses above Slow Hull MA\n\n")]
    public class HullMovingAverageCrossSystem : ExtendedTradingSystem
    {
        //Indicator declaration
        private HullMovingAverageIndicator _fastIndicator;
        private HullMovingAverageIndicator _slowIndicator;

        //Input Parameters
        [Parameter("Fast Hull MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }
        /// <summary>
        /// Nothing forces FastPeriod below SlowPeriod. The defaults of 34 and 50 make the first
        /// average the quicker one, but equal or reversed settings are still accepted.
        /// </summary>
        [Parameter("Fast Hull MA Periods", DefaultValue = 34, MinValue = 1)]
        public int FastPeriod { get; set; }
        [Parameter("Fast Hull MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMAType { get; set; }

        [Parameter("Slow Hull MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }
        [Parameter("Slow Hull MA Periods", DefaultValue = 50, MinValue = 1)]
        public int SlowPeriod { get; set; }
        [Parameter("Slow Hull MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMAType { get; set; }

        //Output Parameters
        [Output("Fast Hull MA", Color = OutputColor.DarkBlue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries FastHullMa { get { return _fastIndicator.HMA; } }

        [Output("Slow Hull MA", Color = OutputColor.DarkRed, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries SlowHullMa { get { return _slowIndicator.HMA; } }

        //Trigger Output
        [Trigger("Hull Long Trend")]
        public ITriggerDataSeries HullMaLongTrend { get; set; }

        [Trigger("Hull Short Trend")]
        public ITriggerDataSeries HullMaShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _fastIndicator = CreateIndicator<HullMovingAverageIndicator>(i => { i.MAType = FastMAType; i.Period = FastPeriod; i.PriceType = FastPriceType; });
            _slowIndicator = CreateIndicator<HullMovingAverageIndicator>(i => { i.MAType = SlowMAType; i.Period = SlowPeriod; i.PriceType = SlowPriceType; });
        }

        protected override void OnCalculate(int index)
        {
            // Signals fire only on the bar where the order of the averages changes, and swapping
            // the arguments to All.Cross tests the opposite direction.
            LongSignal[index]  = All.Cross(FastHullMa, SlowHullMa, index);
            ShortSignal[index] = All.Cross(SlowHullMa, FastHullMa, index);

            // The comparisons are strict, so both trend triggers are false when the averages are
            // equal, for example fast 101.2 and slow 101.2.
            HullMaLongTrend[index] = FastHullMa[index] > SlowHullMa[index];
            HullMaShortTrend[index] = FastHullMa[index] < SlowHullMa[index];

            SetBuySellTriggers(index);
        }
    }
}
