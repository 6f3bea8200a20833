/*
 * Computes ADX or ADXR on top of a child DirectionalMovementIndexIndicator. OnInitialize creates
 * the child with the same Period, and this class exposes the child's +DI and -DI series as its own
 * outputs. OnCalculate turns them into a normalized spread in Tmp and smooths it with Wilders over
 * SmoothingPeriod into ADX. It then copies either ADX or the ADXR average into FinalADX, according
 * to Mode.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System;
using System.Linq;

namespace SolnoTix.Algo.Data.Indicators
{
	/// <summary>
	/// Chooses what FinalADX shows: the smoothed ADX itself, or ADXR from CalculateADXR.
	/// </summary>
	public enum DirectionalMovementSystemIndicatorMode
	{
		ADX,
		ADXR
	}

	[Indicator("Directional Movement System", "{DB071987-94B4-4C0B-82A7-3B1075333C51}",
		Format = "Directional Movement System (%Period%,%SmoothingPeriod%,%Mode%)\n+DI = %PlusDI%, -DI = %MinusDI%, ADX = %FinalADX%",		
		IsOverlay = false, Description = "\nDirectional Movement System\n\nOverview\n\nThe Directional Movement System is a complex indicator developed by J. Welles Wilder and described in his book \"New Concepts In Technical Trading Systems\", written in 1978. The Directional Movement System consists of the ADX (or ADX(R)) and the Directional Movement Index indicators.\n\nInterpretation\n\nThrough the use of the ADX (or ADX(R)) and Directional Movement Index indicators, a concrete trading methodology can be constructed. For example, one variation of the rules for trading using the Directional Movement System as defined by Dr. Alexander Elder in \"Trading For A Living\" is as follows:\n\nBuy Entry: ADX (or ADXR) rises while +DI and ADX (or ADXR) are above -DI; or ADX (or ADXR) turns upwards from below +DI and -DI\nBuy Exit: +DI crosses below -DI; or ADX turns downwards from above +DI and -DI\n\nSell Entry: ADX (or ADXR) rises while - DI and ADX (or ADXR) are above +DI; or ADX (or ADXR) turns upwards from below +DI and -DI\nSell Exit: -DI crosses below +DI; or ADX (or ADXR) turns downwards from above +DI and -DI \n\nNo trades are entered while ADX (or ADXR) is below both +DI and -DI; this indicates what's commonly referred to as a \"lifeless\" market. The longer that ADX (or ADXR) remains below the +DI and -DI the stronger the next emerging trend will likely be. Dr. Elder also recommends waiting to enter new trades until after the ADX (or ADXR) rises a minimum of 4 steps from its low (i.e.: if the ADX low was 16 it must rise to at least 20) indicating that that it has clearly turned upwards from its bottom.\n\nImplementation\n\nUsers can define the DX Periods, ADX/ADXR Smoothing Periods, and ADX/ADXR Display Type to allow for full customization of the Directional Movement System indicator. A horizontal reference line is displayed at the +20 level.\n\n")]
	[LevelLine(20, Style = Enums.LineStyle.Dash, Color = Enums.OutputColor.Red)]
	public class DirectionalMovementSystemIndicator : Indicator
	{
		[Parameter("DX Periods", DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
		public int Period { get; set; }

		[Parameter("ADX/ADXR Smoothing Periods", DefaultValue = 14, MinValue = 1)]
		public int SmoothingPeriod { get; set; }

		[Parameter("Display ADX or ADXR?", Enums.ParameterType.Enumeration, DefaultValue = DirectionalMovementSystemIndicatorMode.ADX)]
		public DirectionalMovementSystemIndicatorMode Mode { get; set; }

        [Output("ADX", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Teal)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries FinalADX { get; set; }

        // These return the child's series, so the outputs hold whatever the child has written;
        // nothing in this class writes to them.
        [Output("+DI", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Blue)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries PlusDI { get { return _indicator.PlusDI; } }

        [Output("-DI", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Red)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries MinusDI { get { return _indicator.MinusDI; } }

        // Tmp and ADX are intermediate series with no Output attribute. ADX keeps the past values
        // that CalculateADXR reads.
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries ADX { get; set; }

        private DirectionalMovementIndexIndicator _indicator;

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Only Period is handed to the child; SmoothingPeriod and Mode stay with this class.
			_indicator = this.CreateIndicator<DirectionalMovementIndexIndicator>(i =>
			{
				i.Period = Period;
			});
		}

		protected override void OnCalculate(int index)
		{
			base.OnCalculate(index);
			// Spread of the DI lines over their sum; both at 0 counts as 0, not 0/0. Example:
			// +DI 30, -DI 10 gives 0.5, and 100 times its smoothing gives ADX.
			Tmp[index] = PlusDI[index] + MinusDI[index] == 0 ? 0 : Math.Abs(PlusDI[index] - MinusDI[index]) / (PlusDI[index] + MinusDI[index]);
			// Tmp at index must be written first, because the smoothing reads it.
			ADX[index] = 100 * Indicators.Wilders(index, Tmp, SmoothingPeriod);
			// Mode is checked on every call, and ADX is computed even when ADXR is shown, since
			// ADXR is built from it.
			FinalADX[index] = Mode == DirectionalMovementSystemIndicatorMode.ADX ? ADX[index] : CalculateADXR(index);
		}

		// Averages the current ADX with the one SmoothingPeriod - 1 positions further on. Example:
		// SmoothingPeriod 14 pairs index with index + 13, while SmoothingPeriod 1 pairs index with
		// itself, so ADXR equals ADX.
		private double CalculateADXR(int index)
		{
			return (ADX[index] + ADX[index - 1 + SmoothingPeriod]) / 2;
		}
	}
}
