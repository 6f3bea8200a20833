/*
 * Property attribute describing a drawn marker: its symbol, its colour, whether it sits above or
 * below the bar, and its size.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class GraphicsAttribute : Attribute
    {
        public Symbol Symbol
        {
            get;
            private set;
        }

        public OutputColor Color
        {
            get;
            private set;
        }

        public SymbolLocation Location
        {
            get;
            private set;
        }

        /// <summary>
        /// This is the only property that a named argument can set. The constructor sets it to
        /// Normal, so usages that leave it out get normal size.
        /// </summary>
        public SymbolSize SymbolSize { get; set; }

        public GraphicsAttribute(Symbol symbol, OutputColor color, SymbolLocation location)
        {
            Color = color;
            Symbol = symbol;
            Location = location;
            SymbolSize = SymbolSize.Normal;
        }
    }
}
