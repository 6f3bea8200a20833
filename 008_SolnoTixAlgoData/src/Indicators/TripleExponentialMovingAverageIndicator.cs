/*
 * Computes a reduced-lag moving average from three nested moving averages of the chosen price, all
 * using Len bars and the configurable type Mat. Mov1 averages price and Mov2 averages Mov1. The
 * third level averages Mov2 and is combined with the first two.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator(
		"Moving Average - Triple Exponential (TEMA)",
		"{1ac55e43-55b3-4bc0-bbb3-a1331c1903ce}",
		Description = @"
Triple Exponential Moving Average (TEMA)

Overview

Developed by Patrick Mulloy and introduced in the January 1994 issue of Technical Analysis of Stocks & Commodities magazine, this trend indicator is an acronym standing for “Triple Exponential Moving Average”. TEMA was designed to lessen the lag of a regular exponential moving average. It is a composite of a single exponential MA, a double exponential MA, and a triple exponential MA that produces less lag than any of its three components individually; it is NOT a moving average of a moving average of a moving average.

Interpretation

The TEMA can be used in place of traditional moving averages. Please refer to the Moving Average indicator for additional details.

Implementation

The MA Price, MA Periods, and MA Type inputs have been parameterized to allow the user full customization of the TEMA indicator.
",
		IsOverlay = true,
		Format = "TEMA (%Mapr%,%len%,%mat%) = %Tema%"
		)]
	public class TripleExponentialMovingAverageIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter(
            "MA Price",
			ParameterType.Enumeration,
			DefaultValue=DataSeriesType.Open)]
		public DataSeriesType Mapr { get; set; }
        [Parameter(
            "MA Periods",
			DefaultValue=20)]
		public int Len { get; set; }
        [Parameter("MA Type",
            ParameterType.Enumeration,
			DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Mat {get;set;}
        [Output("(Tema)", Color= OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
		public IIndicatorDataSeries Tema { get; set; }
        /// <summary>
        /// Mov1 and Mov2 are stored because each later All.Mov averages the earlier level over its
        /// past bars, so within a bar they must be filled in order.
        /// </summary>
        public IIndicatorDataSeries Mov1 {get;set;}
		public IIndicatorDataSeries Mov2 { get; set; }

		protected override void OnInitialize()
		{
			this._price = this.CreateSeries(Mapr);
		}

		protected override void OnCalculate(int index)
		{
			this.Mov1[index] = All.Mov(index, this._price,Len, Mat);
			this.Mov2[index] =  All.Mov(index,this.Mov1, Len, Mat);
            // The third level is only a local because no further average reads it.
            var movVal = All.Mov(index,this.Mov2, Len, Mat) ;
            // The result is 3*Mov1 - 3*Mov2 + the third level. With 10, 9 and 8 it is 30 - 27 + 8
            // = 11, which lies beyond Mov1 in the direction the averages are moving.
            this.Tema[index] = (3d * this.Mov1[index]) - (3d * this.Mov2[index]) + movVal;
		}

	}
}
