/*
 * Computes the Ichimoku lines plus four cloud-fill series for each bar. OnInitialize binds the
 * high, low and close series once, and OnCalculate then fills every output at one index per call,
 * reading index + n as the bar n steps back. Midpoints of the highest high and lowest low over
 * three windows give TS, KS and the unshifted SSATmp and SSBTmp. SSA and SSB copy those values
 * KSPr - 1 bars forward in time, and CS copies the close KSPr - 1 bars back. The Kumo series
 * alternate between SSA and SSB from bar to bar while one span stays above the other.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Calculates the Ichimoku Kinko Hyo.
    /// </summary>
    [Attributes.IndicatorAttribute("Ichimoku Kinko Huo", "{86D8E573-03CC-4534-BFA3-4B8C5E6207F2}", Format = "Ichimoku Kinko Huo (%TSpr%,%KSPr%,%SSBPr%)\nTS = %TS%, KS = %KS%, CS = %CS%\nSSA = %SSA%, SSB = %SSB%", IsOverlay = true,
    Description = @"
Ichimoku Kinko Huo

Overview

The Ichimoku Kinko Hyo Japanese charting technique was developed before World War II by a Japanese newspaper writer with the pen name of Ichimoku Sanjin. The word Ichimoku can be translated to mean ""a glance"" or ""one look"". Kinko translates into ""equilibrium"" or ""balance"", and Hyo is the Japanese word for ""chart"". Thus, Ichimoku Kinko Hyo simply means, ""a glance at an equilibrium chart"". Ichimoku charts attempt to identify the probably direction of price and help the trader to determine the most suitable times to enter and/or exit the market.

Calculation 

The Ichimoku chart consists of five lines constructed using only the midpoints of previous highs and lows. The five lines are calculated as follows: 

1) Tenkan-Sen = Conversion Line = (Highest High + Lowest Low) / 2, for the past 9 periods 

2) Kijun-Sen = Base Line = (Highest High + Lowest Low) / 2, for the past 26 periods 

3) Chikou Span = Lagging Span = Today's closing price plotted 26 periods behind 

4) Senkou Span A = Leading Span A = (Tenkan-Sen + Kijun-Sen) / 2, plotted 26 periods ahead 

5) Senkou Span B = Leading Span B = (Highest High + Lowest Low) / 2, for the past 52 periods, plotted 26 periods ahead 

Kumo = Cloud = area between Senkou Span A and B 

Interpretation 

A bullish signal is issued when the Tenkan-Sen crosses the Kijun-Sen from below. A bearish signal is issued when the Tenkan-Sen crosses the Kijun-Sen from above. However, there are different levels of strength for the buy and sell signals of an Ichimoku chart. 

If a bullish crossover signal occurs above the Kumo (or clouds), it is considered a very strong buy signal. In contrast, a bearish crossover signal that occurs below the Kumo is considered a very strong sell signal. 

If a bullish or bearish crossover signal takes place within the Kumo (or clouds) it's considered an average or medium strength buy or sell signal.

A bullish crossover that occurs below the Kumo (or clouds) is considered a weak buy signal while a bearish crossover that occurs above the Kumo is considered a weak sell signal.

Additionally, support and resistance levels can be predicted by the presence of Kumo (or clouds). The Kumo can also be used to help identify the prevailing trend of the market. If the price is above the Kumo, the prevailing trend is said to be up; if the price is below the Kumo, the prevailing trend is said to be down. 

Lastly, the Chikou Span (or Lagging Span) can also be used to determine the strength of the buy or sell signal. If the Chikou Span is below the closing price for 26 periods ago and a sell signal is issued, then the strength is to the downside, otherwise it is considered a weak sell signal. Conversely, if there is a buy signal and the Chikou Span is above the price for 26 periods ago, then the strength is to the upside, otherwise it can be considered a weak buy signal.
")]
    public class IchimokuKinkoHuoIndicator : Indicator
    {
        #region Fields
        // Price series bound in OnInitialize and read on every OnCalculate call; _c feeds only CS.
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;
        #endregion

        #region Parameters
        [Parameter("Tenkan-Sen", Enums.ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int TSpr { get; set; }

        // KSPr sets the window for KS and also the KSPr - 1 bar shift used by SSA, SSB and CS, so
        // changing it moves those lines as well.
        [Parameter("Kijun-Sen", Enums.ParameterType.Integer, DefaultValue = 26, MinValue = 0)]
        public int KSPr { get; set; }

        [Parameter("Senkou Span B", Enums.ParameterType.Integer, DefaultValue = 52, MinValue = 1)]
        public int SSBPr { get; set; }
        #endregion

        #region Index
        [Attributes.OutputAttribute("(Senkou Span A)", Style = Enums.LineStyle.Solid, Color = Enums.OutputColor.Blue)]
        public IIndicatorDataSeries SSA { get; set; }

        [Attributes.OutputAttribute("Senkou Span B)", Style = Enums.LineStyle.Solid, Color = Enums.OutputColor.Black)]
        public IIndicatorDataSeries SSB { get; set; }

        [Attributes.OutputAttribute("(Tenkan-Sen)", Color = Enums.OutputColor.Red, Thickness = 2)]
        public IIndicatorDataSeries TS { get; set; }

        [Attributes.OutputAttribute("(Kijun-Sen)", Color = Enums.OutputColor.LightBlue, Thickness = 2)]
        public IIndicatorDataSeries KS { get; set; }

        [Attributes.OutputAttribute("(Chinkou Span)", Color = Enums.OutputColor.Teal, Thickness = 2)]
        public IIndicatorDataSeries CS { get; set; }

        [Attributes.OutputAttribute("(Kumo Up)", Style = Enums.LineStyle.Solid, Color = Enums.OutputColor.PaleCyan)]
        public IIndicatorDataSeries KumoUp { get; set; }

        [Attributes.OutputAttribute("(Kumo Up)", Style = Enums.LineStyle.Solid, Color = Enums.OutputColor.PaleCyan)]
        public IIndicatorDataSeries Kumo_Up { get; set; }

        [Attributes.OutputAttribute("(Kumo Down)", Style = Enums.LineStyle.Solid, Color = Enums.OutputColor.LightRed)]
        public IIndicatorDataSeries KumoDown { get; set; }

        [Attributes.OutputAttribute("(Kumo Down)", Style = Enums.LineStyle.Solid, Color = Enums.OutputColor.LightRed)]
        public IIndicatorDataSeries Kumo_Down { get; set; }

        // Unshifted span values with no output attribute; SSA and SSB read them back at index +
        // KSPr - 1.
        public IIndicatorDataSeries SSATmp { get; set; }
        public IIndicatorDataSeries SSBTmp { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
            _l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
            _c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Midpoint of the TSpr-bar extremes: a highest high of 110 and a lowest low of 100
            // give 105. KS on the next line applies the same formula over KSPr bars.
            TS[index] = (All.HHV(_h, index, TSpr) + All.LLV(_l, index, TSpr)) / 2;
            KS[index] = (All.HHV(_h, index, KSPr) + All.LLV(_l, index, KSPr)) / 2;

            SSATmp[index] = (TS[index] + KS[index]) / 2;
            // Reads the value stored KSPr - 1 bars back, so this bar shows the span computed then;
            // with the default 26 the shift is 25 bars. The result depends on an earlier call
            // having filled that older slot.
            SSA[index] = SSATmp[index + (KSPr - 1)];

            SSBTmp[index] = (All.HHV(_h, index, SSBPr) + All.LLV(_l, index, SSBPr)) / 2;
            // SSB takes the same KSPr - 1 shift as SSA, not one based on SSBPr, so both spans line
            // up on the same bar.
            SSB[index] = SSBTmp[index + (KSPr - 1)];
            // Writes into an older slot instead of the current one: today's close lands KSPr - 1
            // bars back, which draws the lagging line.
            CS[index + (KSPr - 1)] = _c[index];

            // The first If argument tests SSA > SSB, and NaN is the last argument. The middle
            // argument alternates: KumoUp takes SSA when Equal finds that last bar's value was
            // SSB, and takes SSB otherwise. Kumo_Up keys the same flip on SSA. For example, KumoUp
            // values SSB, SSA, SSB on three bars pair with Kumo_Up values SSA, SSB, SSA, so
            // together the two series reach both edges of the cloud.
            KumoUp[index] = If((SSA[index] > SSB[index]), If((KumoUp[index + 1].Equal(SSB[index + 1])), SSA[index], SSB[index]), double.NaN);
            Kumo_Up[index] = If((SSA[index] > SSB[index]), If((Kumo_Up[index + 1].Equal(SSA[index + 1])), SSB[index], SSA[index]), double.NaN);

            // Same alternation for bars where SSB is above SSA. When the spans are equal, neither
            // the > test nor the < test passes, so all four Kumo series get their NaN argument on
            // that bar.
            KumoDown[index] = If((SSA[index] < SSB[index]), If((KumoDown[index + 1].Equal(SSB[index + 1])), SSA[index], SSB[index]), double.NaN);
            Kumo_Down[index] = If((SSA[index] < SSB[index]), If((Kumo_Down[index + 1].Equal(SSA[index + 1])), SSB[index], SSA[index]), double.NaN);

        }
    }
}
