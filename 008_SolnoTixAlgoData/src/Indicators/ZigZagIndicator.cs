/*
 * Marks swing highs and lows and joins them into a line drawn over price. OnCalculate ignores its
 * index and rescans every time. It looks for the third most recent zigzag point within 100 bars
 * and resumes from there; if it finds none, it clears everything and starts Depth bars short of
 * the oldest bar. A first pass records candidate extremes in LowSeries and HighSeries and prunes
 * weaker ones within Backstep bars. A second pass walks from older to newer bars, alternating lows
 * and highs and moving a point when a more extreme one of the same kind follows. Higher indices
 * are treated as older bars.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute("ZigZag", "{07F5011C-6BE3-463D-AF92-AEDB78DD74DF}", 
        IsOverlay = true,
        Format = "ZigZag (%Depth%) = %Zigzag%",
        Description = @"
ZigZag

Overview

The ZigZag filters out smaller price movements.
A ZigZag set at 5 points (Deviation (points) = 5) will ignore all price movements less than 5 points. Only price movements greater than 5 points will be shown.

ZigZag can be configured with the help of the following parameters:
• Depth – the time in terms of bars to the left that the swing high or swing low must break.
• Deviation (points) – the minimum price change in points that the swing must make.
• Backstep – the minimum number of bars between maximums/minimums.
")]
    public class ZigZagIndicator : Indicator
    {
        /// <summary>
        /// Number of existing zigzag points the resume scan looks for; the last one found becomes
        /// the bar where recalculation restarts.
        /// </summary>
        private const int ExtLevel = 3;

        private IDataSeries _low;
        private IDataSeries _high;

        [ParameterAttribute("Depth", DefaultValue = 12, MinValue = 1, MaxValue = 100)]
        public int Depth
        {
            get;
            set;
        }

        [ParameterAttribute("Deviation (points)", DefaultValue = 5, MinValue = 1, MaxValue = 100)]
        public int Deviation
        {
            get;
            set;
        }

        [ParameterAttribute("Backstep", DefaultValue = 3, MinValue = 1, MaxValue = 100)]
        public int Backstep
        {
            get;
            set;
        }
        
        [OutputAttribute("ZigZag", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red, NoGapsOnNaNValues = true)]
        public IIndicatorDataSeries Zigzag
        {
            get;
            set;
        }

        /// <summary>
        /// HighSeries and LowSeries carry no output attribute. They hold per-bar candidate
        /// extremes, NaN where a bar is not a candidate, and they persist between calls so the
        /// resume step can tell whether its anchor was a high or a low.
        /// </summary>
        public IIndicatorDataSeries HighSeries
        {
            get;
            set;
        }

        public IIndicatorDataSeries LowSeries
        {
            get;
            set;
        }

        private int BarsCount
        {
            get
            {
                return _low.Count;
            }
        }

        protected override void OnInitialize()
        {
            _high = CreateSeries(DataSeriesType.High);
            _low = CreateSeries(DataSeriesType.Low);

            InitializeAll();
        }

        /// <summary>
        /// Clears the zigzag and both candidate series, then returns BarsCount - Depth as the
        /// starting limit for a full recalculation.
        /// </summary>
        private int InitializeAll()
        {
            Zigzag.Clear();
            HighSeries.Clear();
            LowSeries.Clear();

            return BarsCount - Depth;
        }

        protected override void OnCalculate(int index)
        {
            // Nothing is computed while there are fewer than Depth bars, or while Backstep is not
            // smaller than Depth.
            if (BarsCount < Depth || Backstep >= Depth)
            {
                return;
            }

            int limit;
            int whatlookfor = 0;
            int i = 0;
            int curhigh = 0;
            int curlow = 0;
            double curlowval = double.NaN;
            double currhigh = double.NaN;
            double lasthigh = double.NaN;
            double lastlow = double.NaN;
            // Deviation is measured in units of this point size.
            double point = (double)All.SymbolPoint();
            int cnt = 0;

            // The post-increment leaves i one past the last bar checked, so i - 1 below is the bar
            // of the third point found. When fewer than three points exist in range, it is 99.
            for (; cnt < ExtLevel && i < 100; i++)
            {
                if (!double.IsNaN(Zigzag[i]))
                {
                    cnt++;
                }
            }

            if (cnt == 0)
            {
                limit = InitializeAll();
            }
            else
            {
                limit = i - 1;

                // The kind of anchor sets the state the second pass starts in: a low anchor gives
                // 1 and its price, a high anchor gives -1 and its price.
                if (!double.IsNaN(LowSeries[limit]))
                {
                    curlowval = LowSeries[limit]; 
                    whatlookfor = 1;
                }
                else
                {
                    currhigh = HighSeries[limit]; 
                    whatlookfor = -1;
                }

                // All three series are wiped for bars newer than the anchor, so both passes
                // rebuild them.
                for (i = limit - 1; i >= 0; i--)
                {
                    Zigzag[i] = double.NaN;
                    LowSeries[i] = double.NaN;
                    HighSeries[i] = double.NaN;
                }
            }

            for (i = limit; i >= 0; i--)
            {
                double thisval = All.MinPrice(_low, i, Depth, false);

                // A window minimum equal to the one found for the previous, older bar counts as no
                // new low, so a repeated minimum is marked only once.
                if (thisval == lastlow)
                {
                    thisval = double.NaN;
                }
                else
                {
                    lastlow = thisval;

                    // Example: with a point of 0.01 and Deviation 5, a low more than 0.05 above
                    // the window minimum drops the candidate. A bar within that distance still
                    // runs the Backstep pruning even when its own low is not the minimum, though
                    // it is then not marked itself.
                    if ((_low[i] - thisval) > Deviation * point)
                    {
                        thisval = double.NaN;
                    }
                    else
                    {
                        // Clears candidate lows in the Backstep older bars that are higher than
                        // the new minimum, so a deeper low replaces nearby shallower ones.
                        for (int back = 1; back <= Backstep; back++)
                        {
                            int off = (i + back);

                            if ((!double.IsNaN(LowSeries[off])) && (LowSeries[off] > thisval))
                            {
                                LowSeries[off] = double.NaN; 
                            }
                        }
                    }
                }

                // A bar becomes a low candidate only when its own low equals the window minimum
                // that survived the checks above.
                LowSeries[i] = (_low[i] == thisval) ? thisval : double.NaN;
                // The high side mirrors the low logic, using the window maximum and reversed
                // comparisons.
                thisval = All.MaxPrice(_high, i, Depth, false);

                if (thisval == lasthigh)
                {
                    thisval = double.NaN;
                }
                else
                {
                    lasthigh = thisval;

                    if ((thisval - _high[i]) > Deviation * point)
                    {
                        thisval = double.NaN;
                    }
                    else
                    {
                        for (int back = 1; back <= Backstep; back++)
                        {
                            int off = (i + back);

                            if ((!double.IsNaN(HighSeries[off])) && (HighSeries[off] < thisval))
                            {
                                HighSeries[off] = double.NaN;
                            }
                        }
                    }
                }

                HighSeries[i] = (_high[i] == thisval) ? thisval : double.NaN;
            }

            // The first pass used lastlow and lasthigh to track window extremes. They are reset
            // here, or seeded with the anchor price when resuming, because the second pass reuses
            // them as the last confirmed swing prices.
            if (whatlookfor == 0)
            {
                lastlow = double.NaN;
                lasthigh = double.NaN;
            }
            else
            {
                lastlow = curlowval;
                lasthigh = currhigh;
            }

            // Turns candidates into zigzag points. curlow and curhigh hold the bars of the latest
            // low and high points, so a point that gets replaced can be erased.
            for (i = limit; i >= 0; i--)
            {
                switch (whatlookfor)
                {
                    // No point yet: the first candidate starts the line. A bar that is both a high
                    // and a low candidate ends up as a low, because the low check runs second and
                    // overwrites Zigzag[i].
                    case 0:
                        if (!double.IsNaN(lastlow) || !double.IsNaN(lasthigh))
                            continue;

                        if (!double.IsNaN(HighSeries[i]))
                        {
                            lasthigh = _high[i];
                            curhigh = i;
                            whatlookfor = -1;
                            Zigzag[i] = lasthigh;
                        }

                        if (!double.IsNaN(LowSeries[i]))
                        {
                            lastlow = _low[i];
                            curlow = i;
                            whatlookfor = 1;
                            Zigzag[i] = lastlow;
                        }

                        break;
                    case 1:
                        if ((!double.IsNaN(LowSeries[i]))		// This bar is a Low
                            && LowSeries[i] < lastlow			// This Low is lower than the previous Low
                            && double.IsNaN(HighSeries[i]))		// This price is not a "High" price
                        {
                            // Erase the previous point. It wasn't that significant.
                            Zigzag[curlow] = double.NaN;

                            // Set the new point as the current line
                            curlow = i;
                            lastlow = LowSeries[i];
                            Zigzag[i] = lastlow;
                        }

                        // A high-only candidate after a low adds a new point and switches state,
                        // so the line alternates low, high, low.
                        if ((!double.IsNaN(HighSeries[i])) && double.IsNaN(LowSeries[i]))
                        {
                            lasthigh = HighSeries[i];
                            curhigh = i;
                            Zigzag[i] = lasthigh;
                            whatlookfor = -1;
                        }

                        break;
                    // Mirror of case 1 after a high point. Example: a high point of 1.20 at bar
                    // 10, followed by a high-only candidate of 1.25 at bar 8, erases Zigzag[10]
                    // and places the point at bar 8.
                    case -1:
                        if ((!double.IsNaN(HighSeries[i])) && HighSeries[i] > lasthigh && double.IsNaN(LowSeries[i]))
                        {
                            Zigzag[curhigh] = double.NaN;
                            curhigh = i;
                            lasthigh = HighSeries[i];
                            Zigzag[i] = lasthigh;
                        }

                        // A low-only candidate adds a new low point and hands control back to case
                        // 1.
                        if ((!double.IsNaN(LowSeries[i])) && (double.IsNaN(HighSeries[i])))
                        {
                            lastlow = LowSeries[i];
                            curlow = i;
                            Zigzag[i] = lastlow;
                            whatlookfor = 1;
                        }

                        break;
                }
            }
        }
    }
}
