/*
 * Computes Wilder's +DI and -DI. For each bar, OnCalculate finds the true range and the upward and
 * downward directional movement against the bar at index + 1, and stores them in Tr, PlusDM and
 * MinusDM. It then divides the Wilders smoothing of each movement by the smoothing of Tr over
 * Period, times 100. DirectionalMovementSystemIndicator reads PlusDI and MinusDI from this class.
 */
using SolnoTix.Algo.Attributes;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator("Directional Movement Index", "{068E1428-831D-41D5-8DF2-235BCCA89EBC}",
		Format = "Directional Movement Index (%Period%)\n+DI = %PlusDI%, -D = %MinusDI%",
		IsOverlay = false, Description = "\nDirectional Movement Index\n\nOverview\n\nThe Directional Movement Index (DX) was developed by J. Welles Wilder and described in his book \"New Concepts In Technical Trading Systems\", written in 1978. The DX consists of two parts: the Positive Directional Index (+DI) and the Negative Directional Index (-DI). The DX's main purpose is to help identify equilibrium points in the price movement by measuring true directional movement. The +DI line measures positive (upward) movement while the -DI measures negative (downward) movement.\n\nInterpretation\n\nBelow are a few common methods for generating trading signals using the Directional Movement Index.\n\n+DI/-DI Crossovers: When the +DI line crosses above the -DI line a buy signal is initiated (indicating that positive price direction is greater than negative price direction).\nConversely, when the -DI line crosses above the +DI line a sell signal is initiated (indicating that negative price direction is greater than positive price direction). \nWhen using the DMI crossover method to generate trading signals, Wilder stresses the use of an additional \"extreme point rule\". The extreme price rule states that when the +DI/-DI crossover occurs, the extreme point will become the high or low of that bar. Before entering a trade based on the direction of the +DI/-DI crossover, the price must first break above the high (for a buy) or break below the low (for a sell) and remain above/below those respective levels for several bars before intiating a new trade or exiting a existing trade. The \"extreme point rule\" is useful in reducing the number of whipsaws and false breakouts a trader may encounter if trading based on +DI/-DI crossovers alone.\n\nDirectional Movement System: Wilder typically suggests to use the DX as a filter along with other indicators (such as the ADX or ADX(R)) to create a more concrete trading methodology. Wilder suggests using the DMI as part of a system that includes the ADX indicator. (See the Directional Movement System indicator for additional details)\n\nImplementation\n\nUsers can define the Periods to allow for full customization of the DX indicator. A horizontal reference line is displayed at the +20 level.\n\n")]
	[LevelLine(20, Style = Enums.LineStyle.Dash, Color = Enums.OutputColor.Red)]
	public class DirectionalMovementIndexIndicator : Indicator
	{
        [Parameter("Period", DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("+DI", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Blue)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries PlusDI { get; set; }

        [Output("-DI", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Red)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries MinusDI { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries PlusDM { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries MinusDM { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tr { get; set; }

        private SolnoTix.Algo.Interfaces.IDataSeries _c;
		private SolnoTix.Algo.Interfaces.IDataSeries _h;
		private SolnoTix.Algo.Interfaces.IDataSeries _l;

		protected override void OnInitialize()
		{
			_c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
			_h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
			_l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
		}

		protected override void OnCalculate(int index)
		{
			double H = _h[index];
			double L = _l[index];
			double C = _c[index];
			double Cprev = _c[index + 1];
			double Hprev = _h[index + 1];
			double Lprev = _l[index + 1];

			// True range widens the bar to the previous close when price gapped. Example: high 12,
			// low 10 and previous close 11 give 2, while a previous close of 13 gives 13 - 10 = 3.
			double max = If(Cprev > H, Cprev, H);
			double min = If(Cprev < L, Cprev, L);
			Tr[index] = max - min;
			// The rise H - Hprev counts when the high rose and the low did not fall, or when both
			// extended and the rise beats the fall. Otherwise it is 0, so equal moves count for
			// neither side. Example: high 12 from 11 and low 10 from 10.5 give a rise of 1 against
			// a fall of 0.5, so PlusDM is 1 and MinusDM is 0.
			PlusDM[index] = If(H > Hprev && L >= Lprev, (H - Hprev), If(H > Hprev && L < Lprev && (H - Hprev) > (Lprev - L), H - Hprev, 0));
			// Tr and PlusDM at index are written above this line, so the smoothing can read the
			// current bar. The smoothed Tr is the same denominator that MinusDI uses.
			PlusDI[index] =  100 * Indicators.Wilders(index, PlusDM, Period) / Indicators.Wilders(index, Tr, Period);
			// This mirrors PlusDM for a fall of the low and must be written before MinusDI reads
			// it.
			MinusDM[index] = If(L < Lprev && H <= Hprev, Lprev - L, If(H > Hprev && L < Lprev && (H - Hprev) < (Lprev - L), Lprev - L, 0));
			MinusDI[index] = 100 * Indicators.Wilders(index, MinusDM, Period) / Indicators.Wilders(index, Tr, Period);
		}
	}
}
