/*
 * Lists the price chart styles, each with a Description attribute holding its display text.
 */
using System;
using System.ComponentModel;

namespace SolnoTix.Charts.Enums
{
    [Serializable]
    public enum ChartType
    {
        /// <summary>
        /// Values are implicit from 0, so JapaneseCandlesticksFilled is 0 and is the value of an
        /// unassigned ChartType field.
        /// </summary>
        [Description( "Japanese Candlesticks (Filled)" )]
        JapaneseCandlesticksFilled,
        [Description( "Japanese Candlesticks (Hollow)" )]
        JapaneseCandlesticksHollow,
        [Description( "Heikin-Ashi Candlesticks" )]
        HeikinAshiCandlesticks,
        [Description( "Bars (O/H/L/C)" )]
        BarsOHLC,
        [Description( "Bars" )]
        Bars,
        [Description( "Line" )]
        Lines,
        [Description( "Line-Dot" )]
        LineDot,
        [Description( "Point and Figure" )]
        PointFigures,
        [Description( "Renko" )]
        Renko,
    }
}
