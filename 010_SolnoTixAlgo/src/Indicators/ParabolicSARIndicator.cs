/*
 * Computes a parabolic stop-and-reverse level for each bar from high, low and close series and
 * writes it to SR. Each OnCalculate call reads the state saved at index + 1, which this code
 * treats as the bar before: the mode in CalcStatus, the acceleration factor in AF, the trend
 * extremes in HH and LL, and the previous SR. While no 13-bar simple average of close exists, the
 * mode stays "not calculated" and SR is NaN. The first bar that has an average picks a mode by
 * comparing that average with close. After that, each bar moves SR toward the trend extreme,
 * raises AF on every new extreme, and switches mode when price crosses the previous SR.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Parabolic SAR", "{C977323B-3691-43DE-8CEC-E48BC3445696}", IsOverlay = true, Format = "Parabolic SAR (%Step%,%Maximum%) = %SR%", Description = @"
Parabolic SAR

Overview

The Parabolic Time/Price System, developed by Welles Wilder, is used to set trailing price stops and is usually referred to as the ""SAR"" (stop-and-reversal). This indicator is explained thoroughly in Wilder's book, New Concepts in Technical Trading Systems.

Interpretation

The Parabolic SAR provides excellent exit points. You should close long positions when the price falls below the SAR and close short positions when the price rises above the SAR.

If you are long (i.e., the price is above the SAR), the SAR will move up every day, regardless of the direction the price is moving. The amount the SAR moves up depends on the amount that prices move.
		
")]
    public class ParabolicSARIndicator : Indicator
    {
        /// <summary>
        /// Mode codes are kept as doubles in CalcStatus and compared after an int cast. +1 is the
        /// rising trend, where SR sits below price, and -1 is the falling trend, where SR sits
        /// above price. -100 marks warm-up bars, which come before the average exists.
        /// </summary>
        const int StHighMode = +1;
        const int StLowMode = -1;
        const int StInitNotCalced = -100;

        [Parameter("Step", ParameterType.Double, DefaultValue = 0.02, MinValue = 0.001, MaxValue = 0.1)]
        public double Step { get; set; }

        [Parameter("Maximum", ParameterType.Double, DefaultValue = 0.2, MinValue = 0.01, MaxValue = 1)]
        public double Maximum { get; set; }

        [Output("(PSAR)", Color = OutputColor.DarkBlue, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries SR { get; set; }

        /// <summary>
        /// These are unplotted series that carry state from bar to bar. HH and LL hold the highest
        /// high and lowest low since the current trend began, CalcStatus holds the mode code and AF
        /// holds the acceleration factor.
        /// </summary>
        public IIndicatorDataSeries HH { get; set; }
        public IIndicatorDataSeries LL { get; set; }
        public IIndicatorDataSeries CalcStatus { get; set; }
        public IIndicatorDataSeries AF { get; set; }

        private IDataSeries _lSeries;
        private IDataSeries _hSeries;
        private IDataSeries _cSeries;

        /// <summary>
        /// Holds the previous bar's CalcStatus. IsLowMode, IsHighMode and IsNotCalced read this
        /// field, so it must be set before any of them is called.
        /// </summary>
        double _calcStatusValue;

        protected override void OnInitialize()
        {
            _lSeries = this.CreateSeries(DataSeriesType.Low);
            _hSeries = this.CreateSeries(DataSeriesType.High);
            _cSeries = this.CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            SR[index] = 0.0;
            _calcStatusValue = CalcStatus[index + 1];

            // A NaN here means no earlier bar has state yet, which is the first bar processed.
            if (double.IsNaN(_calcStatusValue) || IsNotCalced())
            {
                double t = All.Mov(index, _cSeries, 13, MovingAverageType.Simple);
                if (double.IsNaN(t))
                {
                    CalcStatus[index] = StInitNotCalced;
                    AF[index] = Step;
                    // On the very first bar the extremes start from this bar. On later warm-up
                    // bars they extend the values at index + 1, so HH and LL cover the whole
                    // warm-up span by the time a trend starts.
                    DefineHhll(index, double.IsNaN(_calcStatusValue));
                    SR[index] = double.NaN;
                }
                else
                {
                    AF[index] = Step;

                    // If close is above the average, a rising trend begins and SR starts at the
                    // lowest low gathered so far. Otherwise SR starts at the highest high.
                    if (t < _cSeries[index]) {
                        CalcStatus[index] = StHighMode;
                        SR[index] = LL[index + 1];
                    }
                    else {
                        CalcStatus[index] = StLowMode;
                        SR[index] = HH[index + 1];
                    }

                    DefineHhll(index, true);
                }
            }
            else
            {
                double YSr = SR[index + 1];
                double YAf = AF[index + 1];
                double low = _lSeries[index];
                double high = _hSeries[index];
                double extrem = 0;

                if (IsLowMode())
                {
                    extrem = LL[index + 1];
                    if (low < extrem)
                    {
                        extrem = low;
                        // AF grows by Step on each new extreme and is capped. Example: with Step
                        // 0.02, Maximum 0.2 and YAf 0.19, the sum 0.21 is clipped to 0.2.
                        YAf = (YAf + Step) > Maximum ? Maximum : YAf + Step;
                    }
                }
                else if (IsHighMode())
                {
                    extrem = HH[index + 1];
                    if (high > extrem)
                    {
                        extrem = high;
                        YAf = (YAf + Step) > Maximum ? Maximum : YAf + Step;
                    }
                }

                // SR moves a fraction YAf of the gap toward the extreme. Example: YSr 100, extrem
                // 110 and YAf 0.04 give 100 + 10 × 0.04 = 100.4.
                SR[index] = (extrem - YSr) * YAf + YSr;

                // This is a reversal: price has crossed the previous SR. _calcStatusValue still
                // holds the old mode through the next lines, so the new mode and the new starting
                // SR, which is the extreme of the trend that just ended, are both chosen from the
                // old mode.
                if ((IsLowMode() && high > YSr) ||
                     (IsHighMode() && low < YSr))
                {
                    AF[index] = Step;
                    CalcStatus[index] = IsLowMode() ? StHighMode : StLowMode;
                    SR[index] = IsLowMode() ? LL[index + 1] : HH[index + 1];
                    DefineHhll(index, true);
                }
                else
                {
                    double yLow = _lSeries[index + 1];
                    double yHigh = _hSeries[index + 1];

                    if (!double.IsNaN(yLow) && !double.IsNaN(yHigh))
                    {
                        // Keeps SR outside the range of this bar and the previous one. In low mode
                        // it is raised to the higher of the two highs; in high mode it is lowered
                        // to the lower of the two lows. This check is skipped when the previous
                        // bar's high or low is NaN.
                        if ((IsLowMode() && Math.Max(high, yHigh) >= SR[index]) ||
                (IsHighMode() && Math.Min(low, yLow) <= SR[index]))
                        {
                            SR[index] = IsLowMode() ? Math.Max(high, yHigh) : Math.Min(low, yLow);
                        }
                    }

                    AF[index] = YAf;

                    DefineHhll(index, false);

                    // Without a reversal, the mode is carried forward unchanged.
                    CalcStatus[index] = _calcStatusValue;
                }
            }

            // A bar with no close value is hidden rather than plotted.
            if (!double.IsNaN(SR[index]) && double.IsNaN(_cSeries[index]))
                SR[index] = double.NaN;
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
        /// When startTrend is true, the extremes reset to the current bar's high and low. Otherwise
        /// they extend the running maximum and minimum stored at index + 1.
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
                HH[index] = (_hSeries[index] > HH[index + 1]) ? _hSeries[index] : HH[index + 1];
                LL[index] = (_lSeries[index] < LL[index + 1]) ? _lSeries[index] : LL[index + 1];
            }
        }
    }
}
