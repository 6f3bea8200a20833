/*
 * Computes a QQE-style oscillator for each bar. It builds an RSI from Wilders-smoothed gains and
 * losses of the chosen price, applies a further moving average to that RSI, and adds two trailing
 * bands placed a multiple of a doubly smoothed RSI range away from it. OnInitialize binds the
 * price series once. OnCalculate then fills every series at the given index and reads earlier bars
 * of the same series through the All helpers, so results depend on earlier indexes having been
 * calculated first. Both bands follow the same rule and differ only in their multiplier and their
 * own history series.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// The Format placeholders put parameter and output values into the legend, and the two
    /// LevelLine attributes draw dashed reference lines at 70 and 30 on the oscillator's 0–100
    /// scale.
    /// </summary>
    [Indicator("Quantitative Qualitative Estimation", "{01ef5b04-3348-43e7-94ca-f0efbec97178}",
        Format = "QQE (%rsiprice%,%rsiperiods%,%SF%,%ST%,%atrperiods%,%atrsmperiods%,%fastatrmult%,%slowatrmult%)\nRSI = %RSIndex%, ATR FTL = %FastAtrRsiTL%, ATR STL = %SlowAtrRsiTL%",
        IsOverlay = false, Description = _description)]
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class QuantitativeQualitativeEstimationIndicator : Indicator
    {
        /// <summary>
        /// Help text given to the Indicator attribute's Description; the calculation never reads
        /// it.
        /// </summary>
        private const string _description = "\nQuantitative Qualitative Estimation\n\nOverview\n\nThe origin of the Quantitative Qualitative Estimation (QQE) indicator is currently unknown.\n\nConstruction\n\nThe QQE indicator consists of a smoothed Relative Strength Index (RSI) indicator and two volatility-based trailing levels (fast and slow). The Fast Trailing Level (TL) and Slow TL are constructed by calculating the ATR of the smoothed RSI over n-periods and then further smoothing the ATR using an additional n-periods Wilders smoothing function. This smoothed ATR of RSI is then multiplied by the Fast and Slow ATR Multipliers to calculate the final Fast and Slow Trailing Levels.\n\nInterpretation\n\nThere are several different methods in which the QQE can be used to generate trading signals. Here are few of the more common techniques:\n\nCrossovers: 1) RSI / Fast ATR TL or Slow ATR TL Crossover: A buy signal occurs when the RSI crosses above the Fast ATR TL or Slow ATR TL and a sell signal occurs when RSI crosses below the Fast ATR TL or Slow ATR TL. 2) RSI / 50-level Crossover: When the RSI crosses above 50 a buy signal is given. Alternatively, when the RSI crosses below 50 a sell signal is given. 3) Fast ATR TL / Slow ATR TL Crossover: A buy signal occurs when the Fast ATR TL crosses above the Slow ATR TL and a sell signal occurs when Fast ATR TL crosses below the Slow ATR TL.\n\nDivergence: Looking for divergences between the QQE indicator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the QQE; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the QQE.\n\nOverbought/Oversold Conditions: Much like the original RSI (and other oscillators), the QQE indicator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the QQE being greater than or equal to the 70% level while an oversold condition is generally described as the QQE being less than or equal to the 30% level. Trades can be generated when any of the QQE outputs (RSI, Fast ATR TL or Slow ATR TL) crosses these levels. When the RSI, Fast ATR TL or Slow ATR TL crosses above 30 a buy signal is given. Alternatively, when the RSI, Fast ATR TL or Slow ATR TL crosses below 70 a sell signal is given.\n\nImplementation\n\nThe RSI Price, RSI Periods, RSI Smoothing Periods, RSI Smoothing Type, ATR Periods, Wilders ATR Smoothing Periods, Fast ATR TL Multiplier, and Slow ATR TL Multiplier have been parameterized to allow the user full customization of the QQE indicator. The RSI is plotted as a solid blue line; The Fast ATR TL line is plotted as a dashed dark blue line; The Slow ATR TL line is plotted as a dashed dark red line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 70/30 levels.\n";

        /// <summary>
        /// Price series selected by RsiPrice. It is bound in OnInitialize and read at the start of
        /// every bar's RSI step.
        /// </summary>
        private IDataSeries _rsiPrice;

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPrice { get; set; }
        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RsiPeriods { get; set; }
        /// <summary>
        /// Sf and St set the period and type of the moving average applied to the raw RSI before it
        /// becomes the plotted RsIndex.
        /// </summary>
        [Parameter("RSI Smoothing Periods", ParameterType.Integer, DefaultValue = 2)]
        public int Sf { get; set; }
        [Parameter("RSI Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType St { get; set; }
        /// <summary>
        /// AtrPeriods smooths the bar-to-bar RSI range, and AtrsmPeriods smooths that result again,
        /// so the band distance passes through two Wilders steps.
        /// </summary>
        [Parameter("ATR Periods", ParameterType.Integer, DefaultValue = 14)]
        public int AtrPeriods { get; set; }
        [Parameter("Wilders ATR Smoothing Periods", ParameterType.Integer, DefaultValue = 14)]
        public int AtrsmPeriods { get; set; }
        /// <summary>
        /// Multipliers applied to the doubly smoothed range; with the defaults the slow band sits
        /// 4.236 / 2.618, about 1.62 times, further from RSI than the fast band.
        /// </summary>
        [Parameter("Fast ATR TL Multiplier", ParameterType.Double, DefaultValue = 2.618)]
        public double FastAtrMult { get; set; }
        [Parameter("Slow ATR TL Multiplier", ParameterType.Double, DefaultValue = 4.236)]
        public double SlowAtrMult { get; set; }

        [Output("(RSI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries RsIndex { get; set; }
        [Output("(ATR Fast TL)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries FastAtrRsiTl { get; set; }
        [Output("(ATR Slow TL)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries SlowAtrRsiTl { get; set; }

        /// <summary>
        /// These series have no Output attribute and hold per-bar intermediates whose history the
        /// helpers look back on: RsiR is the price change, Tmp1 and Tmp2 its gain and loss parts,
        /// RsiRs their smoothed ratio, SeriesAux1 the unsmoothed RSI, Tr the RSI range, and AtrRsi
        /// its first smoothing.
        /// </summary>
        public IIndicatorDataSeries RsiR { get; set; }
        public IIndicatorDataSeries Tmp1 { get; set; }
        public IIndicatorDataSeries Tmp2 { get; set; }
        public IIndicatorDataSeries RsiRs { get; set; }
        public IIndicatorDataSeries SeriesAux1 { get; set; }
        public IIndicatorDataSeries Tr { get; set; }
        public IIndicatorDataSeries AtrRsi { get; set; }
        /// <summary>
        /// Prev1 and Prev2 store each bar's prior band value as a series, which lets All.Cross
        /// compare RSI against the band as it stood before this bar.
        /// </summary>
        public IIndicatorDataSeries Prev1 { get; set; }
        public IIndicatorDataSeries Prev2 { get; set; }

        protected override void OnInitialize()
        {
            _rsiPrice = CreateSeries(RsiPrice);
        }

        protected override void OnCalculate(int index)
        {
            // Change of the price against the value All.Ref returns one step back; it feeds the
            // gain/loss split below.
            RsiR[index] = _rsiPrice[index] - All.Ref(_rsiPrice, index, -1);
            // Gains keep a positive change and losses take the size of a negative change, while a
            // zero change puts 0 in both; for example +1.5 gives Tmp1 1.5 and Tmp2 0.
            Tmp1[index] = RsiR[index].Greater(0) == 1.0 ? RsiR[index] : 0;
            Tmp2[index] = RsiR[index].Less(0) == 1 ? Math.Abs(RsiR[index]) : 0;
            // Ratio of Wilders-smoothed gains to Wilders-smoothed losses over RsiPeriods, divided
            // through MathUtility.Div.
            RsiRs[index] = MathUtility.Div(All.Wilders(index, Tmp1, RsiPeriods), All.Wilders(index, Tmp2, RsiPeriods));
            // Maps the ratio onto 0–100: a ratio of 3 gives 100 − 100/4 = 75, a ratio of 1 gives
            // 50, and ratios near 0 give values near 0.
            SeriesAux1[index] = 100 - (100 / (1 + RsiRs[index]));
            // RSI smoothed with Sf periods of type St; this is the plotted line and the input to
            // every band step below.
            RsIndex[index] = All.Mov(index, SeriesAux1, Sf, St);
            double rsiind1Prev = All.Ref(RsIndex, index, -1);
            // When the previous and current RSI are equal, both max and min pick the current
            // value, so the range is 0 either way.
            double max = rsiind1Prev.Greater(RsIndex[index]) == 1.0 ? rsiind1Prev : RsIndex[index];
            double min = rsiind1Prev.Less(RsIndex[index]) == 1 ? rsiind1Prev : RsIndex[index];
            // One-bar RSI move as a non-negative size; RSI going 55 then 60 gives 5.
            Tr[index] = max - min;
            AtrRsi[index] = All.Wilders(index, Tr, AtrPeriods);
            // Second Wilders pass over the smoothed range; each multiplier scales this value into
            // a band distance.
            double multAux = All.Wilders(index, AtrRsi, AtrsmPeriods);
            double dfast = multAux * FastAtrMult;
            // Bands are NaN whenever Count − index is at most twice RsiPeriods. With Count 100 and
            // RsiPeriods 14, index 72 gives 28 and is blanked, while index 71 gives 29 and is
            // calculated.
            bool condition1 = _rsiPrice.Count - index <= RsiPeriods * 2;
            // The prior band value is read before FastAtrRsiTl[index] is overwritten, then copied
            // into Prev1 for the crossing tests.
            double longband1 = All.Prev(FastAtrRsiTl, index, 0);
            Prev1[index] = longband1;
            // If the previous and current RSI are both above the old band, the band moves to RSI −
            // dfast but never below its old value: RSI 55→60, band 50 and dfast 4 give max(50, 56)
            // = 56. If both are below, Math.Min with RSI + dfast keeps the band at or under its
            // old value. Otherwise Cross(RsIndex, Prev1) puts the band dfast below RSI,
            // Cross(Prev1, RsIndex) puts it dfast above RSI, and with neither cross the old band
            // is kept.
            FastAtrRsiTl[index] = !condition1 ? All.Ref(RsIndex, index, -1).Greater(longband1).ToBool() && RsIndex[index].Greater(longband1).ToBool() ? Math.Max(longband1, RsIndex[index] - dfast) : All.Ref(RsIndex, index, -1).Less(longband1).ToBool() && RsIndex[index].Less(longband1).ToBool() ? Math.Min(longband1, RsIndex[index] + dfast) : All.Cross(RsIndex, Prev1, index) ? RsIndex[index] - dfast : All.Cross(Prev1, RsIndex, index) ? RsIndex[index] + dfast : longband1 : double.NaN;

            // The slow band repeats the fast calculation with SlowAtrMult and its own Prev2
            // history, so the two bands never read each other.
            double dslow = multAux * SlowAtrMult;
            double longband2 = All.Prev(SlowAtrRsiTl, index, 0);
            Prev2[index] = longband2;
            // Same branch order as the fast band: both-above ratchets up, both-below ratchets
            // down, then the two crosses, then hold.
            SlowAtrRsiTl[index] = !condition1 ? All.Ref(RsIndex, index, -1).Greater(longband2) == 1.0 && RsIndex[index].Greater(longband2) == 1.0 ? Math.Max(longband2, RsIndex[index] - dslow) : All.Ref(RsIndex, index, -1).Less(longband2) == 1.0 && RsIndex[index].Less(longband2) == 1.0 ? Math.Min(longband2, RsIndex[index] + dslow) : All.Cross(RsIndex, Prev2, index) ? RsIndex[index] - dslow : All.Cross(Prev2, RsIndex, index) ? RsIndex[index] + dslow : longband2 : double.NaN;
        }
    }
}
