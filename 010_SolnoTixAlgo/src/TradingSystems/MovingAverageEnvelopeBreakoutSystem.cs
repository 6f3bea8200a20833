/*
 * Produces breakout signals when the close moves past an upper or lower moving average envelope,
 * optionally waiting for a confirming close beyond the breakout bar's extreme. OnInitialize
 * configures the envelope indicator from the parameters and creates close, high and low series,
 * and OnCalculate then runs once per bar index. The long and short halves mirror each other: each
 * writes a raw cross flag, a confirmation level series and a setup flag. The setups feed
 * LongSignal and ShortSignal either directly or through All.SignalRemove, depending on SDS. Each
 * series must be written at index before the later helpers read it at that same index.
 */
using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(DisplayName = "Moving Average Envelope Breakout System",
        ID = "{55ABD068-6205-4858-AABB-468BE7DBD432}", IsOverlay = true,

        Format = "Moving Average Envelope Breakout System\r\n" +
        "UE / MA / LE (%Pr%,%Tpr%,%Mt%,%VShift%,%HShift%,%EType%,%Prcnt%,%Pips%) = %UC% / %MA% / %LC%",

        Description =
            @"
Overview

This trading system uses the Moving Average Envelope to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper MA Envelope; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower MA Envelope; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
		
" )]

    public class MovingAverageEnvelopeBreakoutSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Created in OnInitialize. UC, MA and LC read through it, so they can be used only after
        /// that call.
        /// </summary>
        MovingAverageEnvelopeIndicator _indicator;
        IDataSeries _c;
        IDataSeries _h;
        IDataSeries _l;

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

        [Parameter("Require Price Confirmation of Breakout?", ParameterType = ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }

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

        /// <summary>
        /// Holds a breakout bar's high only while confirmation is on and the breakout is recent,
        /// and NaN at every other index. The close is tested against this series for the confirming
        /// cross.
        /// </summary>
        [Output("Long Signal PCL", Style = LineStyle.Points, Thickness = 2, Color = SolnoTix.Algo.Enums.OutputColor.DarkGreen)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Style = LineStyle.Points, Thickness = 2, Color = SolnoTix.Algo.Enums.OutputColor.DarkPink)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        #endregion

        #region Triggers

        [Trigger(Name = "Long Signal")]
        [Graphics(SolnoTix.Algo.Enums.Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
        [Alert("Long signal detected! Price has broken out above the Upper MA Envelope.", "others")]
        public override ITriggerDataSeries LongSignal
        {
            get { return base.LongSignal; }
            set { base.LongSignal = value; }
        }


        [Trigger(Name = "Short Signal")]
        [Graphics(SolnoTix.Algo.Enums.Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
        [Alert("Short signal detected! Price has broken out below the Lower MA Envelope.", "others")]
        public override ITriggerDataSeries ShortSignal
        {
            get { return base.ShortSignal; }
            set { base.ShortSignal = value; }
        }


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
        }

        protected override void OnCalculate(int index)
        {
            #region Logic

            // Written before the next two lines because All.BarsSince and the predicate passed to
            // All.ValueWhen both read LongEntryCond1, including at this index.
            LongEntryCond1[index] = All.Cross(_c, UC, index);
            // A bar count of 0, 1 or 2 since the latest LongEntryCond1 passes, and a count of 3 or
            // more fails. This window decides whether a confirmation can still count.
            bool entrycond2 = All.BarsSince(LongEntryCond1, index) <= 2;
            // If is an ordinary method, so All.ValueWhen is evaluated even when the NaN branch is
            // chosen. The level is the _h value at a bar where the LongEntryCond1 predicate held,
            // selected by All.ValueWhen with the argument 1.
            LongEntryCond3_PCL[index] = If(entrycond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
            // Outside the window, or with confirmation off, the level at this index is NaN, and
            // the close is compared against that.
            bool entrycond3 = All.Cross(_c, LongEntryCond3_PCL, index);

            // Without confirmation, the raw cross is the setup. With confirmation, the setup needs
            // both a recent breakout and the close crossing the level; for example, entrycond2
            // false gives false whatever entrycond3 is.
            LongSetup[index] = PriceConfirmation == YesNo.No ? LongEntryCond1[index] : !entrycond2 ? false : entrycond3;


            // LC is the first argument here, the reverse of the long cross, so this flags the
            // close moving the opposite way through the lower envelope.
            ShortEntryCond1[index] = All.Cross(LC, _c, index);
            bool shortentrycond2 = All.BarsSince(ShortEntryCond1, index) <= 2;
            // The short side takes its level from the low of the breakout bar (_l), mirroring the
            // high used on the long side.
            ShortEntryCond3_PCL[index] = If(shortentrycond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
            bool shortentrycond3 = All.Cross(ShortEntryCond3_PCL, _c, index);

            // Same three-way choice as LongSetup, using the short-side flags.
            ShortSetup[index] = PriceConfirmation == YesNo.No ? ShortEntryCond1[index] : !shortentrycond2 ? false : shortentrycond3;



            // Both branch values are computed before If chooses, so All.SignalRemove runs on every
            // bar, and in AlertForAll mode its result is discarded. The short line passes the
            // setups in the opposite order.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Runs only after both signals for this index are final.
            SetBuySellTriggers(index);

            #endregion
        }
    }
}
