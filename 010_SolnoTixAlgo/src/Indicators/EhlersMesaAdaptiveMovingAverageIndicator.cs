/*
 * Plots Ehlers' MAMA and FAMA lines by delegating to two MamaFamaIndicator children built once in
 * OnInitialize. One child has IsMama set to Yes and the other to No, and both get the same price
 * series and limits. OnCalculate then copies each child's MamaFama value at the current index into
 * the matching output, so both children must exist before any bar is calculated.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{


	[Indicator("Moving Average - Ehlers MESA Adaptive (MAMA and FAMA)", "{19a85e71-4c65-42c2-94f9-6c9685b8267b}", Format = "Ehlers MESA (%Price%,%FastLimit%,%SlowLimit%)\r\nMAMA = %MAMA%, FAMA = %FAMA%", IsOverlay = true,
		Description = @"
Ehlers MESA Adaptive Moving Average (MAMA and FAMA)

Overview

Excerpted from the article entitled Mesa Adaptive Moving Averages by John F. Ehlers in the Sept. 2001 edition of Technical Analysis of Stocks and Commodities magazine…

“The MESA Adaptive Moving Average (MAMA) adapts to price movement based on the rate of change of phase as measured by the Hilbert Transform Discriminator (Technical Analysis of Stocks and Commodities magazine, December 2000). This method features a fast attack average and a slow decay average so that composite average rapidly ratchets behind price changes and holds the average value until the next ratchet occurs.” 

For a more detailed description of the MESA Adaptive Moving Average, please refer to the aforementioned article.
    ")]
	public class EhlersMesaAdaptiveMovingAverageIndicator : Indicator
	{
		#region Indicator Members

		// define externally required indicators
		private MamaFamaIndicator _mama;
		/// <summary>
		/// Second child instance. It is set up exactly like _mama except for the IsMama flag, so
		/// the two lines differ only by that switch.
		/// </summary>
		private MamaFamaIndicator _fama;

		#endregion

		#region Indicator Parameters

		[Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
		public DataSeriesType Price { get; set; }

		[Parameter("Fast Limit", ParameterType.Double, DefaultValue = 0.5)]
		public double FastLimit { get; set; }

		[Parameter("Slow Limit", ParameterType.Double, DefaultValue = 0.05)]
		public double SlowLimit { get; set; }

		#endregion

		#region Indicator Outputs

		[Output("(MAMA)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
		public IIndicatorDataSeries Mama { get; set; }

		[Output("(FAMA)", Thickness = 2, Color = OutputColor.DarkRed, Style = LineStyle.Solid)]
		public IIndicatorDataSeries Fama { get; set; }

		#endregion

		protected override void OnInitialize()
		{
			_mama = CreateIndicator<MamaFamaIndicator>(mama =>
			{
				mama.IsMama = YesNo.Yes;
				// FastLimit maps to the child's MaxLimit and SlowLimit to its MinLimit; with the
				// defaults these are 0.5 and 0.05.
				mama.MaxLimit = FastLimit;
				mama.MinLimit = SlowLimit;
				mama.Price = Price;
			});

			_fama = CreateIndicator<MamaFamaIndicator>(fama =>
			{
				fama.IsMama = YesNo.No;
				fama.MaxLimit = FastLimit;
				fama.MinLimit = SlowLimit;
				fama.Price = Price;
			});
		}

		protected override void OnCalculate(int index)
		{
			// set default outputs
			Mama[index] = _mama.MamaFama[index];
			// Each output reads only its own child's MamaFama series at the same index, so nothing
			// is combined or smoothed here.
			Fama[index] = _fama.MamaFama[index];
		}
	}
	
}
