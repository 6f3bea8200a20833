/*
 * Signals crossings between two McGinley Dynamic lines. Both come from the same indicator type,
 * each with its own price and period settings. OnInitialize creates both instances. Each
 * OnCalculate compares the fast line against the slow one to set the crossing signals and trend
 * flags, then calls SetBuySellTriggers.
 */
using System.ComponentModel;
using SolnoTix;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System.Runtime.CompilerServices;
using Color = SolnoTix.Algo.Attributes.Color;
using Bar = SolnoTix.IBar;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("McGinley Dynamic Cross System", "{8D742F76-CFCB-43BF-BC2F-3FE80D833A15}",
        Format = "McGinley Dynamic Cross System\r\nFast Dynamic (%FastPrice%,%FastPeriods%) = %FastMcGDynamic%\r\nSlow Dynamic (%SlowPrice%,%SlowPeriods%) = %SlowMcGDynamic%",
        IsOverlay = true,
        Description = "\r\nOverview\r\n\r\nThis trading system uses fast and slow McGinley Dynamic indicators to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = Fast McGinley Dynamic crosses above Slow McGinley Dynamic\r\n\r\nLong Exit = Fast McGinley Dynamic crosses below Slow McGinley Dynamic\r\n\r\nShort Entry = Fast McGinley Dynamic crosses below Slow McGinley Dynamic\r\n\r\nShort Exit = Fast McGinley Dynamic crosses above Slow McGinley Dynamic\r\n\r\n")]
	public class McGinleyDynamicCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Both instances share one type, so which line is fast or slow is set only by the
		/// parameters each one receives.
		/// </summary>
		private SolnoTix.Algo.Indicators.McGinleyDynamicIndicator _fastIndicator;
		private SolnoTix.Algo.Indicators.McGinleyDynamicIndicator _slowIndicator;

		[Parameter("Fast McGinley Dynamic Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType FastPrice { get; set; }

        /// <summary>
        /// The default of 8 compares with 21 for the slow line. Neither periods parameter has a
        /// minimum or maximum set.
        /// </summary>
        [Parameter("Fast McGinley Dynamic Periods", ParameterType.Integer, DefaultValue = 8)]
		public int FastPeriods { get; set; }

        [Parameter("Slow McGinley Dynamic Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType SlowPrice { get; set; }

        [Parameter("Slow McGinley Dynamic Periods", ParameterType.Integer, DefaultValue = 21)]
		public int SlowPeriods { get; set; }

        [Output("Fast McG. Dynamic", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries FastMcGDynamic
        {
            get { return _fastIndicator.McGDynamic; }
        }

        [Output("Slow McG. Dynamic", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries SlowMcGDynamic
        {
            get { return _slowIndicator.McGDynamic; }
        }

        [Trend(Algo.Enums.Symbol.ArrowUp, Algo.Enums.OutputColor.DarkBlue)]
		[Trigger("McG. Dynamic Long Trend")]
		public ITriggerDataSeries McGDynamicLongTrend { get; set; }
 
        [Trend(Algo.Enums.Symbol.ArrowDown, Algo.Enums.OutputColor.DarkRed)]
		[Trigger("McG. Dynamic Short Trend")]
		public  ITriggerDataSeries McGDynamicShortTrend { get; set; }


		protected override void OnInitialize()
		{
			base.OnInitialize();

			_fastIndicator = CreateIndicator<SolnoTix.Algo.Indicators.McGinleyDynamicIndicator>(i =>
				{
					i.Periods = FastPeriods;
					i.Price = FastPrice;
				});

			// Configured separately from the fast instance, so the two lines can differ in both
			// price source and length.
			_slowIndicator = CreateIndicator<SolnoTix.Algo.Indicators.McGinleyDynamicIndicator>(i =>
				{
					i.Periods = SlowPeriods;
					i.Price = SlowPrice;
				});
		}

		protected override void OnCalculate(int index)
		{
			// The fast line crossing above the slow line gives LongSignal, and the swapped
			// arguments on the next line give ShortSignal. Example: fast at 99.8 under slow at 100
			// on the prior bar, then fast at 100.3 over slow at 100.1 now, marks a long.
			LongSignal[index] = All.Cross(FastMcGDynamic, SlowMcGDynamic, index);	
			ShortSignal[index] = All.Cross(SlowMcGDynamic, FastMcGDynamic, index);

			// True on every bar the fast line stays strictly above the slow one, not only on the
			// crossing bar. Equal values leave both flags false.
			McGDynamicLongTrend[index] = FastMcGDynamic[index] > SlowMcGDynamic[index];
			McGDynamicShortTrend[index] = FastMcGDynamic[index] < SlowMcGDynamic[index];

			SetBuySellTriggers(index);
		}
	}
}
