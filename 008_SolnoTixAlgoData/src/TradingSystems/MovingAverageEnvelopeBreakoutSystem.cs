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
    /// This trading system uses the Moving Average Envelope to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Signal = Price breaks out above the Upper MA Envelope; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars
    /// 
    /// Short Signal = Price breaks out below the Lower MA Envelope; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars
    /// 
    /// You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an "always in the market" system.
    /// 
    /// Note: This system`s Auto-Trade mode will always attempt to request orders based on the "always in the market" method of generating signals to help ensure that only one position is open at any given time even if the option to "Alert for ALL Signals" is in use.
    ///		
    /// </summary>
    [TradingSystem("Moving Average Envelope Breakout System",
                   "{55ABD068-6205-4858-AABB-468BE7DBD432}",
                   Format = "Moving Average Envelope Breakout System\nUE / MA / LE (%Pr%,%Tpr%,%Mt%,%VShift%,%HShift%,%EType%,%Prcnt%,%Pips%) = %UC% / %MA% / %LC%",
                   IsOverlay = true,
                   Description = @"
Overview

This trading system uses the Moving Average Envelope to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper MA Envelope; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower MA Envelope; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
		
")]
    public class MovingAverageEnvelopeBreakoutSystem : ExtendedTradingSystem
    {
        private MovingAverageEnvelopeIndicator _indicator;
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;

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

        /// <summary>
        /// Choosing Yes changes LongSetup and ShortSetup from the raw breakout to breakout plus a
        /// close beyond the breakout bar's extreme.
        /// </summary>
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }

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
        /// <summary>
        /// Plotted as a histogram so the confirmation level is visible only on bars where it is not
        /// NaN.
        /// </summary>
        [Output("Long Signal PCL", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Green)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        [Trigger("Long Signal")]
        [Alert("Long signal detected! Price has broken out above the Upper MA Envelope.", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected! Price has broken out below the Lower MA Envelope.", "others")]

        public override ITriggerDataSeries ShortSignal { get; set; }

        /// <summary>
        /// Needs its own series because later bars look back at it. The reversal system uses plain
        /// locals instead.
        /// </summary>
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }

        public IIndicatorDataSeries DataBars { get; set; }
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
            // Stored as a series, not a local, because BarsSince and ValueWhen look back over
            // earlier bars of it.
            LongEntryCond1[index] = All.Cross(_c, UC, index);
            // Breakout within the last 2 bars: the breakout bar itself, or 1 or 2 bars after it.
            // This is the confirmation window from the description.
            var LongEntryCond2 = All.BarsSince(LongEntryCond1, index) <= 2;
            // Holds the high of the most recent breakout bar while the window is open and
            // confirmation is on. Otherwise it is NaN, so no confirmation cross can occur outside
            // the window.
            LongEntryCond3_PCL[index] = If(LongEntryCond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
            // The close must cross above that stored breakout high. Example: breakout bar high
            // 1.2050, and a later close moves from 1.2040 to 1.2055 within 2 bars.
            var LongEntryCond3 = All.Cross(_c, LongEntryCond3_PCL, index);

            // Without confirmation the raw breakout is the setup. With confirmation, both the
            // window and the cross above the breakout high are required.
            LongSetup[index] = (PriceConfirmation == YesNo.No) ? LongEntryCond1[index] : (LongEntryCond2 && LongEntryCond3);

            // Mirror of the long side with the operands swapped, so the close crossing below the
            // lower envelope marks the breakout.
            ShortEntryCond1[index] = All.Cross(LC, _c, index);
            var ShortEntryCond2 = All.BarsSince(ShortEntryCond1, index) <= 2;

            // Holds the low of the most recent downside breakout bar, and is NaN outside the 2-bar
            // window or when confirmation is off.
            ShortEntryCond3_PCL[index] = If(ShortEntryCond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
            // The close must cross below that stored low to confirm.
            var ShortEntryCond3 = All.Cross(ShortEntryCond3_PCL, _c, index);

            ShortSetup[index] = (PriceConfirmation == YesNo.No) ? ShortEntryCond1[index] : (ShortEntryCond2 && ShortEntryCond3);

            // In always-in-the-market mode, SignalRemove filters a setup against the opposite
            // setup. LongSetup and ShortSetup must therefore both be computed for this index
            // before this line.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            // Same filter with the roles reversed. The argument order decides which side is being
            // kept.
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Must run after LongSignal and ShortSignal for this index are final.
            SetBuySellTriggers(index);
        }
    }
}
