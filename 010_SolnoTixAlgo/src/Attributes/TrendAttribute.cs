/*
 * Property attribute describing a trend display: a symbol drawn over a background colour, with a
 * fill pattern and optional vertical lines.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrendAttribute : Attribute
    {
        public Symbol Symbol
        {
            get;
            private set;
        }

        public OutputColor SymbolColor
        {
            get;
            set;
        }

        public OutputColor BackgroundColor
        {
            get;
            private set;
        }

        public FillPattern Pattern { get; set; }

        public bool ShowVerticalLines { get; set; }

        public TrendAttribute(Symbol symbol, OutputColor backgroundColor)
        {
            BackgroundColor = backgroundColor;
            Symbol = symbol;
            // SymbolColor defaults to white. Pattern is left at Solid, the zero value of
            // FillPattern, and ShowVerticalLines is left at false.
            SymbolColor = OutputColor.White;
        }
    }
}
