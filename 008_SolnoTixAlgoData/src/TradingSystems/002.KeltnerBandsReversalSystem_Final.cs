/*
 * Flags long and short reversal setups at the Keltner Bands and turns them into signals. Each bar
 * checks a one-bar and a two-bar candle formation against the lower band for longs and against the
 * upper band for shorts. The chosen signal method then either passes every setup through or
 * filters each side against the other. Price series and the band indicator are created once in
 * OnInitialize, and OnCalculate reads them at index and index + 1.
 */
using System;
using System.Linq;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Keltner Bands Reversal System", "{C8F64665-43F0-4BF8-83B8-FA381AD758E7}",
     Format = @"Keltner Bands Reversal System
UB / MB / LB (%Pds1%,%Pds2%,%Mult%) = %UpperKB% / %MidKB% / %LowerKB%", IsOverlay = true,
     Description = @"
Overview

This trading system uses the Keltner Bands to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price reverses from the Lower Keltner Band using either a 1-bar or 2-bar reversal formation.

Long 1-Bar Formation = Close price > Open price AND Close price > Lower Band AND Low price <= Lower Band

Long 2-Bar Formation = Close price > Open price AND Close price > Lower Band AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower Band 1 bar ago


Short Signal = Price reverses from the Upper Keltner Band using either a 1-bar or 2-bar reversal formation.

Short 1-Bar Formation = Close price < Open price AND Close price < Upper Band AND High price >= Upper Band

Short 2-Bar Formation = Close price < Open price AND Close price < Upper Band AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper Band 1 bar ago

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class KeltnerBandsReversalSystem : ExtendedTradingSystem
    {
        #region Member

        // These are the raw price series read by both formations.
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _o;
        private KeltnerBandsIndicator _indicator;

        #endregion

        #region Settings

        [Parameter("Keltner Bands EMA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Pds1 { get; set; }
        [Parameter("Keltner Bands ATR Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Pds2 { get; set; }
        [Parameter("Keltner Bands ATR Multiple", ParameterType.Double, DefaultValue = 2.5, MinValue = 0.1, MaxValue = 10)]
        public double Mult { get; set; }
        // AlwaysInTheMarket filters each setup against the opposite one. Any other value emits
        // every setup as a signal.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Output

        [Output("(Middle EMA)", Style = LineStyle.Dash, Color = OutputColor.Sienna, Thickness = 1)]
        public IIndicatorDataSeries MidKB
        {
            get { return _indicator.MidKB; }
        }
        [Output("(Upper Band)", Style = LineStyle.Solid, Color = OutputColor.SkyBlue, Thickness = 1)]
        public IIndicatorDataSeries UpperKB
        {
            get { return _indicator.UpperKB; }
        }
        [Output("(Lower Band)", Style = LineStyle.Solid, Color = OutputColor.SkyBlue, Thickness = 1)]
        public IIndicatorDataSeries LowerKB
        {
            get { return _indicator.LowerKB; }
        }

        #endregion

        #region Triggers

        // These hold the raw formation results per bar, and the signal filter reads both across
        // bars.
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        #region Initialize

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<KeltnerBandsIndicator>(i =>
            {
                i.Pds1 = Pds1;
                i.Pds2 = Pds2;
                i.Mult = Mult;
            });

            // Each price series is created once here, so OnCalculate can index it by bar.
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
        }
        #endregion

        #region Main

        protected override void OnCalculate(int index)
        {
            // One-bar long means an up candle whose low touched or pierced the lower band but
            // which closed back above it.
            bool longSetup1 = _c[index] > _o[index] && _c[index] > LowerKB[index] && _l[index] <= LowerKB[index];
            // Here index + 1 is the bar before index, as in the description's "1 bar ago" terms.
            // For example, a prior bar with open 10, close 9 and low 8.5 against a lower band of
            // 8.6 qualifies. A current bar opening at 9.1 and closing at 10.2, above both the band
            // and the prior open of 10, completes the setup.
            bool longSetup2 = _c[index] > _o[index] && _c[index] > LowerKB[index] && _c[index] > _o[index + 1] && _c[index + 1] < _o[index + 1] && _l[index + 1] <= LowerKB[index + 1];
            LongSetup[index] = longSetup1 || longSetup2;

            // This mirrors the one-bar long at the upper band: a down candle whose high reached
            // the band but which closed below it.
            bool shortSetup1 = _c[index] < _o[index] && _c[index] < UpperKB[index] && _h[index] >= UpperKB[index];
            bool shortSetup2 = _c[index] < _o[index] && _c[index] < UpperKB[index] && _c[index] < _o[index + 1] && _c[index + 1] > _o[index + 1] && _h[index + 1] >= UpperKB[index + 1];
            ShortSetup[index] = shortSetup1 || shortSetup2;

            // Each side is filtered against the other only in AlwaysInTheMarket mode. Otherwise
            // the raw setup for index is copied through unchanged.
            LongSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, All.SignalRemove(LongSetup, ShortSetup, index), LongSetup[index]);
            ShortSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, All.SignalRemove(ShortSetup, LongSetup, index), ShortSetup[index]);

            // This is called after both signal series are written for index, so it sees this bar's
            // values.
            SetBuySellTriggers(index);

        }
        #endregion
    }
}
