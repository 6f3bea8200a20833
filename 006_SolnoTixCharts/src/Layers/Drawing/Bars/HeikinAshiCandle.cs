/*
 * A Japanese candle placed by Heikin-Ashi coordinates, which counts as down when the bar's HaOpen
 * exceeds its HaClose.
 */
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Charts.Layers.Drawing.Bars
{
	public class HeikinAshiCandle : JapaneseCandle
	{
		public HeikinAshiCandle(float barCenterX,
								 float highY,
								 float lowY,
								 float openY,
								 float closeY,
								 decimal itemWidth,
								 IPriceBar bar) : base(barCenterX, highY, lowY, openY, closeY, itemWidth, bar)
		{
			IsDown = bar.HaOpen > bar.HaClose;
		}
	}
}
