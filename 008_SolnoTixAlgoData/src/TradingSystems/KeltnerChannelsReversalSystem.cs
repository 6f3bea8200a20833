/*
 * Finds one-bar and two-bar reversal bars against the Keltner channel lines and turns them into
 * long and short signals. OnInitialize builds the channel indicator from Period and opens the
 * open, high, low and close series. OnCalculate then runs once per bar: it tests the formations,
 * stores the raw results in LongSetup and ShortSetup, and emits them as they are or after
 * SignalRemove filtering, depending on SDS. SetBuySellTriggers runs last.
 */
using System;
using System.Linq;
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Keltner Channels Reversal System",
        "{7F09C533-7ABA-4683-B4BD-FF19CE722850}",
        Format = "Keltner Channels Reversal System\nUC / MC / LC (%Period%) = %UpperKB% / %MidKB% / %LowerKB%",
        IsOverlay = true,
        Description =
@"
Overview

This trading system uses the Keltner Channels to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price reverses from the Lower Keltner Channel using either a 1-bar or 2-bar reversal formation.

Long 1-Bar Formation = Close price > Open price AND Close price > Lower Channel AND Low price <= Lower Channel

Long 2-Bar Formation = Close price > Open price AND Close price > Lower Channel AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower Channel 1 bar ago


Short Signal = Price reverses from the Upper Keltner Channel using either a 1-bar or 2-bar reversal formation.

Short 1-Bar Formation = Close price < Open price AND Close price < Upper Channel AND High price >= Upper Channel

Short 2-Bar Formation = Close price < Open price AND Close price < Upper Channel AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper Channel 1 bar ago

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class KeltnerChannelsReversalSystem : ExtendedTradingSystem
    {
        #region Variables        
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _o;
        // Supplies MidKB, UpperKB and LowerKB. It stays null until OnInitialize, so reading those
        // output getters any earlier throws.
        private KeltnerChannelsIndicator _indicator;
        #endregion


        #region Constructor        
        public KeltnerChannelsReversalSystem()
        {
        }        
        #endregion


        #region Parameters
        [Parameter("Keltner Channels SMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        // With SignalMethod.AlertForAll every raw setup becomes a signal. Any other value passes the
        // setups through All.SignalRemove against the opposite side, which gives "always in the
        // market" style alternation.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }
        #endregion


        #region Output
        [Output("Keltner Middle Channel", Color = OutputColor.DarkBlue, Style = LineStyle.Dot, Thickness = 1)]
        public IIndicatorDataSeries MidKB { get { return _indicator.MidKB; } }

        [Output("Keltner Upper Channel", Color = OutputColor.Blaze, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries UpperKB { get { return _indicator.UpperKB; } }

        [Output("Keltner Lower Channel", Color = OutputColor.Blaze, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries LowerKB { get { return _indicator.LowerKB; } }

        // Raw per-bar reversal setups are kept as series so that SignalRemove can weigh them
        // across bars.
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }
        #endregion
        

        #region Overrides
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<KeltnerChannelsIndicator>(i => {
                i.Period = Period;
            });

            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
        }


        protected override void OnCalculate(int index)
        {       
            // One-bar long reversal is an up bar whose low reached the lower channel but whose
            // close ended back above it. Example: open 100, close 102, low 98 and channel 99 gives
            // true.
            bool bull0 = 
                _c[index] > _o[index] && 
                _c[index] > LowerKB[index] && 
                _l[index] <= LowerKB[index];
            // index + 1 is read as the bar one step back, matching the description's 1-bar-ago
            // terms. Example: prior bar open 101, close 99, low 97, channel 98; current bar open
            // 99, close 102, channel 98.5 gives true.
            bool bull1 = 
                _c[index] > _o[index] && 
                _c[index] > LowerKB[index] && 
                _c[index] > _o[index + 1] && 
                _c[index + 1] < _o[index + 1] && 
                _l[index + 1] <= LowerKB[index + 1];

            LongSetup[index] = bull0 || bull1;


            // Mirror of bull0 on the upper channel: a down bar whose high reached the channel but
            // whose close ended below it.
            bool bear0 = 
                _c[index] < _o[index] && 
                _c[index] < UpperKB[index] && 
                _h[index] >= UpperKB[index];
            // Mirror of bull1: the prior bar is up with its high at or above its own upper
            // channel, and the current down bar closes below that bar's open.
            bool bear1 = 
                _c[index] < _o[index] &&
                _c[index] < UpperKB[index] && 
                _c[index] < _o[index + 1] && 
                _c[index + 1] > _o[index + 1] && 
                _h[index + 1] >= UpperKB[index + 1];

            // Every long formation needs close above open and every short one needs close below
            // it, so both setups are never set on one bar. A bar whose close equals its open sets
            // neither.
            ShortSetup[index] = bear0 || bear1;



            // If takes both branches as arguments, so SignalRemove is evaluated on every bar even
            // under AlertForAll. The order of arguments decides which side is filtered, and the
            // next line swaps them.
            LongSignal[index]   = If(SDS == SignalMethod.AlertForAll, LongSetup[index],   All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index]  = If(SDS == SignalMethod.AlertForAll, ShortSetup[index],  All.SignalRemove(ShortSetup, LongSetup, index));



            // Runs after both signals for this index are written, so the triggers reflect this
            // bar's final values.
            SetBuySellTriggers(index);
        }
        #endregion
    }
}
