/*
 * Flags long and short reversal setups off the Keltner bands, using one-bar and two-bar candle
 * formations that compare Close, Open, High and Low with the band values. It then filters the
 * setups into LongSignal and ShortSignal and passes them to the inherited order logic.
 * OnInitialize builds the bands indicator and four price series. OnCalculate reads them each bar,
 * where index + 1 is the bar before index, as the two-bar formations described in the attribute
 * show. Setups are recomputed from prices every bar and keep no state of their own; any cross-bar
 * filtering comes from All.SignalRemove when not every signal is alerted.
 */
using System;
using System.Linq;

using SolnoTix;
using SolnoTix.Algo;

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;


namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Keltner Bands Reversal System",
@"{C8F64665-43F0-4BF8-83B8-FA381AD758E7}",
Format = @"Keltner Bands Reversal System
UB / MB / LB (%Pds1%,%Pds2%,%Mult%) = %UpperKB% / %MidKB% / %LowerKB%",
IsOverlay = true, Description = @"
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

        #region Parameters

        [Parameter("Keltner Bands EMA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Pds1 { get; set; }

        [Parameter("Keltner Bands ATR Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Pds2 { get; set; }

        [Parameter("Keltner Bands ATR Multiple", ParameterType.Double, DefaultValue = 2.5, MinValue = 0.1, MaxValue = 10)]
        public double Mult { get; set; }


        // AlertForAll passes every setup straight through. Any other value routes each side
        // through All.SignalRemove against the opposite side, the mode the attribute text calls
        // "always in the market".
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }


        #endregion
        #region Private Fields

        KeltnerBandsIndicator _indicator;

        // _o exists because every formation requires a bullish or bearish body, comparing Close
        // with Open.
        IDataSeries _c, _h, _l, _o;

        #endregion

        #region Outputs


        [Output("(Middle EMA)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries MidKB
        {
            get
            {
                return _indicator.MidKB;
            }
        }

        // The short formations need High to reach this band; LowerKB plays the same role for Low
        // on the long side.
        [Output("(Upper Band)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries UpperKB
        {
            get
            {
                return _indicator.UpperKB;
            }
        }

        [Output("(Lower Band)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries LowerKB
        {
            get
            {
                return _indicator.LowerKB;
            }
        }

        #endregion

        #region Triggers

        // Internal series without Trigger attributes. They hold raw setups before the signal
        // method is applied and are passed whole to SignalRemove.
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The indicator and all four price series must exist before OnCalculate, which reads
            // them every bar.
            _indicator = CreateIndicator<KeltnerBandsIndicator>(i => { i.Pds1 = Pds1; i.Pds2 = Pds2; i.Mult = Mult; });

            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
        }

        // A long setup needs a bullish bar closing above the lower band, plus a band touch either
        // on this bar or on a bearish previous bar. With LowerKB at 98, a bar with O 100, C 102, L
        // 97 passes the one-bar form. If this bar's low stays above 98, the two-bar form can still
        // pass: the previous bar has O 101, C 99, L 97 with its band at 98, and the current close
        // of 101.5 is above that previous open of 101. Short setups mirror this against UpperKB
        // using High.
        protected override void OnCalculate(int index)
        {
            // LONG

            // Long Setup 1

            bool LongSetup1Requirements = _c[index] > _o[index] && _c[index] > LowerKB[index] &&
                _l[index] <= LowerKB[index];

            // Long Setup 2

            bool LongSetup2Requirements = _c[index] > _o[index] && _c[index] > LowerKB[index] &&
                _c[index] > _o[index + 1] && _c[index + 1] < _o[index + 1] && _l[index + 1] <= LowerKB[index + 1];

            // LongSetup Trigger

            LongSetup[index] = LongSetup1Requirements ? true : LongSetup2Requirements;

            // SHORT

            // Short Setup 1

            bool ShortSetup1Requirements = _c[index] < _o[index] && _c[index] < UpperKB[index] &&
                _h[index] >= UpperKB[index];

            // Short Setup 2

            bool ShortSetup2Requirements = _c[index] < _o[index] && _c[index] < UpperKB[index] &&
                _c[index] < _o[index + 1] && _c[index + 1] > _o[index + 1] && _h[index + 1] >= UpperKB[index + 1];
            
            // Set ShortSetup Trigger

            ShortSetup[index] = ShortSetup1Requirements ? true : ShortSetup2Requirements;


            // Set Long Entry Signal

            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index],
                All.SignalRemove(LongSetup, ShortSetup, index));

            // Set Short Entry Signal

            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index],
                All.SignalRemove(ShortSetup, LongSetup, index));

            // Called last so the inherited trigger logic sees both of this bar's signals already
            // written.
            SetBuySellTriggers(index);

        }

        #endregion
    }

}
