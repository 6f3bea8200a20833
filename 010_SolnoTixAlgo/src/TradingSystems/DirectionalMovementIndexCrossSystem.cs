/*
 * Builds a trend-following system on the Directional Movement indicator. OnInitialize creates one
 * DirectionalMovementSystemIndicator from the Period and Mode inputs. The three output properties
 * read that indicator's series directly. OnCalculate turns the +DI/-DI relation at each bar into
 * long and short signals plus two trend flags.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Directional Movement Index Cross System", "{1E0A8D2F-A5CE-4CDE-B5D9-FB7ABA7BFCDB}",
		Format = "Directional Movement Index Cross System\r\n+DI (%Period%) = %PlusDI%, -DI (%Period%) = %MinusDI%\r\nADX (%Period%,%Mode%) = %ADX%", 
		IsOverlay=false, Description=@"
Overview

This trading system uses the Directional Movement Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = +DI crosses above -DI

Long Exit = +DI crosses below -DI

Short Entry = +DI crosses below -DI

Short Exit = +DI crosses above -DI

")]
	public class DirectionalMovementIndexCrossSystem : ExtendedTradingSystem
	{
		#region Indicator Variable

		/// <summary>
		/// Created once in OnInitialize and null until then, so reading PlusDI, MinusDI or ADX
		/// before initialization throws a NullReferenceException.
		/// </summary>
		private DirectionalMovementSystemIndicator _indicator;

		#endregion Indicator Variable

		#region Inputs

		[Parameter("DMI / ADX Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
		public int Period { get; set; }

		[Parameter("ADX Type", ParameterType.Enumeration, DefaultValue = DirectionalMovementSystemIndicatorMode.ADX)]
		public DirectionalMovementSystemIndicatorMode Mode { get; set; }

		#endregion Inputs

		#region Outputs
		[Output("+DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries PlusDI { get { return _indicator.PlusDI; } }
		
		[Output("-DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries MinusDI { get { return _indicator.MinusDI; } }
		
		[Output("ADX", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
		public IIndicatorDataSeries ADX { get { return _indicator.FinalADX; } }
		
		[Trend(Symbol.ArrowUp, OutputColor.Blue, ShowVerticalLines = true)]
		[Trigger("DMI Long Trend")]
		public ITriggerDataSeries DmiLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Red, ShowVerticalLines = true)]
		[Trigger("DMI Short Trend")]
		public ITriggerDataSeries DmiShortTrend { get; set; }

		#endregion Outputs

		protected override void OnInitialize()
		{
            base.OnInitialize();

			_indicator = CreateIndicator<DirectionalMovementSystemIndicator>(i =>
			{
				i.Mode = Mode;
				i.Period = Period;
				// One Period drives both the DI length and the smoothing length, so the default of
				// 14 gives a 14/14 setup.
				i.SmoothingPeriod = Period;
			});
		}

		protected override void OnCalculate(int index)
		{
			// Cross gets +DI first for the long signal; the short signal below passes the same two
			// series in reverse order to test the opposite direction.
			LongSignal[index] = All.Cross(PlusDI, MinusDI, index);

			ShortSignal[index] = All.Cross(MinusDI, PlusDI, index);

			// Both comparisons are strict, so on a bar where +DI equals -DI neither trend flag is
			// set.
			DmiLongTrend[index] = PlusDI[index] > MinusDI[index];

			DmiShortTrend[index] = PlusDI[index] < MinusDI[index];

			// Called last, after both signals for this index have been written.
			SetBuySellTriggers(index);
		}
	}
}
