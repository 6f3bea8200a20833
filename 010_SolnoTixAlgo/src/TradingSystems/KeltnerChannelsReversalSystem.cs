/*
 * Flags Keltner channel reversal bars. On each bar it compares open, high, low and close with the
 * channel lines from a KeltnerChannelsIndicator and records one-bar and two-bar reversal
 * formations as long and short setups. It then turns those setups into LongSignal and ShortSignal,
 * either directly or through All.SignalRemove, as SDS selects. OnInitialize must run first because
 * it creates the indicator and the price series that OnCalculate and the channel outputs read.
 */
using System;
using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Keltner Channels Reversal System", "{7F09C533-7ABA-4683-B4BD-FF19CE722850}", IsOverlay = true,
        Format = @"Keltner Channels Reversal System
UC / MC / LC (%Period%) = %UpperKB% / %MidKB% / %LowerKB%",
Description = @"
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
        // Price series created in OnInitialize and indexed like the channel lines, so index + 1
        // reads the bar before index.
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _o;
        // Source of the three channel lines; the output getters dereference it directly, so they
        // only work after OnInitialize has assigned it.
        private KeltnerChannelsIndicator _indicator;

        [Parameter("Keltner Channels SMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public Int32 Period { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("Keltner Middle Channel", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries MidKB
        {
            get { return _indicator.MidKB; }
        }

        [Output("Keltner Upper Channel", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries UpperKB
        {
            get { return _indicator.UpperKB; }
        }

        [Output("Keltner Lower Channel", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries LowerKB
        {
            get { return _indicator.LowerKB; }
        }

        // Raw setups before any filtering; both are written for the current bar before the signal
        // lines read them, since SignalRemove takes both series.
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<KeltnerChannelsIndicator>(i =>
            {
                i.Period = Period;
            });
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
        }

        protected override void OnCalculate(Int32 index)
        {
            // One-bar long formation: a bullish bar that dipped to or under the lower channel and
            // closed back above it, e.g. open 100, low 97, close 102 with the lower channel at 98.
            var zLongSetup1 = _c[index] > _o[index] &&
                             _c[index] > LowerKB[index] &&
                             _l[index] <= LowerKB[index];
            // Two-bar long formation with index + 1 as the prior bar: a bearish prior bar touching
            // its own lower channel, then a bullish bar closing above both the lower channel and
            // the prior open, e.g. prior open 101, close 99, low 97.5, channel 98, then open 99.5,
            // close 101.5.
            var zLongSetup2 = _c[index] > _o[index] &&
                    _c[index] > LowerKB[index] &&
                    _c[index] > _o[index + 1] &&
                    _c[index + 1] < _o[index + 1] &&
                    _l[index + 1] <= LowerKB[index + 1];
            LongSetup[index] = zLongSetup1 || zLongSetup2;

            // Mirror of the long rules against the upper channel; touching counts, since the high
            // only needs to be greater than or equal to the channel.
            var zShortSetup1 = _c[index] < _o[index] &&
                              _c[index] < UpperKB[index] &&
                              _h[index] >= UpperKB[index];
            var zShortSetup2 = _c[index] < _o[index] &&
                    _c[index] < UpperKB[index] &&
                    _c[index] < _o[index + 1] &&
                    _c[index + 1] > _o[index + 1] &&
                    _h[index + 1] >= UpperKB[index + 1];
            ShortSetup[index] = zShortSetup1 || zShortSetup2;

            // If is an ordinary call, so both branches are evaluated on every bar and SignalRemove
            // runs even when SDS is AlertForAll; it receives the own setup first and the opposing
            // setup second.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll,
              LongSetup[index],
              All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll,
                ShortSetup[index],
                All.SignalRemove(ShortSetup, LongSetup, index));
            SetBuySellTriggers(index);
        }
    }
}
