/*
 * Builds the Ichimoku lines from rolling midpoints of the highest high and lowest low, and shades
 * the cloud between the two leading spans. OnCalculate runs once per bar, and higher indexes are
 * older bars. The midpoints are written at index, the leading spans read midpoints stored KSPr - 1
 * bars earlier, and the lagging span writes the current close into an older slot. Four Kumo series
 * draw only while one span is above the other, switching between the two spans bar by bar to fill
 * the band.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Ichimoku Kinko Huo", "{86D8E573-03CC-4534-BFA3-4B8C5E6207F2}", Format = "Ichimoku Kinko Huo (%TSpr%,%KSPr%,%SSBPr%)\r\nTS = %TS%, KS = %KS%, CS = %CS%\r\n" +
        "SSA = %SSA%, SSB = %SSB%", IsOverlay = true, Description = @"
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
        // ReSharper disable UnusedAutoPropertyAccessor.Global

        [Parameter("Tenkan-Sen", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int TSpr { get; set; }
        // KSPr is both the Kijun-Sen lookback and the shift used for SSA, SSB and CS; with the
        // default of 26, the shift is 25 slots.
        [Parameter("Kijun-Sen", ParameterType.BarsForward, DefaultValue = 26, MinValue = 0)]
        public int KSPr { get; set; }
        [Parameter("Senkou Span B", ParameterType.Integer, DefaultValue = 52, MinValue = 1)]
        public int SSBPr { get; set; }

        [Output("(Senkou Span A)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries SSA { get; set; }
        [Output("Senkou Span B)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black)]
        public IIndicatorDataSeries SSB { get; set; }
        [Output("(Tenkan-Sen)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries TS { get; set; }
        [Output("(Kijun-Sen)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries KS { get; set; }
        [Output("(Chinkou Span)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries CS { get; set; }

        [Output("(Kumo Up)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries KumoUp { get; set; }
        // Kumo_Up and Kumo_Down reuse the labels and colours of KumoUp and KumoDown. Each pair
        // runs in opposite phase, so both spans are touched on every cloud bar.
        [Output("(Kumo Up)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries Kumo_Up { get; set; }
        [Output("(Kumo Down)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Pink)]
        public IIndicatorDataSeries KumoDown { get; set; }
        [Output("(Kumo Down)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Pink)]
        public IIndicatorDataSeries Kumo_Down { get; set; }

        // These hold the unshifted span values as series, so the displaced reads in OnCalculate
        // can reach earlier bars.
        public IIndicatorDataSeries SSATmp { get; set; }
        public IIndicatorDataSeries SSBTmp { get; set; }

        // ReSharper restore UnusedAutoPropertyAccessor.Global

        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // For example, with TSpr 9, a highest high of 110 and a lowest low of 100 over the
            // last 9 bars give a TS of 105.
            TS[index] = (All.HHV(_h, index, TSpr) + All.LLV(_l, index, TSpr))/2;
            KS[index] = (All.HHV(_h, index, KSPr) + All.LLV(_l, index, KSPr))/2;
            SSATmp[index] = (TS[index] + KS[index])/2;
            // Reads the value computed KSPr - 1 bars earlier, since index + KSPr - 1 is older,
            // which plots each span value ahead of the bar it came from; SSB below works the same
            // way.
            SSA[index] = SSATmp[index + (KSPr - 1)];

            SSBTmp[index] = (All.HHV(_h, index, SSBPr) + All.LLV(_l, index, SSBPr))/2;
            SSB[index] = SSBTmp[index + (KSPr - 1)];

            // Writes forward into an older slot instead of reading back, so each bar's close
            // appears KSPr - 1 bars to the left of it.
            CS[index + (KSPr - 1)] = _c[index];

            // On bars where SSA is above SSB, KumoUp takes SSA if its previous value matched the
            // previous SSB, and SSB otherwise, so it zigzags between the spans. NaN on other bars
            // leaves a gap.
            KumoUp[index] = If(SSA[index] > SSB[index],
                               If(LogicalExtension.Equal(KumoUp[index + 1], SSB[index + 1]), SSA[index], SSB[index]),
                               double.NaN);

            // This is the same toggle started from the other span: if the previous value matched
            // the previous SSA it takes SSB, otherwise SSA.
            Kumo_Up[index] = If(SSA[index] > SSB[index],
                               If(LogicalExtension.Equal(Kumo_Up[index + 1], SSA[index + 1]), SSB[index], SSA[index]),
                               double.NaN);

            // The down pair repeats both toggles for bars where SSB is above SSA. When the spans
            // are equal, all four series get NaN.
            KumoDown[index] = If(SSA[index] < SSB[index],
                                 If(LogicalExtension.Equal(KumoDown[index + 1], SSB[index + 1]), SSA[index], SSB[index]),
                                 double.NaN);

            Kumo_Down[index] = If(SSA[index] < SSB[index],
                                 If(LogicalExtension.Equal(Kumo_Down[index + 1], SSA[index + 1]), SSB[index], SSA[index]),
                                 double.NaN);
        }
    }
}
