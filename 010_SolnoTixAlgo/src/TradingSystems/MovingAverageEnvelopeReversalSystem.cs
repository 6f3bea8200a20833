/*
 * Produces reversal signals when a bar closes back inside a moving average envelope after touching
 * or piercing it, using one-bar or two-bar candle patterns. OnInitialize configures the envelope
 * indicator and creates open, high, low and close series. OnCalculate evaluates both patterns for
 * each side at every bar index and ORs them into LongSetup and ShortSetup. It then turns the
 * setups into LongSignal and ShortSignal according to SDS. In the two-bar patterns the code reads
 * index + 1 as the bar before index.
 */
using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(DisplayName = "Moving Average Envelope Reversal System",
        ID = "{FF89A54B-642B-4BB1-963E-FBEB72C95B06}", IsOverlay = true,

        Format = "Moving Average Envelope Reversal System \r\n" +
            "UE / MA / LE (%Pr%,%Tpr%,%Mt%,%VShift%,%HShift%,%EType%,%Prcnt%,%Pips%) = %UC% / %MA% / %LC%",

        Description =
            @"
Overview

This trading system uses a Moving Average Envelope to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price reverses from the Lower MA Envelope using either a 1-bar or 2-bar reversal formation.

Long 1-Bar Formation = Close price > Open price AND Close price > Lower MA Envelope AND Low price <= Lower MA Envelope

Long 2-Bar Formation = Close price > Open price AND Close price > Lower MA Envelope AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower MA Envelope 1 bar ago


Short Signal = Price reverses from the Upper MA Envelope using either a 1-bar or 2-bar reversal formation.

Short 1-Bar Formation = Close price < Open price AND Close price < Upper MA Envelope AND High price >= Upper MA Envelope

Short 2-Bar Formation = Close price < Open price AND Close price < Upper MA Envelope AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper MA Envelope 1 bar ago

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.		
")]

    public class MovingAverageEnvelopeReversalSystem : ExtendedTradingSystem
    {
        // Created in OnInitialize. UC, MA and LC read through it, so they are usable only after
        // that call.
        MovingAverageEnvelopeIndicator _indicator;
        IDataSeries _c;
        IDataSeries _h;
        IDataSeries _l;
        IDataSeries _o;

        #region Parameters

        [Parameter("MA Envelope MA Price", ParameterType = ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("MA Envelope MA Periods", ParameterType = ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
        public int Tpr { get; set; }

        [Parameter("MA Envelope MA Type", ParameterType = ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        [Parameter("MA Envelope MA Vertical Shift %", ParameterType = ParameterType.Double, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public double VShift { get; set; }

        [Parameter("MA Envelope Horizontal Shift (# of Bars)", ParameterType = ParameterType.BarsForward, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int HShift { get; set; }

        [Parameter("MA Envelope Type", ParameterType = ParameterType.Enumeration, DefaultValue = EnvelopeType.PercentageBased)]
        public EnvelopeType EType { get; set; }

        [Parameter("MA Envelope % (if % Based)", ParameterType = ParameterType.Double, DefaultValue = 0.1, MinValue = 0.0001, MaxValue = 9999)]
        public double Prcnt { get; set; }

        [Parameter("MA Envelope Pips (if Pip Based)", ParameterType = ParameterType.Double, DefaultValue = 20, MinValue = 0.1, MaxValue = 9999)]
        public double Pips { get; set; }

        [Parameter("Method for Generating Signals", ParameterType = ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Outputs

        [Output("MA Upper Envelope", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries UC
        {
            get { return _indicator.UpperChannel; }
        }

        [Output("Moving Average", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries MA
        {
            get { return _indicator.MovingAverage; }
        }

        [Output("MA Lower Envelope", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries LC
        {
            get { return _indicator.LowerChannel; }
        }

        #endregion

        #region Triggers

        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }


        public ITriggerDataSeries ShortSetup { get; set; }


        public ITriggerDataSeries LongSetup { get; set; }


        public IIndicatorDataSeries DataBars { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<MovingAverageEnvelopeIndicator>(i =>
            {
                i.EnvelopeType = EType;
                i.Period = Tpr;
                i.PriceType = Pr;
                i.HorizontalShift = HShift;
                i.VerticalShiftPercent = VShift;
                i.EnvelopePercent = Prcnt;
                i.EnvelopePipsDouble = Pips;
                i.MovingAverageType = Mt;
            });

            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
        }

        protected override void OnCalculate(int index)
        {
            #region Logic

            // One-bar long pattern: a rising bar whose low reached the lower envelope but whose
            // close ended above it. For example, LC 100, low 99.5, open 100.2 and close 100.8 pass
            // all three tests.
            bool entrycond1 = _c[index] > _o[index] && _c[index] > LC[index] && _l[index] <= LC[index];


            // Two-bar long pattern: the current bar rises and closes above LC and above the
            // previous bar's open, while the previous bar fell and its low reached LC[index + 1].
            // For example, previous open 101, close 100.3, low 99.8 and LC 100, then current open
            // 100.4, close 101.2 and LC 100.1, passes.
            bool entrycond2 = _c[index] > _o[index] && _c[index] > LC[index] && _c[index] > _o[index + 1] && _c[index + 1] < _o[index + 1] && _l[index + 1] <= LC[index + 1];


            // Same result as entrycond1 || entrycond2. Both patterns are computed on every bar
            // whichever one holds.
            LongSetup[index] = entrycond1 ? true : entrycond2;


            // Mirror of the one-bar long test: a falling bar whose high reached UC but whose close
            // ended below it.
            bool shortentrycond1 = _c[index] < _o[index] && _c[index] < UC[index] && _h[index] >= UC[index];

            // Mirror of the two-bar long test: the previous bar rose with its high at or above
            // UC[index + 1], and the current bar falls and closes below the previous open and
            // below UC.
            bool shortentrycond2 = _c[index] < _o[index] && _c[index] < UC[index] && _c[index] < _o[index + 1] && _c[index + 1] > _o[index + 1] && _h[index + 1] >= UC[index + 1];

            ShortSetup[index] = shortentrycond1 ? true : shortentrycond2;



            // All.SignalRemove is evaluated on every bar, because If receives both results as
            // arguments before choosing one.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // These two lines override the two above: on a bar whose close is NaN, both signals
            // are cleared whichever SDS branch was taken.
            LongSignal[index] = If(double.IsNaN(_c[index]), false, LongSignal[index]);
            ShortSignal[index] = If(double.IsNaN(_c[index]), false, ShortSignal[index]);

            // Runs last so the triggers see the signals after the NaN clearing.
            SetBuySellTriggers(index);

            #endregion
        }
    }
}
