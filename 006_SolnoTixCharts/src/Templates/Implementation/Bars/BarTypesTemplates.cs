/*
 * Builds the default look of every bar style a chart can draw: one template object per style, held
 * in public settable properties of their concrete types and handed out again through explicit
 * read-only interface properties. The constructor fills all nine slots, so a fresh instance has no
 * null style; only a later assignment can change that. Filled and Heikin-Ashi candlesticks and
 * Renko use bordered templates, while the other styles use plain up/down colours.
 */
using IxneDor.Algo;

namespace SolnoTix.Charts.Templates.Implementation.Bars
{
    using SolnoTix.Charts.Templates.Interfaces.Bars;
    using System.Drawing;

    public class BarTypesTemplates : IBarTypesTemplates
    {
        public ExtendedBarTemplate JapaneseCandlestickFilled { get; set; }
        public BarTemplate JapaneseCandlestickHollow { get; set; }
        public ExtendedBarTemplate HeikinAshiCandlestick { get; set; }
        public BarTemplate OhlcBar { get; set; }
        public BarTemplate Bar { get; set; }
        public BarTemplate Line { get; set; }
        public RenkoBarTemplate Renko { get; set; }
        public PointFigureBarTemplate PointFigure { get; set; }
        public LineDotTemplate LineDot { get; set; }
        
        /// <summary>
        /// Each explicit getter returns the object currently in the matching public property, not a
        /// copy, so edits or replacements made through the concrete property show up here too.
        /// </summary>
        IRenkoBarTemplate IBarTypesTemplates.Renko { get { return Renko; } }
        IPointFigureBarTemplate IBarTypesTemplates.PointFigure { get { return PointFigure; } }
        IExtendedBarTemplate IBarTypesTemplates.JapaneseCandlestickFilled { get { return JapaneseCandlestickFilled; } }
        IBarTemplate IBarTypesTemplates.JapaneseCandlestickHollow { get { return JapaneseCandlestickHollow; } }
        IExtendedBarTemplate IBarTypesTemplates.HeikinAshiCandlestick { get { return HeikinAshiCandlestick; } }
        IBarTemplate IBarTypesTemplates.OhlcBar { get { return OhlcBar; } }
        IBarTemplate IBarTypesTemplates.Line { get { return Line; } }
        IBarTemplate IBarTypesTemplates.Bar { get { return Bar; } }
        ILineDotTemplate IBarTypesTemplates.LineDot { get { return LineDot; } }

        public BarTypesTemplates()
        {
            // Every LineWidth = 1 below repeats the BarTemplate constructor default, so removing
            // one changes nothing.
            JapaneseCandlestickFilled = new ExtendedBarTemplate
            {
                UpBorderColor = Color.DarkGreen, 
                UpColor = Color.Green,
                DownBorderColor = Color.DarkRed,
                DownColor = Color.Red, 
                LineWidth = 1
            };

            // The four plain styles (hollow candle, OHLC, bar, line) get black for both up and
            // down.
            JapaneseCandlestickHollow = new BarTemplate
            {
                UpColor = Color.Black, 
                DownColor = Color.Black, 
                LineWidth = 1 
            };

            HeikinAshiCandlestick = new ExtendedBarTemplate
            {
                UpBorderColor = Color.Blue,
                UpColor = Color.RoyalBlue,
                DownBorderColor = Color.DarkRed, 
                DownColor = Color.Red, 
                LineWidth = 1
            };
            
            OhlcBar = new BarTemplate
            {
                UpColor = Color.Black, 
                DownColor = Color.Black, 
                LineWidth = 1
            };
            
            Bar = new BarTemplate
            {
                UpColor = Color.Black, 
                DownColor = Color.Black, 
                LineWidth = 1
            };
            
            Line = new BarTemplate
            {
                UpColor = Color.Black, 
                DownColor = Color.Black, 
                LineWidth = 1
            };

            // BoxSize has to be set here: RenkoBarTemplate has no constructor of its own, so
            // without this line it would stay 0.
            Renko = new RenkoBarTemplate
            {
                UpBorderColor = Color.DarkBlue,
                UpColor = Color.Blue,
                DownBorderColor = Color.DarkRed, 
                DownColor = Color.Red, 
                LineWidth = 1, 
                BoxSize = 10
            };
            // BoxSize 10 and ReversalAmount 2 repeat the PointFigureBarTemplate constructor
            // defaults; Price keeps its constructor value, Close.
            PointFigure = new PointFigureBarTemplate
            {
                UpColor = Color.Blue,
                DownColor = Color.Red, 
                LineWidth = 1, 
                BoxSize = 10, 
                ReversalAmount = 2
            };

            // LineDot adds a separate DotColor, black here, on top of the blue/red up and down
            // colours.
            LineDot = new LineDotTemplate
            {
                UpColor = Color.Blue, 
                DownColor = Color.Red, 
                LineWidth = 1,
                DotColor = Color.Black
            };
        }
    }
}
