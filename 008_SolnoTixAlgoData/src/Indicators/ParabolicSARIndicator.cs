/*
 * Computes Wilder's Parabolic SAR as points on the price chart and carries its state from bar to
 * bar in series. CalcStatus holds the trend mode, HH and LL the extreme high and low, and AF the
 * acceleration factor. Each call copies the previous bar's status into _calcStatusValue, and the
 * mode checks read that copy. Until a 13-bar simple average of closes exists, SR is NaN. After
 * that the trend is seeded from the close against that average, and then advanced, reversed or
 * clamped on each bar.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Parabolic SAR", "{C977323B-3691-43DE-8CEC-E48BC3445696}",
        IsOverlay = true, Format = "Parabolic SAR (%Step%,%Maximum%) = %SR%",
        Description = "\nParabolic SAR\n\nOverview\n\nThe Parabolic Time/Price System, developed by Welles Wilder, is used to set trailing price stops and is usually referred to as the \"SAR\" (stop-and-reversal). This indicator is explained thoroughly in Wilder's book, New Concepts in Technical Trading Systems.\n\nInterpretation\n\nThe Parabolic SAR provides excellent exit points. You should close long positions when the price falls below the SAR and close short positions when the price rises above the SAR.\n\nIf you are long (i.e., the price is above the SAR), the SAR will move up every day, regardless of the direction the price is moving. The amount the SAR moves up depends on the amount that prices move.\n\t\t\n"
        )]

    public class ParabolicSARIndicator : Indicator
    {
        /// <summary>
        /// Step is both the starting acceleration factor and the amount it grows at each new trend
        /// extreme; Maximum caps the factor.
        /// </summary>
        [Parameter("Step", ParameterType.Double, DefaultValue = 0.02, MinValue = 0.001, MaxValue = 0.1)]
        public double Step { get; set; }

        [Parameter("Maximum", ParameterType.Double, DefaultValue = 0.2, MinValue = 0.01, MaxValue = 1)]
        public double Maximum { get; set; }

        [Output("(PSAR)", Style = LineStyle.Points, Color = OutputColor.Purple, Thickness = 2 )]
        public IIndicatorDataSeries SR { get; set; }
        public IIndicatorDataSeries HH { get; set; }
        public IIndicatorDataSeries LL { get; set; }
        public IIndicatorDataSeries CalcStatus { get; set; }
        public IIndicatorDataSeries AF { get; set; }

        /// <summary>
        /// Status codes stored in CalcStatus as doubles: 1 is an up trend with SAR below price, -1
        /// a down trend with SAR above it, and -100 means the seeding average is not yet available.
        /// </summary>
        private const int StHighMode = 1;
        private const int StLowMode = -1;
        private const int StInitNotCalced = -100;

        private IDataSeries _lSeries;
        private IDataSeries _hSeries;
        private IDataSeries _cSeries;
        /// <summary>
        /// This is the previous bar's status. It is not updated when this bar's status changes, so
        /// the mode checks always describe the trend as it stood before this bar.
        /// </summary>
        private double _calcStatusValue;

        protected override void OnInitialize()
        {
            _lSeries = CreateSeries(DataSeriesType.Low);
            _hSeries = CreateSeries(DataSeriesType.High);
            _cSeries = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            SR[index] = 0;
            _calcStatusValue = CalcStatus[index + 1];

            // NaN means there is no earlier state, as on the first bar processed. Both that case
            // and the not-calculated code go through seeding.
            if (double.IsNaN(_calcStatusValue) || IsNotCalced())
            {
                var ma = All.Mov(index, _cSeries, 13, MovingAverageType.Simple);
                if (double.IsNaN(ma))
                {
                    this.CalcStatus[index] = StInitNotCalced;
                    this.AF[index] = this.Step;
                    // On the very first bar, HH and LL start from that bar. On later warm-up bars
                    // they widen, so they span the whole warm-up range when the trend is seeded.
                    DefineHhll(index, double.IsNaN(_calcStatusValue));
                    SR[index] = double.NaN;
                    return;
                }

                this.AF[index] = this.Step;
                // A close above the average starts an up trend, with SAR at the lowest low of the
                // warm-up range. Otherwise a down trend starts, with SAR at the highest high.
                if (ma < _cSeries[index])
                {
                    CalcStatus[index] = StHighMode;
                    SR[index] = this.LL[index + 1];
                }
                else
                {
                    this.CalcStatus[index] = StLowMode;
                    this.SR[index] = this.HH[index + 1];
                }
                this.DefineHhll(index, true);
            }
            else
            {
                var prevSr = SR[index + 1];
                var prevAf = this.AF[index + 1];
                var curLow = this._lSeries[index];
                var curHigh = this._hSeries[index];
                double extreme = 0;

                if (IsLowMode())
                {
                    extreme = this.LL[index + 1];
                    if (curLow < extreme)
                    {
                        extreme = curLow;
                        // Each new extreme raises the factor by Step, up to Maximum. With a Step
                        // of 0.02 and a Maximum of 0.2, a factor of 0.19 would become 0.21 and is
                        // capped at 0.2.
                        prevAf = prevAf + this.Step > this.Maximum ? Maximum : prevAf + this.Step;
                    }
                }
                else if (IsHighMode())
                {
                    extreme = this.HH[index + 1];
                    if (curHigh > extreme)
                    {
                        extreme = curHigh;
                        prevAf = prevAf + this.Step > this.Maximum ? Maximum : prevAf + this.Step;
                    }
                }

                // SAR moves toward the extreme by the factor times the gap. A previous SAR of 100,
                // an extreme of 110 and a factor of 0.04 give 100.4.
                this.SR[index] = (extreme - prevSr) * prevAf + prevSr;

                // A reversal happens when price crosses the previous SAR. The mode flips, the
                // factor resets to Step, and SAR restarts at the old trend's extreme: LL when a
                // down trend turns up, HH when an up trend turns down.
                if (IsLowMode() && curHigh > prevSr || IsHighMode() && curLow < prevSr)
                {
                    this.AF[index] = this.Step;
                    this.CalcStatus[index] = IsLowMode() ? StHighMode : StLowMode;
                    this.SR[index] = IsLowMode() ? this.LL[index + 1] : this.HH[index + 1];
                    this.DefineHhll(index, true);
                }
                else
                {
                    var prevLowIndicator = this._lSeries[index + 1];
                    var prevHiddenIndicator = this._hSeries[index + 1];
                    if (!double.IsNaN(prevLowIndicator) && !double.IsNaN(prevHiddenIndicator))
                    {
                        // SAR may not move into the last two bars' range. In a down trend it is
                        // raised to the higher of this bar's and the previous bar's highs if that
                        // high reaches it; in an up trend it is lowered to the lower of the two
                        // lows. The check is skipped if a previous value is NaN.
                        if (IsLowMode() && Math.Max(curHigh, prevHiddenIndicator) >= this.SR[index] ||
                            IsHighMode() && Math.Min(curLow, prevLowIndicator) <= this.SR[index])
                        {
                            this.SR[index] = IsLowMode()
                                ? Math.Max(curHigh, prevHiddenIndicator)
                                : Math.Min(curLow, prevLowIndicator);
                        }
                    }

                    this.AF[index] = prevAf;
                    this.DefineHhll(index, false);
                    this.CalcStatus[index] = _calcStatusValue;
                }
            }

            // A bar with no close gets no SAR point, even though its state has been advanced.
            if (!double.IsNaN(SR[index]) && double.IsNaN(_cSeries[index]))
            {
                SR[index] = double.NaN;
            }
        }

        private bool IsLowMode()
        {
            return (int)_calcStatusValue == StLowMode;
        }

        private bool IsHighMode()
        {
            return (int)_calcStatusValue == StHighMode;
        }

        private bool IsNotCalced()
        {
            return (int)_calcStatusValue == StInitNotCalced;
        }

        /// <summary>
        /// With startTrend true, HH and LL reset to this bar's high and low. With false, they keep
        /// the higher high and the lower low against the previous bar's values.
        /// </summary>
        private void DefineHhll(int index, bool startTrend)
        {
            if (startTrend)
            {
                HH[index] = _hSeries[index];
                LL[index] = _lSeries[index];
            }
            else
            {
                HH[index] = _hSeries[index] > HH[index + 1] ? _hSeries[index] : HH[index + 1];
                LL[index] = _lSeries[index] < LL[index + 1] ? _lSeries[index] : LL[index + 1];
            }
        }
    }
}
