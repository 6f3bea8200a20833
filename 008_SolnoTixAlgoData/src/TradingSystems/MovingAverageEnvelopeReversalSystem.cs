using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    /// 
    /// Overview
    /// 
    /// This trading system uses a Moving Average Envelope to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Signal = Price reverses from the Lower MA Envelope using either a 1-bar or 2-bar reversal formation.
    /// 
    /// Long 1-Bar Formation = Close price > Open price AND Close price > Lower MA Envelope AND Low price <= Lower MA Envelope 
    /// 
    /// Long 2-Bar Formation = Close price > Open price AND Close price > Lower MA Envelope AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower MA Envelope 1 bar ago 
    /// 
    /// 
    /// Short Signal = Price reverses from the Upper MA Envelope using either a 1-bar or 2-bar reversal formation.
    /// 
    /// Short 1-Bar Formation = Close price < Open price AND Close price < Upper MA Envelope AND High price >= Upper MA Envelope 
    /// 
    /// Short 2-Bar Formation = Close price < Open price AND Close price < Upper MA Envelope AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper MA Envelope 1 bar ago
    /// 
    /// You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an "always in the market" system.
    /// 
    /// Note: This system`s Auto-Trade mode will always attempt to request orders based on the "always in the market" method of generating signals to help ensure that only one position is open at any given time even if the option to "Alert for ALL Signals" is in use.		
    /// </summary>
    [TradingSystem("Moving Average Envelope Reversal System",
                   "{FF89A54B-642B-4BB1-963E-FBEB72C95B06}",
                   Format = "Moving Average Envelope Reversal System \nUE / MA / LE (%Pr%,%Tpr%,%Mt%,%VShift%,%HShift%,%EType%,%Prcnt%,%Pips%) = %UC% / %MA% / %LC%",
                   IsOverlay = true,
                   Description = @"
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
        private MovingAverageEnvelopeIndicator _indicator;
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _o;

        [Parameter("MA Envelope MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("MA Envelope MA Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
        public int Tpr { get; set; }

        [Parameter("MA Envelope MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        [Parameter("MA Envelope MA Vertical Shift %", ParameterType.Double, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public double VShift { get; set; }

        [Parameter("MA Envelope Horizontal Shift (# of Bars)", ParameterType.Integer, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int HShift { get; set; }

        [Parameter("MA Envelope Type", ParameterType.Enumeration, DefaultValue = EnvelopeType.PercentageBased)]
        public EnvelopeType EType { get; set; }

        [Parameter("MA Envelope % (if % Based)", ParameterType.Double, DefaultValue = 0.1, MinValue = 0.0001, MaxValue = 9999)]
        public double Prcnt { get; set; }

        [Parameter("MA Envelope Pips (if Pip Based)", ParameterType.Double, DefaultValue = 20, MinValue = 0.1, MaxValue = 9999)]
        public double Pips { get; set; }


        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("MA Upper Envelope", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries UC
        {
            get { return _indicator.UpperChannel; }
        }

        [Output("Moving Average", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries MA
        {
            get { return _indicator.MovingAverage; }
        }

        [Output("MA Lower Envelope", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LC
        {
            get { return _indicator.LowerChannel; }
        }
        // Not written by OnCalculate, which uses locals of the same names for these conditions.
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }

        public IIndicatorDataSeries DataBars { get; set; }
        // base.OnInitialize runs first, before the indicator and the price series are created.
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

            // The formations compare open, high, low and close against the envelope, so all four
            // price series are created here.
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);


        }
        protected override void OnCalculate(int index)
        {
            // One-bar formation: an up bar whose low reaches or pierces the lower envelope while
            // its close stays above it. Example: envelope 100, low 99.5, open 100.2, close 100.8.
            var LongEntryCond1 = (_c[index] > _o[index]) && (_c[index] > LC[index] && _l[index] <= LC[index]);
            // Two-bar formation. index + 1 is read as the bar before the current one, matching "1
            // bar ago" in the description. The prior bar must close below its open and touch or
            // pierce the lower envelope; the current bar closes up, above the envelope and above
            // the prior open.
            var LongEntryCond2 = (_c[index] > _o[index]) && (_c[index] > LC[index]) && (_c[index] > _o[index + 1] && _c[index + 1] < _o[index + 1]) && (_l[index + 1] <= LC[index + 1]);

            // Either formation is enough, so a bar that satisfies both produces a single long
            // setup.
            LongSetup[index] = LongEntryCond1 || LongEntryCond2;

            // Mirror of the long one-bar formation at the upper envelope, using a down bar whose
            // high reaches the envelope.
            var ShortEntryCond1 = (_c[index] < _o[index]) && (_c[index] < UC[index] && _h[index] >= UC[index]);
            // Mirror of the two-bar formation. The prior bar must be an up bar touching the upper
            // envelope, and the current close must be below the prior open.
            var ShortEntryCond2 = (_c[index] < _o[index]) && (_c[index] < UC[index]) && (_c[index] < _o[index + 1] && _c[index + 1] > _o[index + 1]) && (_h[index + 1] >= UC[index + 1]);

            ShortSetup[index] = ShortEntryCond1 || ShortEntryCond2;


            // In always-in-the-market mode the setup is filtered against the opposite setup, so
            // both setups must be computed for this index before this line.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Applied after the signal-method choice so that a bar with no close never emits a
            // signal in either mode. A NaN close makes every comparison false, but the filtered
            // always-in-market result is forced false here as well.
            LongSignal[index] = If(double.IsNaN(_c[index]), false, LongSignal[index]);
            // Same rule for shorts.
            ShortSignal[index] = If(double.IsNaN(_c[index]), false, ShortSignal[index]);


            // Must run after the NaN guard so triggers are built from the final signals.
            SetBuySellTriggers(index);
        }
    }
}
