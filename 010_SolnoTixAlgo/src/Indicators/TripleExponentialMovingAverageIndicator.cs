/*
 * Builds a reduced-lag average from three chained moving averages of the selected price, all with
 * the same period and average type. Each bar first stores the single and double averages in helper
 * series, because the next level of averaging reads those series at the current index. The triple
 * average is then computed inline and combined as 3·first − 3·second + third.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// Triple Exponential Moving Average (TEMA)
	/// </summary>
    [Indicator("Moving Average - Triple Exponential (TEMA)", "{1ac55e43-55b3-4bc0-bbb3-a1331c1903ce}",
    Format = "TEMA (%Mapr%,%len%,%mat%) = %Tema%",
    IsOverlay = true,
    Description = @"
Triple Exponential Moving Average (TEMA)

Overview

Developed by Patrick Mulloy and introduced in the January 1994 issue of Technical Analysis of Stocks & Commodities magazine, this trend indicator is an acronym standing for “Triple Exponential Moving Average”. TEMA was designed to lessen the lag of a regular exponential moving average. It is a composite of a single exponential MA, a double exponential MA, and a triple exponential MA that produces less lag than any of its three components individually; it is NOT a moving average of a moving average of a moving average.

Interpretation

The TEMA can be used in place of traditional moving averages. Please refer to the Moving Average indicator for additional details.

Implementation

The MA Price, MA Periods, and MA Type inputs have been parameterized to allow the user full customization of the TEMA indicator.
")]
    public class TripleExponentialMovingAverageIndicator : Indicator
    {
        private IDataSeries  _price;

        [Parameter("MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Mapr
        { get; set; }

		[Parameter("MA Periods", ParameterType.Integer, DefaultValue = 20)]
        public int Len
		{ get; set; }

		[Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Mat
		{ get; set; }

        [Output("(Tema)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Tema { get; set; }
        public IIndicatorDataSeries Mov1 { get; set; }
        public IIndicatorDataSeries Mov2 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Mapr);
        }

        protected override void OnCalculate(int index)
        {
            // Mov1 must be written before the next line, which averages it at this same index.
            Mov1[index] = All.Mov(index, _price, Len, Mat);
            Mov2[index] = All.Mov(index, Mov1, Len, Mat);
            // On a constant price all three averages equal that price, so a price of 10 gives 30 −
            // 30 + 10 = 10. The triple average is never stored; it is read straight from Mov2.
            Tema[index] = 3 * Mov1[index] - 3 * Mov2[index] + All.Mov(index, Mov2, Len, Mat);
        }
    }
}
