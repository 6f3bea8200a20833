/*
 * Computes a trailing stop level that sits below price while price stays above it and above price
 * while price stays below it, moving only toward price. OnInitialize builds the chosen price
 * series and an ATR child indicator. OnCalculate picks the trailing distance, either a
 * Wilders-smoothed ATR times AtrMult or Pips times the symbol point. It then derives Tsl[index]
 * from the level carried in from the previous bar. Prev0 keeps that carried-in level for each bar,
 * so the cross checks can compare price against it as a series.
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
		"Trailing Stoploss Reversal Level",
		"{2bb7445f-8c1c-4f59-8470-f8f618509e8c}",
		Description = @"
Trailing Stoploss Reversal Level

Overview

The Trailing Stoploss Reversal Level indicator trails (or follows) above or below price depending on its position respective to the price. It can be set to trail above or below prices based on volatility or a user-defined number of pips. Volatility-related settings and Pip-based settings are available to allow the user fine-tuning of the indicator.

Interpretation

Trailing Stoploss levels, either volatility-based or pip-based, have become very popular with traders as a non-emotional exit strategy for their trading methodology. Trailing Stoplosses help to remove the emotion usually involved with exiting trades thereby helping the user to better control their risk.

In a long position, the trailing stoploss level trails (or follows) below price and ratches itself higher as prices rise. Conversely, in a short position, the trailing stoploss level trails (or follows) above price and ratches itself lower as prices fall. However, if price retreats back towards the trailing stoploss level the trailing stoploss level will remain at its previous level never backing away from price thus helping to protect potential profits or limit loss. A long trade exit is signaled when price crosses back below the trailing stoploss level. A short trade exit is signaled when price crosses back above the trailing stoploss level.
",
		Format = "Trailing Stoploss Reversal Level (%Mode%,%atrperiods%,%atrsmperiods%,%atrmult%,%Pips%) = %TSL%",
		IsOverlay = true
		)]
	public class TrailingStoplossReversalLevelIndicator : Indicator
    {                               
        private IDataSeries _price;
        private AverageTrueRangeIndicator _atrIndicator;

        [Parameter(
			"Price",
			ParameterType.Enumeration,
			DefaultValue=DataSeriesType.Open)]
		public DataSeriesType Price { get; set; }
        [Parameter(
			"Trailing Stoploss Mode",
			ParameterType.Enumeration,
			DefaultValue=TrailingStoplossModeEnum.Volatility)]
        public TrailingStoplossModeEnum Mode { get; set; }
        [Parameter(
            "If Volatility, ATR Periods",
            ParameterType.Integer,
            DefaultValue=14)]
        public int AtrPeriods{get;set;}
        [Parameter(
            "If Volatility, Wilders ATR Smoothing Periods",
            ParameterType.Integer,
            DefaultValue=14)]
        public int AtrSmPeriods{get;set;}
        [Parameter(
            "If Volatility, ATR Multiplier",
            ParameterType.Double,
            DefaultValue=2.824)]
        public double AtrMult{get;set;}
        [Parameter(
            "If Pips, # of Pips to Trail",
            ParameterType.Integer,
            DefaultValue=20)]
        public int Pips{get;set;}
		[Output("(TSL)",
				Color = OutputColor.Red,
				Style = LineStyle.Dot,
				Thickness = 1)]
		public IIndicatorDataSeries Tsl { get; set; }
        // Holds, for each bar, the Tsl value carried in from the previous bar. It is written
        // before Tsl so All.Cross can compare price with it as a series.
        public IIndicatorDataSeries Prev0 {get;set;}
        protected override void OnInitialize()
        {
            this._price = this.CreateSeries(Price);
            // The ATR is built with simple-moving-average smoothing over AtrPeriods, and a second,
            // Wilders smoothing over AtrSmPeriods happens per bar in OnCalculate. The child is
            // created in both modes, although Pips mode never reads it.
            this._atrIndicator = this.CreateIndicator<AverageTrueRangeIndicator>(e=>
                {
                    e.Period=this.AtrPeriods;
                    e.SmoothingType=SmoothingType.SimpleMovingAverage;
                });
        }
        protected override void OnCalculate(int index)
        {
            // Pip distance in price units: with Pips 20 and a symbol point of 0.0001 this is
            // 0.002.
            var pipValue = this.Pips * (double)All.SymbolPoint();
            var pricesc=this._atrIndicator.ATR;
            // Volatility mode smooths the ATR output again and scales it. A smoothed ATR of 0.0010
            // with AtrMult 2.824 gives a distance of 0.002824.
            var tslMultiplier = this.Mode == TrailingStoplossModeEnum.Volatility?
                All.Wilders(index,pricesc,this.AtrSmPeriods)*this.AtrMult:
                pipValue;

            // Counts the bars from index to the end of the price series. The level is only
            // computed once this exceeds AtrPeriods + AtrSmPeriods, and is NaN before that.
            var maxLookback = this._price.Count-index;
            // 0 is passed to All.Prev as the fallback value for the earlier Tsl.
            var prev=All.Prev(this.Tsl,index,0d);
            this.Prev0[index]=prev;
            // Branch order matters. If both the prior and the current price are above the old
            // level, the level only ratchets up: prev 1.2000, price 1.2060 and distance 0.0020
            // give max(1.2000, 1.2040) = 1.2040, and a later price of 1.2045 keeps 1.2040. If both
            // prices are below, Min ratchets it down. Otherwise, price crossing above Prev0
            // restarts the level below price, and crossing under restarts it above. With neither,
            // the old level is kept.
            this.Tsl[index]=maxLookback > (this.AtrPeriods+this.AtrSmPeriods) ?
                    All.Ref(this._price, index, -1).Greater(prev).ToBool() && this._price[index].Greater(prev).ToBool() ?
                        Math.Max(prev,this._price[index]-tslMultiplier) :
                    All.Ref(this._price, index, -1).Less(prev).ToBool() && this._price[index].Less(prev).ToBool() ?  
                        Math.Min(prev,this._price[index]+tslMultiplier) :
                    All.Cross( this._price,  this.Prev0 , index)?
                        this._price[index]-tslMultiplier :
                    All.Cross( this.Prev0 , this._price , index)?
                        this._price[index]+tslMultiplier :
                        this.Prev0[index] :
                    double.NaN;
        }
    }
}
