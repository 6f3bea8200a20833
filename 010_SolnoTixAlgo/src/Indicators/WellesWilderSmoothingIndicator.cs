/*
 * Runs Indicators.WellesWilders five times per bar over the same price series, once for each
 * period parameter, so one chart shows five smoothings side by side. Each call receives its output
 * series as an argument and fills it. Nothing is returned or combined here. The Price parameter
 * chooses the price series, which is created once in OnInitialize.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("Welles Wilder's Smoothing Average Indicator", "{CC1A7FB1-43D1-49F9-870A-8141CD76D263}",
		IsOverlay = false,
		Format = "WWS1=%WWS1%, WWS2=%WWS2%, WWS3=%WWS3%, WWS4=%WWS4%, WWS5=%WWS5%",
		Description = "\r\nWelles Wilder's Smoothing Average Indicator\r\n\r\nOverview\r\n\r\nThe Welles Wilder's Smoothing Average (WWS) was developed by J. Welles Wilder, Jr. and is part of the Wilder's RSI indicator implementation. This indicator smoothes price movements to help you identify and spot bullish and bearish trends.")]
	public class WellesWilderSmoothingIndicator : Indicator
	{
		/// <summary>
		/// Chooses which price series all five smoothings read; the default is the close.
		/// </summary>
		[Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }
		/// <summary>
		/// The five periods are independent. The defaults of 14, 16, 20, 7 and 10 need not be in
		/// order, and two equal periods produce two identical lines.
		/// </summary>
		[Parameter("Period1", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period1 { get; set; }
		[Parameter("Period2", ParameterType.Integer, DefaultValue = 16, MinValue = 1, MaxValue = 9999)]
        public int Period2 { get; set; }
		[Parameter("Period3", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period3 { get; set; }
		[Parameter("Period4", ParameterType.Integer, DefaultValue = 7, MinValue = 1, MaxValue = 9999)]
        public int Period4 { get; set; }
		[Parameter("Period5", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period5 { get; set; }
		[Output("WWS1", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries WWS1 { get; set; }
		[Output("WWS2", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries WWS2 { get; set; }
		[Output("WWS3", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries WWS3 { get; set; }
		[Output("WWS4", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries WWS4 { get; set; }
		[Output("WWS5", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries WWS5 { get; set; }
		private IDataSeries _series;

		protected override void OnInitialize()
		{
			this._series = CreateSeries(Price);
		}

		protected override void OnCalculate(int index)
        {
			// The series passed third receives the result for its period. Pairing WWS1 with
			// Period1, WWS2 with Period2 and so on is what ties each output line to its own
			// parameter.
			Indicators.WellesWilders(index, _series, WWS1, Period1);
			Indicators.WellesWilders(index, _series, WWS2, Period2);
			Indicators.WellesWilders(index, _series, WWS3, Period3);
			Indicators.WellesWilders(index, _series, WWS4, Period4);
			Indicators.WellesWilders(index, _series, WWS5, Period5);
        }
	}
}
